using UnityEngine;

public class ResizeableLives : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

        // Places it at 1/3 of the width and 40 px below the top. For example, 900x600 gives (300,
        // 560).
        transform.position = new Vector3((Screen.width/3), Screen.height - 40, transform.position.z);
    }
}
