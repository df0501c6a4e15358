using UnityEngine;

public class loseSound : MonoBehaviour
{

    public AudioClip lose;

    public float timee;

    void Start()
    {
        timee = 0.0f;
    }

    // Update is called once per frame
    void Update()
    {
        timee += Time.deltaTime;
        // PlaySound is only called during the first second. After that the lose clip finishes and
        // is never restarted.
        if (timee < 1.0f)
        {
            PlaySound(lose);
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
}
