// The start: stands in for the Unity player (not Unity). It builds each scene's objects as the editor
// would, sends Start, then Update at 60 frames a second with the right arrow held, and hands the
// scripts their collisions: the bunny stands on the floor and touches what it runs into.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Ground height for every object Make places, and the y the frame loop clamps the bunny back to,
// since the controller here stops at nothing.
const float Floor = -4.87f;
string Scene() => SceneManager.GetActiveScene().name;
GameObject[] Live() => UnityEngine.Object.FindObjectsOfType<GameObject>();
// Live() builds a fresh array each call, so objects a script makes or destroys during the message
// do not change which objects this pass reaches.
void Send(string message) { foreach (var gameObject in Live()) gameObject.SendMessage(message); }
// Every object starts on the floor at x, so the carrots, the soot and the platform share the
// bunny's height and the loop need only compare x.
GameObject Make(string name, float x = 0, string tag = "Untagged")
{
    var gameObject = new GameObject(name) { tag = tag };
    gameObject.transform.position = new Vector3(x, Floor, 0);
    return gameObject;
}
// A dialogue text stays in the scene with its renderer off until a script shows it.
GameObject Hidden(string name) { var text = Make(name); text.AddComponent<SpriteRenderer>().enabled = false; return text; }
Button Button(string name) => Make(name).AddComponent<Button>();

// LoadScene empties the object list, so it has to come before this scene's objects are made.
SceneManager.LoadScene("StartScene");
var menu = Make("Menu").AddComponent<ButtonScript>();
(menu.play, menu.instructions) = (Button("Play"), Button("Instructions"));
Send("Start");
// The click loads the next scene and so drops the menu. The objects made below belong to that
// scene, and the Next click then moves on to the level.
menu.play.onClick.Invoke();
Console.WriteLine($"Play loads {Scene()}");

var transition = Make("Menu").AddComponent<ButtonNextScript>();
transition.next = Button("Next");
Send("Start");
transition.next.onClick.Invoke();
Console.WriteLine($"Next loads {Scene()}");

// FirstLvl, with the values its scene sets.
var rabbit = Make("WhiteRabbit");
rabbit.AddComponent<Animator>();
rabbit.AddComponent<SpriteRenderer>();
var rabbitScript = rabbit.AddComponent<WhiteRabbitScript>();
(rabbitScript.textIntro, rabbitScript.textOutro) = (Hidden("Intro"), Hidden("Outro"));

// The bunny starts at x -12, left of the carrots at -11 to -2, the soot at 2 and the platform at
// 8, so holding right runs it through each in turn.
var bunny = Make("Bunny", -12, "Player");
var controller = bunny.AddComponent<CharacterController>();
bunny.AddComponent<Animator>();
bunny.AddComponent<SpriteRenderer>();
bunny.AddComponent<AudioSource>();
var bunnyScript = bunny.AddComponent<BunnyScript>();
bunnyScript.xSpeedDelta = 4;
(bunnyScript.soundBG, bunnyScript.soundCarrot) = (new AudioClip(), new AudioClip());
(bunnyScript.textNo, bunnyScript.textYes, bunnyScript.textFarmer, bunnyScript.textClerk) = (Hidden("No"), Hidden("Yes"), Hidden("Farmer"), Hidden("Clerk"));
bunnyScript.WhiteRabbit = rabbit;

var camera = Make("Main Camera", tag: "MainCamera");
camera.AddComponent<Camera>();
var general = camera.AddComponent<GeneralScript>();
general.Bunny = bunny;
general.scoreText = Make("Score").AddComponent<Text>();

var lives = Make("Lives");
lives.AddComponent<Image>();
var livesScript = lives.AddComponent<LivesScript>();
(livesScript.life3, livesScript.life2, livesScript.life1) = (new Sprite(), new Sprite(), new Sprite());

var carrots = new[] { -11f, -10f, -6f, -4f, -2f }.Select(x => Make("Carrot", x, "Carrot")).ToList();
var soot = Make("Soot", 2, "Soot");
soot.AddComponent<Animator>();
soot.AddComponent<SootScript>();
var platform = Make("Platform", 8);
var mover = platform.AddComponent<MoverScript>();
(mover.dist, mover.moveHorizontal) = (2, true);

Send("Start");
// Right arrow held for the whole run: the horizontal axis stays at 1 and no jump key is pressed.
Input.axes["Horizontal"] = 1;
Time.deltaTime = 1 / 60f;
var touching = new HashSet<GameObject>();
// At most 20 seconds of frames. The loop also ends as soon as a script loads another scene.
for (int frame = 1; frame <= 20 * 60 && Scene() == "FirstLvl"; frame++)
{
    // Grounded is worked out before Update from the last clamped y, because the controller never
    // sets it.
    controller.isGrounded = bunny.transform.position.y <= Floor;
    Send("Update");
    var at = bunny.transform.position;
    // Any fall below the floor is undone, which stands in for a floor collider.
    if (at.y < Floor) bunny.transform.position = new Vector3(at.x, Floor, at.z);

    // A carrot is hit by the bunny's controller; the soot and the platform are triggers.
    foreach (var thing in carrots.Append(soot).Append(platform))
    {
        // Touching means within half a unit in x. Y is ignored, so a jump over a carrot still
        // counts.
        bool near = Math.Abs(thing.transform.position.x - at.x) < 0.5f;
        // Only a change in touching sends anything, so enter and exit each fire once per contact,
        // not every frame.
        if (near == touching.Contains(thing)) continue;
        if (near) touching.Add(thing); else touching.Remove(thing);
        // Triggers get the controller as the collider they met. A carrot is reported only on
        // contact, and only to the bunny.
        if (thing.tag != "Carrot") thing.SendMessage(near ? "OnTriggerEnter" : "OnTriggerExit", controller);
        else if (near) bunny.SendMessage("OnControllerColliderHit", new ControllerColliderHit { transform = thing.transform });
    }
    // Every 60th frame, so one line per second of game time.
    if (frame % 60 == 0)
        Console.WriteLine($"{frame / 60,2}s {Scene()} bunny x {bunny.transform.position.x:0.00} score {general.scoreText.text} lives {BunnyScript.lives} frozen {BunnyScript.freeze}");
}
