/*
 * Drives the player character each frame: while grounded it reads horizontal input and the space
 * key, moves a CharacterController under its own gravity, and sets Animator parameters for speed,
 * jump and fall. Collision callbacks send the bunny back to its spawn on hazards, add carrots to
 * GeneralScript.score, show dialogue sprites, load scenes and take away lives. The static freeze,
 * win, lives and anim fields are shared with the camera, lives display, enemy and white rabbit
 * scripts. Start resets them, so each scene load begins with three lives and movement unfrozen.
 * Freeze is set here when the bunny nears the white rabbit, and WhiteRabbitScript clears it.
 */
using UnityEngine;

public class BunnyScript : MonoBehaviour
{
    public static Animator anim;
    private CharacterController controller;
    private Vector3 velocity = Vector3.zero;
    private float gravity = 20.0f;

    private float xspeed = 0.0f;
    public float xSpeedDelta = 0.01f;
    public float jumpValue = 15.0f;
    public float xVal;
    public float yVal;

    public GameObject textNo;
    public GameObject textYes;
    public GameObject textNo2;
    public GameObject textYes2;
    public GameObject textClerk;
    public GameObject textFarmer;
    public GameObject WhiteRabbit;

    public AudioClip soundCarrot;
    public AudioClip soundBG;

    public static bool freeze;
    public static bool win;

    public static int lives;

    // Use this for initialization
    void Start()
    {
        freeze = false;
        win = false;
        lives = 3;
        // The spawn position is recorded here; Barrier and sharp collisions teleport the bunny
        // back to it.
        xVal = this.transform.position.x;
        yVal = transform.position.y;
        jumpValue = 15.0f;

        xspeed = 0.0f;

        anim = GetComponent<Animator>();
        controller = GetComponent<CharacterController>();
    }

    // Update is called once per frame
    void Update()
    {

        //Reset to z position if outside
        if (this.transform.position.z != 0)
        {
            // A CharacterController can override direct transform writes, so it is switched off
            // while z is forced back to 0.
            controller.enabled = false;
            this.transform.position = new Vector3(transform.position.x, transform.position.y, 0);
            controller.enabled = true;
        }

        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "FirstLvl" || UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "SecondLvl") {
            // PlaySound only restarts when the clip differs or has stopped, so calling it every
            // frame keeps the music going without restarting it.
            PlaySound(soundBG);
        }

        if (controller.isGrounded)
        {
            //Movement controls
            float inVal = Input.GetAxis("Horizontal");
            // Freeze zeroes the input so the bunny stands still during the rabbit's dialogue, but
            // gravity below still applies.
            if (freeze)
            {
                inVal = 0;
            }

            if (inVal == 0)
            {
                xspeed = 0;
            }
            else
            {
                // With the default xSpeedDelta of 0.01, a full input of 1 moves 0.01 units per
                // second once Move scales it by Time.deltaTime.
                xspeed = inVal * xSpeedDelta;
            }

            // Facing uses velocity.x from the previous frame, because velocity is rebuilt only
            // below.
            if (velocity.x < 0)
            {
                anim.SetFloat("Speed", -0.1f);
                gameObject.GetComponent<SpriteRenderer>().flipX = true;
            }
            else if (velocity.x > 0)
            {
                gameObject.GetComponent<SpriteRenderer>().flipX = false;
            }

            // Horizontal speed only changes while grounded, so the last x speed carries through a
            // jump. Setting y to 0 also clears the gravity that built up.
            velocity = new Vector3(xspeed, 0, 0);

            //Jump control
            if (Input.GetKey("space") && !freeze)
            {
                anim.SetBool("Jump", true);
                anim.SetBool("Fall", false);

                // jumpValue is reset to 15 in Start, so an inspector value is replaced.
                velocity.y = jumpValue;
            }
        }

        // Once gravity has pulled y below -1, the fall animation plays.
        if (velocity.y < -1)
        {
            anim.SetBool("Jump", true);
            anim.SetBool("Fall", true);
        }

        // y is exactly 0 only on a grounded frame without a jump, since the gravity step at the
        // end of Update has not yet run.
        if (velocity.y == 0)
        {
            anim.SetBool("Jump", false);
            anim.SetBool("Fall", false);
        }


        
        // Re-enabled before Move because the parent check below may have disabled it on the
        // previous frame.
        controller.enabled = true;

        controller.Move(velocity * Time.deltaTime);

        // While a MoverScript platform parents the bunny, the controller is switched off after
        // moving so the platform's transform carries it.
        if (transform.parent != null)
        {
            controller.enabled = false;
        }
        else
        {
            controller.enabled = true;
        }

        // Gravity is 20 units/s², so a jump of 15 peaks after 0.75 s; at 60 fps each frame
        // subtracts about 0.33.
        velocity.y -= gravity * Time.deltaTime;
        anim.SetFloat("Speed", Mathf.Abs(velocity.x));

        // Coming within 3 units of the white rabbit's x freezes input; WhiteRabbitScript then runs
        // its dialogue and moves the rabbit on before clearing freeze.
        if (transform.position.x >= WhiteRabbit.transform.position.x - 3)
        {
            freeze = true;
        }
    }

    void PlaySound(AudioClip soundName)
    {
        AudioSource me = GetComponent<AudioSource>();
        //Stop all sounds if not already playing specified sound
        if (!me.isPlaying || me.clip != soundName)
        {
            me.clip = soundName;
            me.Play();
        }
    }

    void OnControllerColliderHit(ControllerColliderHit hit)
    {
        //Detect collisions with other objects
        if(hit.transform.tag == "Barrier")
        {
            transform.position = new Vector3(xVal, yVal, transform.position.z); 
        }
        if (hit.transform.tag == "Carrot")
        {
            //Destroy carrot and increment score
            GeneralScript.score++;
            Destroy(hit.transform.gameObject);
        }
        if (hit.transform.tag == "Wall")
        {
            // The bunny is placed 1 unit to the right of the wall's x, whichever side it touched.
            this.transform.position = new Vector3(hit.transform.position.x + 1, this.transform.position.y, this.transform.position.z);
        }
        if(hit.transform.tag == "sharp")
        {
            this.transform.position = new Vector3(xVal, yVal, transform.position.z);
        }
        // The exit to the win screen works only with at least 21 carrots.
        if (hit.transform.tag == "NxtLvl" && GeneralScript.score >= 21)
        {
            //Go to next level (winScreen)
            UnityEngine.SceneManagement.SceneManager.LoadScene("EndSceneWin");
        }
        if (hit.transform.tag == "NxtLvl2") {
           // Go to next level (2nd level)
            UnityEngine.SceneManagement.SceneManager.LoadScene("SecondLvl");
        }
        if (hit.transform.tag == "Soot") {
            // SootScript clears Hurt again after 0.5 s.
            anim.SetBool("Hurt", true);
        }
        if (hit.transform.tag == "FarmerText")
        {
            textFarmer.GetComponent<SpriteRenderer>().enabled = true;
        }
        if (hit.transform.tag == "ClerkText")
        {
            textClerk.GetComponent<SpriteRenderer>().enabled = true;
        }
        // Touching CarrotCount shows the yes or no sprite depending on the 21-carrot total. A hit
        // with any differently tagged collider hides both again.
        if (hit.transform.tag == "CarrotCount")
        {
            if (GeneralScript.score < 21)
            {
                textNo.GetComponent<SpriteRenderer>().enabled = true;
            }
            else if (GeneralScript.score >= 21)
            {
                textYes.GetComponent<SpriteRenderer>().enabled = true;
                // WhiteRabbitScript reads win to show its outro in level 2.
                win = true;
            }
        }
        else if(hit.transform.tag != "CarrotCount")
        {
            textYes.GetComponent<SpriteRenderer>().enabled = false;
            textNo.GetComponent<SpriteRenderer>().enabled = false;
        }

        if(hit.transform.tag == "Soot")
        {
            // SootScript's trigger also lowers lives; LivesScript loads LoseScene once lives is no
            // longer 1 to 3.
            lives--;
            print("lives left: " + lives);
        }
    }
}
