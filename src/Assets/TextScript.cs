/*
 * Shows a dialogue sprite, starting with dialogue1, and destroys it after 3 seconds. Start raises
 * the shared GeneralScript.numDialogue, and while that count is exactly 2 the sprite switches to
 * dialogue2.
 */
using UnityEngine;

public class TextScript : MonoBehaviour {

    private float time;
    public Sprite dialogue1;
    public Sprite dialogue2;
    private Sprite lastSprite;

    // Use this for initialization
    void Start () {
        lastSprite = dialogue1;
        time = 0.0f;
        GeneralScript.numDialogue++; 
        GetComponent<SpriteRenderer>().sprite = lastSprite;
    }
	
	// Update is called once per frame
	void Update () {

        time += Time.deltaTime;
        if (time >= 3.0f)
        {
            Destroy(this.gameObject);
        }

        if (GeneralScript.numDialogue == 2)
        {
            GetComponent<SpriteRenderer>().sprite = dialogue2;
        }
    }



    void OnTriggerEnter(Collider other) {

        
    }
}
