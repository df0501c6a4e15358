using UnityEngine;

public class NewBehaviourScript : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Pins this UI element to 5/6 of the screen width and 1/8 of its height in pixels. For
        // example, 1600x900 gives (1333, 112).
        transform.position = new Vector3((Screen.width * 5) / 6, (Screen.height / 8), transform.position.z);
    }
}
