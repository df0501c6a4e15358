using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Adds its click listener in Start, so the Button must be assigned first. A click loads FirstLvl.
/// </summary>
public class ButtonNextScript : MonoBehaviour
{
    public Button next;

    // Use this for initialization
    void Start() {
        // Calls the TaskOnClick method when you click the Button
        next.GetComponent<Button>().onClick.AddListener(TaskOnClick);
    }

    // Update is called once per frame
    void Update() {

    }

    void TaskOnClick() {
        //Output this to console when the Button is clicked
        print("You have clicked the button!");
        UnityEngine.SceneManagement.SceneManager.LoadScene("FirstLvl");
    }
}
