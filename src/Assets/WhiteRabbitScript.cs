/*
 * Scripted guide character; Start puts it at a fixed point for each level scene. While
 * BunnyScript.freeze is true, Update runs a timed cutscene: dialogue and a surprise pose until 4
 * s, then running right with the text hidden. At 6 s it moves to its next position, clears freeze
 * and advances currPos. Level 1 has two stops, the second ending off screen; level 2 has one,
 * after which the outro shows once BunnyScript.win is set.
 */
using UnityEngine;

public class WhiteRabbitScript : MonoBehaviour
{

    private float time;
    public GameObject textIntro;
    public GameObject textOutro;
    private int currLevel;
    private int currPos;
    Vector3 l1Pos1; Vector3 l1Pos2; Vector3 l2Pos1; Vector3 l2Pos2; Vector3 offScreen;

    public static Animator anim;

    // Use this for initialization
    void Start()
    {

        anim = GetComponent<Animator>();

        // Both are printed before they are assigned, so they show the int default of 0.
        print(currLevel);
        print(currPos);

        time = 0.0f;
        l1Pos1 = new Vector3(-5.43f, -4.87f, 0);
        l1Pos2 = new Vector3(158.46f, 1.12f, 0);
        l2Pos1 = new Vector3(-41.03f, 3.25f, 0);
        l2Pos2 = new Vector3(75.6f, 3.28f, 0);
        offScreen = new Vector3(220, 0, 0);

        // Scenes other than FirstLvl and SecondLvl leave currLevel at 0, so no cutscene branch in
        // Update ever matches.
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "FirstLvl")
        {
            currLevel = 1;
            currPos = 1;
            this.transform.position = l1Pos1;
        }
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "SecondLvl")
        {
            currLevel = 2;
            currPos = 1;
            this.transform.position = l2Pos1;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // At level 2's second stop the sprite is mirrored, and the outro appears once the carrot
        // check in BunnyScript sets win.
        if (currLevel == 2 && currPos == 2)
        {
            this.gameObject.GetComponent<SpriteRenderer>().flipX = true;
            if (BunnyScript.win)
            {
                textOutro.GetComponent<SpriteRenderer>().enabled = true;
            }
        }

        if (BunnyScript.freeze)
        {
            // time advances only while frozen and returns to 0 at the end of each stop.
            time += Time.deltaTime;

            //Level 1
            if (currLevel == 1)
            {

                //Level 1: text 1
                if (currPos == 1)
                {
                    textIntro.GetComponent<SpriteRenderer>().enabled = true;
                    anim.SetBool("SurpriseIdle", true);

                    if (time >= 4.0f)
                    {
                        anim.SetBool("Run", true);
                        anim.SetBool("SurpriseIdle", false);
                        textIntro.GetComponent<SpriteRenderer>().enabled = false;
                        // The step is not scaled by deltaTime, so the run distance depends on
                        // frame rate; at 60 fps the 2 s run covers about 3.6 units.
                        transform.Translate(0.03f, 0, 0);
                    }
                    if (time >= 6.0f)
                    {
                        anim.SetBool("Run", false);
                        time = 0.0f;
                        BunnyScript.freeze = false;
                        // Putting the rabbit ahead at l1Pos2 takes it out of BunnyScript's 3-unit
                        // check, so freeze stays false until the bunny reaches the new spot.
                        this.transform.position = l1Pos2;
                        currPos++;
                        return;
                    }
                }

                //Level1: text 2
                else if (currPos == 2)
                {
                    textOutro.GetComponent<SpriteRenderer>().enabled = true;
                    anim.SetBool("SurpriseIdle", true);

                    if (time >= 4.0f)
                    {
                        anim.SetBool("Run", true);
                        anim.SetBool("SurpriseIdle", false);
                        textOutro.GetComponent<SpriteRenderer>().enabled = false;
                        transform.Translate(0.03f, 0, 0);
                    }
                    if (time >= 6.0f)
                    {
                        anim.SetBool("Run", false);
                        time = 0.0f;
                        BunnyScript.freeze = false;
                        // offScreen is at x 220; afterwards currPos is 3, so no level 1 branch
                        // runs again.
                        this.transform.position = offScreen;
                        currPos++;
                        return;
                    }
                }
            }
            //Level 2
            else if (currLevel == 2 && currPos == 1)
            {
                //Level 2: text 1
                textIntro.GetComponent<SpriteRenderer>().enabled = true;
                anim.SetBool("SurpriseIdle", true);

                if (time >= 4.0f)
                {
                    anim.SetBool("Run", true);
                    anim.SetBool("SurpriseIdle", false);
                    textIntro.GetComponent<SpriteRenderer>().enabled = false;
                    transform.Translate(0.03f, 0, 0);
                }
                if (time >= 6.0f)
                {
                    anim.SetBool("Run", false);
                    time = 0.0f;
                    BunnyScript.freeze = false;
                    this.transform.position = l2Pos2;
                    currPos++;
                }
            }
        }
    }
}
