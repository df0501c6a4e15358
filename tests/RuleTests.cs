/*
 * Pins the thresholds and branches behind the game: the carrot count that opens the exit, the
 * distance at which the bunny freezes, and which scenes play background music. It also covers the
 * height that separates a soot stomp from a hurt, how movers pick their axis, and when the second
 * level's outro shows. Each test loads a scene through Host, builds only the objects the rule
 * needs, sets any static it depends on, and steps frames at 1/60 s.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The rules and branches the jobs rest on.
public class RuleTests
{
    [Fact]
    public void CarrotCountAndExitWantTwentyOneCarrots()
    {
        Host.Load("FirstLvl");
        var bunny = Host.Bunny(Host.Make("WhiteRabbit", 100));
        Host.Start();
        // A score of 20 is one short: the count sign shows No, and the NxtLvl exit does nothing
        // but hide it. One more carrot makes 21, which shows Yes and sets win, and the exit then
        // loads EndSceneWin.
        GeneralScript.score = 20;
        var count = Host.Make("Count", tag: "CarrotCount");

        Host.Hit(bunny, count);
        Assert.True(Host.Shown(bunny.textNo));
        Assert.False(Host.Shown(bunny.textYes));
        Host.Hit(bunny, Host.Make("Exit", tag: "NxtLvl"));
        Assert.Equal("FirstLvl", SceneManager.GetActiveScene().name);
        Assert.False(Host.Shown(bunny.textNo));

        Host.Hit(bunny, Host.Make("Carrot", tag: "Carrot"));
        Host.Hit(bunny, count);
        Assert.True(Host.Shown(bunny.textYes));
        Assert.True(BunnyScript.win);
        Host.Hit(bunny, Host.Make("Exit", tag: "NxtLvl"));
        Assert.Equal("EndSceneWin", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void BunnyFreezesThreeUnitsBeforeTheRabbitAndThenIgnoresInput()
    {
        Host.Load("FirstLvl");
        // With the bunny at 0, a rabbit at 3.1 is more than three units away and does not freeze
        // it. Moving the rabbit to 3 does.
        var rabbit = Host.Make("WhiteRabbit", 3.1f);
        var bunny = Host.Bunny(rabbit);
        Host.Start();
        Host.Run(1 / 60f);
        Assert.False(BunnyScript.freeze);

        rabbit.transform.position = new Vector3(3, 0, 0);
        Host.Run(1 / 60f);
        Assert.True(BunnyScript.freeze);
        Input.axes["Horizontal"] = 1;
        Input.keys.Add("space");
        // While the bunny is frozen, neither right input nor space moves it or sets Jump.
        Host.Run(0.5f);
        Assert.Equal((0f, 0f), (bunny.transform.position.x, bunny.transform.position.y));
        Assert.False(bunny.GetComponent<Animator>().GetBool("Jump"));
    }

    [Fact]
    public void BackgroundMusicPlaysOnlyInTheLevels()
    {
        Host.Load("InstructionScene");
        var bunny = Host.Bunny(Host.Make("WhiteRabbit", 100));
        Host.Start();
        Host.Run(1 / 60f);
        // In InstructionScene no clip is set. After the switch to SecondLvl, one Update sets
        // soundBG. LoadScene dropped the bunny from the object list, so Update is sent to it
        // directly.
        Assert.Null(bunny.GetComponent<AudioSource>().clip);
        SceneManager.LoadScene("SecondLvl");
        bunny.gameObject.SendMessage("Update");
        Assert.Same(bunny.soundBG, bunny.GetComponent<AudioSource>().clip);
    }

    [Fact]
    public void SootHurtsFromBelowEightTenthsAndNotOnceDead()
    {
        Host.Load("FirstLvl");
        var bunny = Host.Bunny(Host.Make("WhiteRabbit", 100), 5, 0.7f);
        var soot = Host.Make("Soot", tag: "Soot");
        var sootAnim = soot.AddComponent<Animator>();
        soot.AddComponent<SootScript>();
        Host.Start();
        var player = bunny.GetComponent<CharacterController>();

        // At y 0.7 the bunny is below 0.8, so it is hurt rather than stomping. A Collider that is
        // not the controller does nothing, even from above.
        soot.SendMessage("OnTriggerEnter", player);
        Assert.False(sootAnim.GetBool("dead"));
        Assert.Equal(2, BunnyScript.lives);
        soot.SendMessage("OnTriggerEnter", Host.Make("Box", 5, 2).AddComponent<Collider>());
        Assert.False(sootAnim.GetBool("dead"));

        // A soot already marked dead no longer costs a life.
        sootAnim.SetBool("dead", true);
        soot.SendMessage("OnTriggerEnter", player);
        Assert.Equal(2, BunnyScript.lives);
    }

    [Fact]
    public void PlatformsMoveVerticallyAndHorizontallyWhenBothAreSet()
    {
        Host.Load("FirstLvl");
        var lift = Host.Make("Lift").AddComponent<MoverScript>();
        (lift.dist, lift.moveVertical) = (2, true);
        var both = Host.Make("Both").AddComponent<MoverScript>();
        (both.dist, both.moveVertical, both.moveHorizontal) = (2, true, true);
        Host.Start();
        // One frame runs first, so the values after the next second are 1 + 1/60. The lift moves
        // only in y. With both flags set, only x advances and y keeps this reading.
        Host.Run(1 / 60f);
        var bothY = both.transform.position.y;

        Host.Run(1);
        Assert.Equal(0f, lift.transform.position.x);
        Assert.Equal(1 + 1 / 60f, lift.transform.position.y, 3);
        Assert.Equal(1 + 1 / 60f, both.transform.position.x, 3);
        Assert.Equal(bothY, both.transform.position.y);
        Host.Run(1.5f);
        // The lift turns at 2, like the horizontal mover, and is near 1.5 after 2.5 s more.
        Assert.Equal(1.5, lift.transform.position.y, 1);
    }

    [Fact]
    public void WhiteRabbitWaitsInTheSecondLevelUntilTheBunnyWins()
    {
        Host.Load("SecondLvl");
        var rabbit = Host.Rabbit(out var intro, out var outro);
        Host.Bunny(rabbit, -45, 3.25f);
        Host.Start();
        // In SecondLvl, Start puts the rabbit at (-41.03, 3.25), ahead of the bunny at -45.
        Assert.Equal((-41.03f, 3.25f), (rabbit.transform.position.x, rabbit.transform.position.y));

        Input.axes["Horizontal"] = 1;
        Host.Run(1);
        Assert.True(Host.Shown(intro));
        Host.Run(6);
        // After 7 s the rabbit has run to (75.6, 3.28) with its sprite flipped, and it waits. The
        // outro stays hidden until win is set, then shows on the next frame.
        Assert.Equal((75.6f, 3.28f), (rabbit.transform.position.x, rabbit.transform.position.y));
        Assert.True(rabbit.GetComponent<SpriteRenderer>().flipX);
        Assert.False(Host.Shown(outro));
        BunnyScript.win = true;
        Host.Run(1 / 60f);
        Assert.True(Host.Shown(outro));
    }
}
