using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Main menu: play goes to Transition1, and instructions goes to InstructionScene.
/// </summary>
public class ButtonScript : MonoBehaviour
{
    public Button play;
    public Button instructions;

    // Use this for initialization
    void Start() {
        // Calls the TaskOnClick method when you click the Button
        play.GetComponent<Button>().onClick.AddListener(TaskOnClick);
        // Each button gets its own handler, and both fields must be assigned or Start throws.
        instructions.GetComponent<Button>().onClick.AddListener(TaskOnClick2);
    }

    // Update is called once per frame
    void Update() {

    }

    void TaskOnClick() {
        //Output this to console when the Button is clicked
        print("You have clicked the button!");
        UnityEngine.SceneManagement.SceneManager.LoadScene("Transition1");
    }

    void TaskOnClick2() {
        //Output this to console when the Button is clicked
        print("You have clicked the button!");
        UnityEngine.SceneManagement.SceneManager.LoadScene("InstructionScene");
    }
}
