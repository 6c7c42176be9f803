// The host: does the engine's part for the scripts in src/.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public static class Host
{
    /// <summary>
    /// Subscribing here hooks Build in on the first use of any Host member, so every scene load,
    /// through Load or straight through SceneManager, rebuilds that scene's objects.
    /// </summary>
    static Host() => SceneManager.sceneLoaded += Build;
    public static int Scene => SceneManager.GetActiveScene().buildIndex;
    public static void Load(int sceneBuildIndex) => SceneManager.LoadScene(sceneBuildIndex);
    /// <summary>
    /// Returns the first match in scene order; with no match, indexing the empty array throws
    /// IndexOutOfRangeException.
    /// </summary>
    public static T Find<T>() => GameObject.FindObjectsOfType<T>()[0];
    /// <summary>
    /// Each call makes a new GameObject named after T, with the given tag (none by default), and
    /// returns the T attached to it.
    /// </summary>
    static T Add<T>(string tag = null) where T : Component, new() => new GameObject(typeof(T).Name) { tag = tag }.AddComponent<T>();
    static Image Panel() { var panel = Add<Image>(); panel.gameObject.SetActive(false); return panel; }

    /// <summary>
    /// Index 0 builds the menu, 1 the level, 2 the end screen; any other index builds nothing, but
    /// Start is still sent.
    /// </summary>
    static void Build(Scene scene)
    {
        if (scene.buildIndex == 0)
        {
            var menu = Add<MainMenu>();
            // The AudioSource sits on the menu's own GameObject and is the only one in scene 0, so
            // Find<AudioSource> in the tests reaches it.
            menu.gameObject.AddComponent<AudioSource>();
            (menu.settingImg, menu.BestScoreImg, menu.AboutMeImg, menu.soundIMG, menu.VolumeSlider) = (Panel(), Panel(), Panel(), Panel(), Add<Slider>());
        }
        else if (scene.buildIndex == 1)
        {
            // Ground, the three Coins and the Flag are bare colliders found by tag; Collide uses
            // whichever comes first in the scene.
            Add<Collider2D>("Ground");
            var player = Add<Player>(tagManager.player_tag);
            var body = player.gameObject;
            body.AddComponent<Rigidbody2D>();
            body.AddComponent<SpriteRenderer>();
            body.AddComponent<Animator>();
            (player.speed, player.JumpForce, player.pauseMenu, player.scoreText, body.transform.position) = (5, 300, Panel(), Add<Text>(), new(0, 1, 0));
            for (var i = 0; i < 3; i++) Add<Collider2D>("Coins");
            Add<Collider2D>("Flag");
            var follow = Add<CameraFollow>();
            // minX and maxX are non-public, so they are set by reflection; a renamed field makes
            // GetField return null and SetValue throw.
            foreach (var (field, x) in new[] { ("minX", 0f), ("maxX", 12f) })
                typeof(CameraFollow).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(follow, x);
            Add<CameraMovement>().player = body;
        }
        else if (scene.buildIndex == 2) Add<EndOfTheGame>();
        // Start goes out only after every object of the scene exists with its fields set.
        Send("Start");
    }

    static void Send(string message)
    {
        // The array is a snapshot, and the bool check skips objects destroyed meanwhile, e.g. by a
        // scene load in an Update; objects made by that load get nothing until the next Send.
        foreach (var o in GameObject.FindObjectsOfType<GameObject>()) if (o) o.SendMessage(message);
    }

    /// <summary>
    /// The axis and key hold for every frame of the call and until the next call, so Frame() with
    /// no arguments releases both.
    /// </summary>
    public static void Frame(float horizontal = 0, KeyCode? key = null, int frames = 1)
    {
        (Input.axes["Horizontal"], Input.keyDown) = (horizontal, key);
        for (var i = 0; i < frames; i++)
            foreach (var message in new[] { "Update", "LateUpdate" }) Send(message);
    }

    // In place of physics: the player touches, lands on or leaves the object tagged `tag`.
    public static void Collide(string tag, string message = "OnTriggerEnter2D")
    {
        // The trigger message gets the object's Collider2D, any other a new Collision2D naming it;
        // with no object of that tag the trigger path throws.
        var other = GameObject.FindWithTag(tag);
        GameObject.FindWithTag(tagManager.player_tag).SendMessage(message,
            message == "OnTriggerEnter2D" ? other.GetComponent<Collider2D>() : new Collision2D { gameObject = other });
    }

    /// <summary>
    /// Runs the game once from the menu to quitting, printing each result straight after the action
    /// that causes it.
    /// </summary>
    public static void Main()
    {
        void Say(string line) => Console.WriteLine(line);
        Application.quitting += () => Say("QuitGame: quitting raised");
        Load(0);
        var menu = Find<MainMenu>();
        menu.Settings();
        var shown = menu.settingImg.gameObject.activeSelf;
        menu.ExitSetting();
        Say($"Settings, ExitSetting: panel shown {shown}, {menu.settingImg.gameObject.activeSelf}");
        menu.VolumeSlider.value = 0.5f;
        Frame();
        Say($"Slider 0.5: volume {menu.myAudio.volume}");
        menu.Play();
        Say($"Play: scene {Scene}");
        var p = Find<Player>();
        Frame(-1, null, 20);
        Say($"Walk -1 x20: x {p.transform.position.x:0.##}, flipX {p.GetComponent<SpriteRenderer>().flipX}, isWalk {p.GetComponent<Animator>().GetBool("isWalk")}, " +
            $"cameras x {Find<CameraFollow>().transform.position.x:0.##}, {Find<CameraMovement>().transform.position.x:0.##}");
        // Passing 0 also stops the walk begun above.
        Frame(0, KeyCode.Space);
        Say($"Space: velocity y {p.GetComponent<Rigidbody2D>().velocity.y}, Jump {p.GetComponent<Animator>().GetBool("Jump")}");
        Collide("Coins");
        Say($"Coin: score {p.scoreText.text}");
        Frame(0, KeyCode.Escape);
        shown = p.pauseMenu.gameObject.activeSelf;
        Frame(0, KeyCode.Escape);
        Say($"Escape, Escape: pause menu shown {shown}, {p.pauseMenu.gameObject.activeSelf}");
        // The Flag leads to scene 2 and Return back to 0; QuitGame then prints through the handler
        // set at the start.
        Collide("Flag");
        Say($"Flag: scene {Scene}");
        Find<EndOfTheGame>().Return();
        Say($"Return: scene {Scene}");
        Find<MainMenu>().QuitGame();
    }
}
