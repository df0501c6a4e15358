using UnityEngine;

public class ResizeableBack : MonoBehaviour{

    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

        // Places it at 3/4 of the width and 1/6 of the height. For example, 1200x600 gives (900,
        // 100).
        transform.position = new Vector3((Screen.width *3) / 4, (Screen.height / 6), transform.position.z);
    }
}
