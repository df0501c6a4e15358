/*
 * Moves a platform back and forth along x or y within dist of its start point, reversing speed at
 * each bound. It makes the Player-tagged object a child while that object is inside its trigger,
 * so the player rides along; BunnyScript disables its controller while parented.
 */
using UnityEngine;

//This script moves a platform and allows other script to stick to it upon collision
public class MoverScript : MonoBehaviour {

    public float speed = 1.0f;
    public int dist;

    public float xval;
    public float yval;

    public bool moveHorizontal;
    public bool moveVertical;

    // Use this for initialization
    void Start () {

        xval = this.transform.position.x;
        yval = this.transform.position.y;
    }
	
	// Update is called once per frame
	void Update () {

        if(moveHorizontal)
        {
            this.transform.Translate(speed * Time.deltaTime, 0, 0);
            // For example, starting at x 10 with dist 3, speed flips at x ≥ 13 or x ≤ 7; the
            // position can pass a bound by up to one frame's step.
            if (transform.position.x >= xval + dist || transform.position.x <= xval - dist)
            {
                speed = -speed; 
            }
        }
        if(moveVertical)
        {
            this.transform.Translate(0, speed * Time.deltaTime, 0);
            if (transform.position.y >= yval + dist || transform.position.y <= yval - dist)
            {
                speed = -speed; 
            }
        }
        // With both flags set, both axes move on the first frame only; after that only horizontal
        // movement remains.
        if(moveVertical && moveHorizontal)
        {
            moveVertical = false;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.transform.tag == "Player")
        {
            other.transform.parent = this.transform;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.transform.tag == "Player")
        {
            // Clearing the parent lets BunnyScript re-enable its controller.
            other.transform.parent = null;
        }
    }
    

}
