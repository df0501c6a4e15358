/*
 * Each frame, shows a hearts sprite matching BunnyScript.lives. It loads LoseScene for any other
 * value, including 0 or negatives after several hits.
 */
using UnityEngine;
using UnityEngine.UI;

public class LivesScript : MonoBehaviour
{

    public Sprite life3;
    public Sprite life2;
    public Sprite life1;

    // Use this for initialization
    void Start()
    {
        gameObject.GetComponent<Image>().sprite = life3;
    }

    // Update is called once per frame
    void Update()
    {
        if(BunnyScript.lives == 3)
        {
            gameObject.GetComponent<Image>().sprite = life3;
        }
        else if (BunnyScript.lives == 2)
        {
            gameObject.GetComponent<Image>().sprite = life2;
        }
        else if (BunnyScript.lives == 1)
        {
            gameObject.GetComponent<Image>().sprite = life1;
        }
        else
        {
            // This load is requested on every frame until the scene changes.
            UnityEngine.SceneManagement.SceneManager.LoadScene("LoseScene");
        }
    }
}
