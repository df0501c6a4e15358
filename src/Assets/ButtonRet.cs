using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Return button. Its listener is added in Start, so ret must be assigned. A click loads
/// StartScene.
/// </summary>
public class ButtonRet : MonoBehaviour
{
    public Button ret;

    // Use this for initialization
    void Start()
    {
        // Calls the TaskOnClick method when you click the Button
        ret.GetComponent<Button>().onClick.AddListener(TaskOnClick);
    }

    // Update is called once per frame
    void Update()
    {

    }

    void TaskOnClick()
    {
        //Output this to console when the Button is clicked
        print("You have clicked the button!");
        UnityEngine.SceneManagement.SceneManager.LoadScene("StartScene");
    }
}
