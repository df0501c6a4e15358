using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The scripts share static state (lives, score, the active scene): tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Does the engine's part for the tests: loads a scene, builds objects, sends Start, then Update each frame.
static class Host
{
    /// <summary>
    /// Input and screen size are static and outlive a test, so each load resets them; script
    /// statics such as score are left to the tests.
    /// </summary>
    public static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Input.axes.Clear();
        Input.keys.Clear();
        Screen.width = 1280;
        Screen.height = 720;
    }

    public static GameObject Make(string name, float x = 0, float y = 0, string tag = "Untagged")
    {
        var gameObject = new GameObject(name) { tag = tag };
        gameObject.transform.position = new Vector3(x, y, 0);
        return gameObject;
    }

    // A hidden sprite, as the scenes hold the dialogue texts.
    public static GameObject Hidden(string name)
    {
        var text = Make(name);
        text.AddComponent<SpriteRenderer>().enabled = false;
        return text;
    }

    // The bunny as FirstLvl builds it, grounded, with its dialogue texts hidden.
    public static BunnyScript Bunny(GameObject whiteRabbit, float x = 0, float y = 0)
    {
        var bunny = Make("Bunny", x, y, "Player");
        // The stub never computes isGrounded, so the bunny counts as grounded until a test clears
        // it.
        bunny.AddComponent<CharacterController>().isGrounded = true;
        bunny.AddComponent<Animator>();
        bunny.AddComponent<SpriteRenderer>();
        bunny.AddComponent<AudioSource>();
        var script = bunny.AddComponent<BunnyScript>();
        script.xSpeedDelta = 2;
        script.soundBG = new AudioClip();
        script.textNo = Hidden("No");
        script.textYes = Hidden("Yes");
        script.textFarmer = Hidden("Farmer");
        script.textClerk = Hidden("Clerk");
        script.WhiteRabbit = whiteRabbit;
        return script;
    }

    // The white rabbit with its intro and outro texts hidden.
    public static GameObject Rabbit(out GameObject intro, out GameObject outro)
    {
        var rabbit = Make("WhiteRabbit");
        rabbit.AddComponent<Animator>();
        rabbit.AddComponent<SpriteRenderer>();
        var script = rabbit.AddComponent<WhiteRabbitScript>();
        (intro, outro) = (script.textIntro, script.textOutro) = (Hidden("Intro"), Hidden("Outro"));
        return rabbit;
    }

    static void Send(string message)
    {
        foreach (var gameObject in Object.FindObjectsOfType<GameObject>()) gameObject.SendMessage(message);
    }

    public static void Start() => Send("Start");

    // Runs Update at 60 frames a second.
    public static void Run(float seconds)
    {
        Time.deltaTime = 1 / 60f;
        // The frame count is rounded, so 0.3 seconds is 18 frames even if the float product is off
        // by a hair.
        for (int frame = 0; frame < System.Math.Round(seconds * 60); frame++) Send("Update");
    }

    /// <summary>
    /// A collision without physics: the bunny gets the hit as if its controller ran into the thing.
    /// </summary>
    public static void Hit(Component bunny, GameObject thing) =>
        bunny.gameObject.SendMessage("OnControllerColliderHit", new ControllerColliderHit { transform = thing.transform });

    public static bool Shown(GameObject gameObject) => gameObject.GetComponent<SpriteRenderer>().enabled;

    public static bool Live(GameObject gameObject) => Object.FindObjectsOfType<GameObject>().Contains(gameObject);
}
