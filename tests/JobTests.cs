/*
 * Checks the game scripts by building each scene's objects through Host, sending Start, then
 * stepping Update frames and asserting on positions, flags, sprites, sounds and the active scene.
 * Collisions are delivered by hand: Host.Hit for controller hits, and SendMessage of
 * OnTriggerEnter or OnTriggerExit for triggers. Each test begins with Host.Load, which clears the
 * previous scene's objects and input. Script statics such as the score are not cleared by it, so a
 * test sets the ones it depends on. Frames are 1/60 s, so each duration passed to Run becomes a
 * whole number of frames.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// One test for each job of the game, driving the scripts as the engine does.
public class JobTests
{
    static string Scene => SceneManager.GetActiveScene().name;

    /// <summary>
    /// Builds a lone menu of type T and gives it a fresh Button for each public Button field. It
    /// sends Start so the script can attach its listeners, then clicks the chosen button and
    /// returns the scene that click loaded.
    /// </summary>
    static string Click<T>(Func<T, Button> button) where T : MonoBehaviour, new()
    {
        Host.Load("Menu");
        var menu = Host.Make("Menu").AddComponent<T>();
        foreach (var field in typeof(T).GetFields().Where(f => f.FieldType == typeof(Button)))
            field.SetValue(menu, Host.Make(field.Name).AddComponent<Button>());
        Host.Start();
        button(menu).onClick.Invoke();
        return Scene;
    }

    [Fact]
    public void MenusMoveBetweenScreens()
    {
        // Play and Instructions lead out of the start menu, and Next leads from the transition
        // into the first level. The return and again buttons both lead back to the start scene.
        Assert.Equal("Transition1", Click<ButtonScript>(menu => menu.play));
        Assert.Equal("InstructionScene", Click<ButtonScript>(menu => menu.instructions));
        Assert.Equal("FirstLvl", Click<ButtonNextScript>(menu => menu.next));
        Assert.Equal("StartScene", Click<ButtonRet>(menu => menu.ret));
        Assert.Equal("StartScene", Click<buttonAgain>(menu => menu.again));
    }

    [Fact]
    public void BunnyRunsAndJumps()
    {
        Host.Load("FirstLvl");
        // The rabbit stands at x 100, far more than three units away, so the bunny never freezes
        // in front of it here.
        var bunny = Host.Bunny(Host.Make("WhiteRabbit", 100));
        var sprite = bunny.GetComponent<SpriteRenderer>();
        var anim = bunny.GetComponent<Animator>();
        Host.Start();

        Input.axes["Horizontal"] = 1;
        Host.Run(1);
        // With xSpeedDelta 2 and the axis at 1, 60 frames of 1/60 s move the bunny 2 units, from x
        // 0 to 2.
        Assert.Equal(2, bunny.transform.position.x, 3);
        Assert.False(sprite.flipX);
        // Background music is set and started while in FirstLvl.
        Assert.Same(bunny.soundBG, bunny.GetComponent<AudioSource>().clip);
        Assert.True(bunny.GetComponent<AudioSource>().isPlaying);
        Input.axes["Horizontal"] = -1;
        // Two frames of left input are enough to flip the sprite.
        Host.Run(2 / 60f);
        Assert.True(sprite.flipX);

        Input.axes.Clear();
        Input.keys.Add("space");
        Host.Run(1 / 60f);
        Assert.True(anim.GetBool("Jump"));
        // The first jump frame lifts y by 15/60, that is, 15 units a second for one 1/60 s frame.
        Assert.Equal(15 / 60f, bunny.transform.position.y, 4);
        // Clearing isGrounded lets gravity act. After 0.75 s the bunny is near its top, and half a
        // second later it is lower, with Fall set.
        bunny.GetComponent<CharacterController>().isGrounded = false;
        Host.Run(0.75f);
        var top = bunny.transform.position.y;
        Host.Run(0.5f);
        Assert.True(anim.GetBool("Fall"));
        Assert.True(bunny.transform.position.y < top);
    }

    [Fact]
    public void BunnyMeetsThings()
    {
        Host.Load("FirstLvl");
        // The bunny starts at (1, 2), the point that barriers and sharp things send it back to.
        var bunny = Host.Bunny(Host.Make("WhiteRabbit", 100), 1, 2);
        Host.Start();
        // The score is static and survives other tests, so it is zeroed after Start.
        GeneralScript.score = 0;

        var carrot = Host.Make("Carrot", tag: "Carrot");
        // A carrot adds one to the score and is destroyed.
        Host.Hit(bunny, carrot);
        Assert.Equal(1, GeneralScript.score);
        Assert.False(Host.Live(carrot));
        foreach (var tag in new[] { "Barrier", "sharp" })
        {
            bunny.transform.position = new Vector3(7, 3, 0);
            Host.Hit(bunny, Host.Make(tag, tag: tag));
            // Wherever the bunny is at the hit, here (7, 3), Barrier and sharp put it back at its
            // starting point (1, 2).
            Assert.Equal((1f, 2f), (bunny.transform.position.x, bunny.transform.position.y));
        }
        Host.Hit(bunny, Host.Make("Wall", 5, tag: "Wall"));
        // From x 1, hitting a wall at x 5 leaves the bunny at x 6.
        Assert.Equal(6, bunny.transform.position.x);
        Host.Hit(bunny, Host.Make("Soot", tag: "Soot"));
        // One soot hit sets Hurt on the shared animator and takes one life, leaving 2.
        Assert.True(BunnyScript.anim.GetBool("Hurt"));
        Assert.Equal(2, BunnyScript.lives);
        Host.Hit(bunny, Host.Make("Farmer", tag: "FarmerText"));
        Assert.True(Host.Shown(bunny.textFarmer));
        Host.Hit(bunny, Host.Make("Clerk", tag: "ClerkText"));
        Assert.True(Host.Shown(bunny.textClerk));
        // NxtLvl2 loads SecondLvl, here with a score of 1.
        Host.Hit(bunny, Host.Make("Exit", tag: "NxtLvl2"));
        Assert.Equal("SecondLvl", Scene);
    }

    [Fact]
    public void CameraFollowsAndScoreShows()
    {
        Host.Load("FirstLvl");
        Screen.width = 1600;
        Screen.height = 800;
        var bunny = Host.Bunny(Host.Make("WhiteRabbit", 100));
        var camera = Host.Make("Main Camera", tag: "MainCamera");
        camera.AddComponent<Camera>().orthographicSize = 6;
        var general = camera.AddComponent<GeneralScript>();
        general.Bunny = bunny.gameObject;
        general.scoreText = Host.Make("Score").AddComponent<Text>();
        Host.Start();
        // Start sets the view edges from the camera. OrthographicSize 6 gives top 6 and bottom -6,
        // and aspect 1600/800 = 2 gives a half-width of 12, so left is -12 and right is 12.
        Assert.Equal((6f, -6f, -12f, 12f), (GeneralScript.top, GeneralScript.bottom, GeneralScript.left, GeneralScript.right));

        Host.Hit(bunny, Host.Make("Carrot", tag: "Carrot"));
        bunny.transform.position = new Vector3(10, 4, 0);
        // The camera eases toward the bunny at (10, 4). After 0.3 s its x is part way, between 3
        // and 7, and after 0.6 s it is between 8.5 and 10. The score text shows the one carrot.
        Host.Run(0.3f);
        Assert.Equal("1", general.scoreText.text);
        Assert.InRange(camera.transform.position.y, 3.0f, 4.0f);
        Assert.InRange(camera.transform.position.x, 3.0f, 7.0f);
        Host.Run(0.3f);
        Assert.InRange(camera.transform.position.x, 8.5f, 10.0f);

        // While the bunny is frozen the camera holds still, even though the bunny jumps to (20,
        // 0).
        BunnyScript.freeze = true;
        var held = camera.transform.position;
        bunny.transform.position = new Vector3(20, 0, 0);
        Host.Run(0.5f);
        Assert.Equal((held.x, held.y), (camera.transform.position.x, camera.transform.position.y));
    }

    [Fact]
    public void LivesShowAndLosingThemAllEndsTheGame()
    {
        Host.Load("FirstLvl");
        var bunny = Host.Bunny(Host.Make("WhiteRabbit", 100));
        var hud = Host.Make("Lives");
        var image = hud.AddComponent<Image>();
        var lives = hud.AddComponent<LivesScript>();
        (lives.life3, lives.life2, lives.life1) = (new Sprite(), new Sprite(), new Sprite());
        Host.Start();

        var soot = Host.Make("Soot", tag: "Soot");
        // Before each soot hit, one frame lets LivesScript show the sprite for the lives left:
        // life3, then life2, then life1.
        foreach (var shown in new[] { lives.life3, lives.life2, lives.life1 })
        {
            Host.Run(1 / 60f);
            Assert.Same(shown, image.sprite);
            Host.Hit(bunny, soot);
        }
        // The third hit leaves no lives, but the scene changes only on the next Update.
        Assert.Equal("FirstLvl", Scene);
        Host.Run(1 / 60f);
        Assert.Equal("LoseScene", Scene);
    }

    [Fact]
    public void MovingPlatformCarriesThePlayer()
    {
        Host.Load("FirstLvl");
        var platform = Host.Make("Platform");
        var mover = platform.AddComponent<MoverScript>();
        (mover.dist, mover.moveHorizontal) = (2, true);
        // Only a CharacterController rides the platform. The box is a plain Collider entering the
        // same trigger, and it stays at x 0.
        var player = Host.Make("Bunny", 0, 1, "Player").AddComponent<CharacterController>();
        var box = Host.Make("Box", 0, 1).AddComponent<Collider>();
        Host.Start();

        platform.SendMessage("OnTriggerEnter", player);
        platform.SendMessage("OnTriggerEnter", box);
        // The platform moves 1 unit a second and turns at dist 2. It is at 1 after 1 s and back
        // near 1.5 after 2.5 s, and the rider's x matches it.
        Host.Run(1);
        Assert.Equal(1, platform.transform.position.x, 3);
        Assert.Equal(1, player.transform.position.x, 3);
        Assert.Equal(0, box.transform.position.x);
        Host.Run(1.5f);
        Assert.Equal(1.5, platform.transform.position.x, 1);
        Assert.Equal(platform.transform.position.x, player.transform.position.x, 4);

        // After leaving the trigger the player keeps its x. Its y of 1 never changes, since the
        // platform moves only horizontally.
        platform.SendMessage("OnTriggerExit", player);
        var left = player.transform.position.x;
        Host.Run(0.5f);
        Assert.Equal(left, player.transform.position.x);
        Assert.Equal(1, player.transform.position.y);
    }

    [Fact]
    public void SootPatrolsHurtsAndCanBeStomped()
    {
        Host.Load("FirstLvl");
        var bunny = Host.Bunny(Host.Make("WhiteRabbit", 100), 5);
        var soot = Host.Make("Soot", tag: "Soot");
        soot.AddComponent<Animator>();
        soot.AddComponent<SootScript>();
        Host.Start();

        float min = 0, max = 0;
        // Five seconds of frames, tracking the lowest and highest x: the soot patrols from -1 to
        // 1.
        for (int frame = 0; frame < 300; frame++)
        {
            Host.Run(1 / 60f);
            (min, max) = (Math.Min(min, soot.transform.position.x), Math.Max(max, soot.transform.position.x));
        }
        Assert.Equal((-1, 1), (Math.Round(min, 1), Math.Round(max, 1)));

        // The bunny's y of 0 is below the 0.8 that counts as a stomp, so it is hurt and loses a
        // life.
        soot.SendMessage("OnTriggerEnter", bunny.GetComponent<CharacterController>());
        Assert.True(BunnyScript.anim.GetBool("Hurt"));
        Assert.Equal(2, BunnyScript.lives);
        // Hurt lasts about half a second: it is still set after 0.45 s and cleared by 0.55 s.
        Host.Run(0.45f);
        Assert.True(BunnyScript.anim.GetBool("Hurt"));
        Host.Run(0.1f);
        Assert.False(BunnyScript.anim.GetBool("Hurt"));

        // At y 0.8 the bunny stomps. The soot's dead flag is set, no life is lost, and the soot is
        // destroyed between 0.9 and 1.1 s later.
        bunny.transform.position = new Vector3(5, 0.8f, 0);
        soot.SendMessage("OnTriggerEnter", bunny.GetComponent<CharacterController>());
        Assert.True(soot.GetComponent<Animator>().GetBool("dead"));
        Assert.Equal(2, BunnyScript.lives);
        Host.Run(0.9f);
        Assert.True(Host.Live(soot));
        Host.Run(0.2f);
        Assert.False(Host.Live(soot));
    }

    /// <summary>
    /// Builds a dialogue bubble with its two sprites. It gets its own Start because it may be made
    /// after the other objects have started.
    /// </summary>
    static GameObject Bubble(out TextScript text)
    {
        var bubble = Host.Make("Bubble");
        bubble.AddComponent<SpriteRenderer>();
        text = bubble.AddComponent<TextScript>();
        (text.dialogue1, text.dialogue2) = (new Sprite(), new Sprite());
        bubble.SendMessage("Start");
        return bubble;
    }

    [Fact]
    public void DialogueBubblesShowAndVanish()
    {
        Host.Load("FirstLvl");
        // numDialogue is static, so it is reset before the first bubble is made.
        GeneralScript.numDialogue = 0;
        var first = Bubble(out var firstText);
        Host.Run(1);
        Assert.Same(firstText.dialogue1, first.GetComponent<SpriteRenderer>().sprite);
        var second = Bubble(out var secondText);
        Host.Run(1 / 60f);
        // The second bubble shows dialogue2 where the first showed dialogue1.
        Assert.Same(secondText.dialogue2, second.GetComponent<SpriteRenderer>().sprite);
        Host.Run(2);
        // A bubble lasts more than 2 1/60 s and less than 3 1/60 s. The first is gone at 3 1/60 s.
        // The second is still there at 2 1/60 s and gone at 3 1/60 s.
        Assert.False(Host.Live(first));
        Assert.True(Host.Live(second));
        Host.Run(1);
        Assert.False(Host.Live(second));
    }

    [Fact]
    public void WhiteRabbitLeadsTheWay()
    {
        Host.Load("FirstLvl");
        var rabbit = Host.Rabbit(out var intro, out var outro);
        var bunny = Host.Bunny(rabbit, -9, -4.87f);
        Host.Start();
        // Start moves the rabbit to (-5.43, -4.87), 3.57 units ahead of the bunny at -9.
        Assert.Equal((-5.43f, -4.87f), (rabbit.transform.position.x, rabbit.transform.position.y));

        Input.axes["Horizontal"] = 1;
        Host.Run(0.5f);
        // At 2 units a second the bunny reaches -8.43, three units short of the rabbit, after
        // about 0.29 s. So by 0.5 s it is frozen and the intro shows.
        Assert.True(BunnyScript.freeze);
        Assert.True(Host.Shown(intro));
        Host.Run(4);
        // After 4 s more the rabbit runs and the intro hides. 2 s later the rabbit has reached
        // (158.46, 1.12) and the bunny can move again.
        Assert.True(rabbit.GetComponent<Animator>().GetBool("Run"));
        Assert.False(Host.Shown(intro));
        Host.Run(2);
        Assert.Equal((158.46f, 1.12f), (rabbit.transform.position.x, rabbit.transform.position.y));
        Assert.False(BunnyScript.freeze);

        // Within three units of the rabbit at 158.46 the bunny freezes again and the outro shows.
        // After that the rabbit goes on to (220, 0) and the freeze ends.
        bunny.transform.position = new Vector3(156, 1, 0);
        Host.Run(0.1f);
        Assert.True(BunnyScript.freeze);
        Assert.True(Host.Shown(outro));
        Host.Run(4);
        Assert.False(Host.Shown(outro));
        Host.Run(2);
        Assert.Equal((220f, 0f), (rabbit.transform.position.x, rabbit.transform.position.y));
        Assert.False(BunnyScript.freeze);
    }

    [Fact]
    public void HudKeepsItsPlaceOnAnyScreen()
    {
        // One frame on a 1200 by 600 screen places the score, lives, back and menu objects at the
        // listed screen points.
        Host.Load("FirstLvl");
        (Screen.width, Screen.height) = (1200, 600);
        var places = new Component[]
        {
            Host.Make("Score").AddComponent<Resizeable>(), Host.Make("Lives").AddComponent<ResizeableLives>(),
            Host.Make("Back").AddComponent<ResizeableBack>(), Host.Make("Menu").AddComponent<NewBehaviourScript>(),
        };
        Host.Start();
        Host.Run(1 / 60f);
        Assert.Equal(new[] { (240f, 560f), (400f, 560f), (900f, 100f), (1000f, 75f) },
            places.Select(p => (p.transform.position.x, p.transform.position.y)));
    }

    /// <summary>
    /// Loads EndScene with a jingle script of type T that has been given a clip. After one frame
    /// the clip is set and playing. After more than a second, a cleared clip stays null through
    /// another frame, so the script no longer assigns it then.
    /// </summary>
    static void PlaysDuringFirstSecond<T>(Action<T, AudioClip> setClip) where T : MonoBehaviour, new()
    {
        Host.Load("EndScene");
        var jingle = Host.Make("Jingle");
        var source = jingle.AddComponent<AudioSource>();
        var clip = new AudioClip();
        setClip(jingle.AddComponent<T>(), clip);
        Host.Start();
        Host.Run(1 / 60f);
        Assert.Same(clip, source.clip);
        Assert.True(source.isPlaying);
        Host.Run(1);
        source.clip = null;
        Host.Run(1 / 60f);
        Assert.Null(source.clip);
    }

    [Fact]
    public void WinAndLoseJinglesPlayDuringTheirFirstSecond()
    {
        PlaysDuringFirstSecond<justEndmusic>((music, clip) => music.win = clip);
        PlaysDuringFirstSecond<loseSound>((sound, clip) => sound.lose = clip);
    }
}
