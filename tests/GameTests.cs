/*
 * Drives the game scripts through Host with xUnit: each test loads a scene, which clears every
 * object left by earlier tests, then plays frames, keys and collisions by hand and checks the
 * result. Static state outside the scene, such as Time.timeScale and the quitting handlers, is not
 * reset between tests.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Host;
using static Xunit.Assert;
using static UnityEngine.KeyCode;

// One class, as the stand-in's scene is static.
public class GameTests
{
    static Player Level() { Load(1); return Find<Player>(); }

    [Fact]
    public void MenuButtonsShowAndHideTheirPanelsAndQuit()
    {
        var quit = false;
        Application.quitting += () => quit = true;
        Load(0);
        var m = Find<MainMenu>();
        foreach (var (show, hide, panel) in new (Action, Action, Image)[] { (m.Settings, m.ExitSetting, m.settingImg),
            (m.BestScore, m.ExitBestScore, m.BestScoreImg), (m.AboutMe, m.ExitAboutMe, m.AboutMeImg), (m.Sound, m.ExitSound, m.soundIMG) })
        {
            show(); True(panel.gameObject.activeSelf);
            hide(); False(panel.gameObject.activeSelf);
        }
        m.QuitGame(); True(quit);
    }

    [Fact]
    public void MusicVolumeFollowsTheSlider()
    {
        Load(0);
        Find<Slider>().value = 0.5f;
        Frame(); Equal(0.5f, Find<AudioSource>().volume);
    }

    [Fact]
    public void PlayLoadsTheLevelWhosePlayerWalksFlipsAndAnimates()
    {
        Load(0);
        Find<MainMenu>().Play();
        var p = Find<Player>();
        var (sprite, animator) = (p.GetComponent<SpriteRenderer>(), p.GetComponent<Animator>());
        // With Host's speed 5 and 0.02 s frames, ten frames at axis -1 move x from 0 to -1,
        // checked to 4 decimals.
        Frame(-1, null, 10); Equal(-10 * p.speed * Time.deltaTime, p.transform.position.x, 4);
        True(sprite.flipX && animator.GetBool("isWalk"));
        // Stopping keeps the facing but clears isWalk; only a positive axis turns flipX off.
        Frame(); True(sprite.flipX && !animator.GetBool("isWalk"));
        Frame(1); False(sprite.flipX);
    }

    [Fact]
    public void SpaceJumpsOnlyWhileOnTheGround()
    {
        var p = Level();
        var rb = p.GetComponent<Rigidbody2D>();
        // Leaving a coin does not block a jump: from rest the first jump gives (0, 300).
        Collide("Coins", "OnCollisionExit2D");
        Frame(0, Space); Equal(new Vector2(0, p.JumpForce), rb.velocity);
        True(p.GetComponent<Animator>().GetBool("Jump"));
        // After leaving the Ground the key does nothing; landing again lets the next jump add to
        // the first, 2 × 300 = 600.
        Collide("Ground", "OnCollisionExit2D");
        Frame(0, Space); Equal(p.JumpForce, rb.velocity.y);
        Collide("Ground", "OnCollisionEnter2D");
        Frame(0, Space); Equal(2 * p.JumpForce, rb.velocity.y);
    }

    [Fact]
    public void CoinsAreCountedAndOtherTouchesChangeNothing()
    {
        var p = Level();
        var coin = GameObject.FindWithTag("Coins");
        Collide("Ground"); Null(p.scoreText.text);
        Collide("Coins");
        // Each Collide hits the first Coins object still in the scene, so the second touch reaches
        // another coin and the first is gone.
        Collide("Coins"); Equal("x2", p.scoreText.text);
        True(!coin && p && GameObject.FindWithTag("Ground"));
    }

    [Fact]
    public void FlagLoadsTheEndOfTheGameWhichReturnsToTheMenu()
    {
        Level();
        Collide("Flag"); Equal(2, Scene);
        Find<EndOfTheGame>().Return(); Equal(0, Scene);
    }

    [Fact]
    public void FallingReloadsTheLevelWithNoScore()
    {
        var p = Level();
        Collide("Coins");
        // At y -7 one frame must destroy this player; the reloaded player has no score text, so
        // the coin is lost.
        p.transform.position = new Vector3(0, -7, 0);
        Frame(); False(p);
        Null(Find<Player>().scoreText.text);
    }

    [Fact]
    public void PauseMenuOpensClosesRestartsAndGoesBack()
    {
        var p = Level();
        var menu = p.pauseMenu.gameObject;
        // deltaTime is 0.02 times timeScale, so zero means time is paused.
        Frame(0, Escape); True(menu.activeSelf && Time.deltaTime == 0);
        Frame(0, Escape); False(menu.activeSelf || Time.deltaTime == 0);
        Frame(0, Escape);
        p.CloseMenu(); False(menu.activeSelf || Time.deltaTime == 0);
        Frame(0, Escape); True(menu.activeSelf);
        p.Restart(); False(p || Time.deltaTime == 0);
        Find<Player>().GoBack(); Equal(0, Scene);
    }

    [Fact]
    public void CamerasFollowThePlayerWithinMinXAndMaxXWhileThereIsOne()
    {
        var p = Level();
        var (camera, movement) = (Find<CameraFollow>(), Find<CameraMovement>().transform);
        // Camera x is held between Host's minX 0 and maxX 12; CameraMovement takes the player's x
        // with y 2.
        foreach (var (x, expected) in new[] { (5f, 5f), (-5f, 0f), (50f, 12f) })
        {
            p.transform.position = new Vector3(x, 3, 0);
            Frame(); Equal(new Vector3(expected, 0, 0), camera.transform.position);
            Equal(new Vector3(x, 2, 0), movement.position);
        }
        // With the player gone, Start throws and the camera stays at 12 though the old player
        // moves to 5.
        GameObject.Destroy(p.gameObject);
        Throws<NullReferenceException>(() => camera.gameObject.SendMessage("Start"));
        p.transform.position = new Vector3(5, 0, 0);
        Frame(); Equal(12, camera.transform.position.x);
    }
}
