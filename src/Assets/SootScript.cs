/*
 * Patrols an enemy within 1 unit of its start point. A player entering its trigger from above
 * stomps it: the enemy is destroyed after 1 s of its dead state. Any other contact hurts the bunny
 * and costs a life. Each instance also clears the bunny's Hurt flag after 0.5 s.
 */
using UnityEngine;

//This script moves an enemy back and forth and handles its collision with the player
public class SootScript : MonoBehaviour {

    public float speed = 1.0f;
    public Animator anim;
    public float dist;

    public float xval;
    public float yval;

    public float everysec = 0.0f;
    public float everysec2 = 0.0f;

    // Use this for initialization
    void Start () {

        everysec = 0.0f;
        everysec2 = 0.0f;
        xval = this.transform.position.x;
        yval = this.transform.position.y;
        // dist is forced to 1 here, replacing any inspector value.
        dist = 1.0f;
        
        anim = GetComponent<Animator>();


    }
	
	// Update is called once per frame
	void Update () {

        this.transform.Translate(speed * Time.deltaTime, 0, 0);
        if (transform.position.x >= xval + dist || transform.position.x <= xval - dist)
        {
            speed = -speed;
        }

        // everysec counts only after the stomp, so destruction comes 1 s after dead is set.
        if (anim.GetBool("dead"))
        {
            everysec += Time.deltaTime;
        }


        if (everysec >= 1.0f)
        {
            Destroy(this.gameObject);
        }


        if (BunnyScript.anim.GetBool("Hurt"))
        {
            everysec2 += Time.deltaTime;
        }

        if(everysec2 >= 0.5)
        {
            BunnyScript.anim.SetBool("Hurt", false);
            everysec2 = 0.0f;
        }



    }

    void OnTriggerEnter(Collider other)
    {
        
        // For example, with the enemy at y 2, a player at y 2.9 gives 2.9 - 0.8 = 2.1 ≥ 2, which
        // counts as a stomp.
        if (other.tag.Equals("Player") && other.transform.position.y - 0.8 >= this.transform.position.y)
        {
            anim.SetBool("dead", true);
        }
        else if(other.tag.Equals("Player") && !anim.GetBool("dead"))
        {
            BunnyScript.anim.SetBool("Hurt", true);
            BunnyScript.lives--;
            print(BunnyScript.lives);
            

    }
    }

}
