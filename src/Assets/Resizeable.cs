using UnityEngine;

public class Resizeable : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

        // Places it at 1/5 of the width and 40 px below the top. For example, 1920x1080 gives
        // (384, 1040).
        transform.position = new Vector3((Screen.width / 5), Screen.height - 40, transform.position.z);
    }
}
