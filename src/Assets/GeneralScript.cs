/*
 * Makes the camera follow the bunny with SmoothDamp while BunnyScript.freeze is false, and writes
 * the score to the UI text each frame. It also publishes the orthographic view's half extents in
 * the static top, bottom, left and right fields. score and numDialogue are static counters reset
 * in Start; BunnyScript raises score and TextScript raises numDialogue.
 */
using UnityEngine;
using UnityEngine.UI;

public class GeneralScript : MonoBehaviour
{
    //Camera Stuff
    public static float top;
    public static float bottom;
    public static float left;
    public static float right;

    public float smoothTime = 0.6f;

    public GameObject Bunny;

    private float xVelocity = 0.0f;
    private float yVelocity = 0.0f;

    public GameObject scoreBoard;
    public Text scoreText;

    public GameObject lives;

    // Other variables
    public static int score;

    // How many dialogue texts viewed
    public static  int numDialogue;

    // Use this for initialization
    void Start()
    {
        // For example, orthographicSize 5 with aspect 1.6 gives top 5, bottom -5, right 8 and left
        // -8.
        top = Camera.main.orthographicSize;
        bottom = -top;
        right = Camera.main.aspect * Camera.main.orthographicSize;
        left = -right;
        numDialogue = 0;
        transform.position = new Vector3(Bunny.transform.position.x, Bunny.transform.position.y, transform.position.z);
        score = 0;
    }

    // Update is called once per frame
    void Update()
    {

        scoreText.text = score.ToString();

        if (!BunnyScript.freeze) {
            float x = Mathf.SmoothDamp(transform.position.x, Bunny.transform.position.x, ref xVelocity, smoothTime);
            transform.position = new Vector3(x, transform.position.y, transform.position.z);

            // The return value is discarded, but the call still advances yVelocity before ChangeY
            // damps y again.
            Mathf.SmoothDamp(transform.position.y, Bunny.transform.position.y, ref yVelocity, smoothTime);
            ChangeY();
        }

        //Camera Calcs
        top = Camera.main.orthographicSize;
        bottom = -top;
        right = Camera.main.aspect * Camera.main.orthographicSize;
        left = -right;
    }

    public void ChangeY()
    {
        // Halving smoothTime (0.3 with the default) makes the vertical follow catch up faster than
        // the horizontal one.
        float yVal = Mathf.SmoothDamp(transform.position.y, Bunny.transform.position.y, ref yVelocity, smoothTime/2);
        transform.position = new Vector3(transform.position.x, yVal, transform.position.z);
    }

}
