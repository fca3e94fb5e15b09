/*
 * Each test drives the play screen from end to end. It starts the game with Launch.Game, opens a
 * level with Play, moves simulated time on with Host.Frame or Host.Run, and stands in for physics
 * by sending trigger, collision and particle messages straight to objects through Enter, Hit and
 * SendMessage. The asserts read fields of the play screen, objects found by name and the screen
 * that is shown. The play screen is one object kept across rounds, so a second Play shows what a
 * new round resets. Destroy and Invoke take effect only when a frame runs, so many asserts follow
 * a Frame or a Run.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static GameScene;
using static Launch;
using FLAVOUR = Dessert.FLAVOUR;
using STATE = StateMachine.STATE;

public class PlayTests
{
    [Fact]
    public void PlayStartResetsTheRoundAndLoadsTheLevel()
    {
        Game();
        var play = Screen<StatePlay>();
        Play(0);
        // Every piece of round state is dirtied between the two Play calls so that the asserts
        // after Play(3) prove that each one is reset.
        play.score = 99;
        play.capsule.transform.position = new Vector3(5, 0, 5);
        play.capsule.GetComponent<Rigidbody>().velocity = Vector3.one;
        play.plateSystem.transform.position = Vector3.one;
        // An extra plate under Plates[1] must be gone after the restart, which the childCount
        // check of zero confirms.
        Object.Instantiate(play.plate, play.Plates[1]);
        // One click moves the flavour from CHOCOLATE to STRAWBERRY, as the cycle test shows, so
        // the CHOCOLATE asserts below prove the restart puts it back.
        play.OnClickChangeFlavour();
        Play(3);
        Assert.True(play.source.isPlaying);
        Assert.Equal(0f, play.score);
        Assert.Equal(play.CapsOrigins.position, play.capsule.transform.position);
        Assert.Equal(Vector3.zero, play.capsule.GetComponent<Rigidbody>().velocity);
        Assert.Equal(90f, play.capsule.transform.eulerAngles.y, 3);
        Assert.Equal(play.plateOrigin.transform.position, play.plateSystem.transform.position);
        Assert.Equal(0, play.Plates[1].childCount);
        // Right after the round starts the timer already reads 59, not 60.
        Assert.Equal("59", play.TimerText.text);
        // Only the level-3 instance remains in the arena, so the level loaded by Play(0) was
        // removed.
        Assert.Equal(new[] { "Level 3(Clone)" }, play.Arena.Cast<Transform>().Select(t => t.name));
        var cells = play.ObjectiveContent.Cast<Transform>().Select(t => t.GetComponent<CelluleObjectif>()).ToArray();
        // Level 3 has two objectives, each needing one donut, and each cell shows its sprite
        // picked from its own donutTx array.
        Assert.Equal(new[] { "x 1", "x 1" }, cells.Select(c => c.textCount.text));
        Assert.Same(cells[0].donutTx[2], cells[0].donutIm.sprite);
        Assert.Same(cells[1].donutTx[1], cells[1].donutIm.sprite);
        Assert.Equal(FLAVOUR.CHOCOLATE, play.currentflavour);
        Assert.Equal(Dessert.TOPPING.SPRINKLES, play.currenttopping);
        Assert.Equal(Dessert.GetFlavourColor(FLAVOUR.CHOCOLATE), play.materialFlavour.GetColor("_ShapeColor"));
        Assert.Equal(Dessert.GetFlavourColor(FLAVOUR.CHOCOLATE), play.psFlavour[0].startColor);
    }

    [Fact]
    public void ClockShowsScoreAndTimeAndTurnsYellowThenRed()
    {
        Game();
        var play = Play(0);
        play.score = 45;
        // Twenty-nine seconds run in half-second frames, which is 58 frames; the score is shown
        // padded to three digits (45 gives "045"), and the fill is the remaining time over 60.
        Host.Run(29f, 0.5f);
        Assert.Equal("045", play.scoreTxt.text);
        Assert.Equal("30", play.TimerText.text);
        Assert.Equal(30.98f / 60f, play.ClockFill.fillAmount, 3);
        Assert.Equal(Color.white, play.ClockFill.color);
        // The colour is still white with 30 shown, yellow one second later and red after 15 more.
        Host.Run(1f, 0.5f);
        Assert.Equal(Color.yellow, play.ClockFill.color);
        Host.Run(15f, 0.5f);
        Assert.Equal(Color.red, play.ClockFill.color);
        AssertShown(STATE.PLAY);
    }

    [Fact]
    public void TimeRunningOutShowsFail()
    {
        Game();
        Play(0);
        // The round is still on after 59 seconds and has failed by 60.5.
        Host.Run(59f, 0.5f);
        AssertShown(STATE.PLAY);
        Host.Run(1.5f, 0.5f);
        AssertShown(STATE.FAIL);
    }

    [Fact]
    public void SlingShotDrawsLaunchesAndShowsTheBonus()
    {
        Game();
        var play = Play(0);
        var line = play.capsule.GetComponent<LineRenderer>();
        // The mouse's screen x and y become world x and z: pressing at (2, -8) puts the capsule at
        // (2, 0, -8), and the line's second point sits at the same x and z with y at -1.3.
        Host.HoldMouse(new Vector3(2, -8, 0));
        Host.Frame();
        Assert.Equal(2, line.positionCount);
        Assert.Equal(Find("Sling").transform.position, line.GetPosition(0));
        Assert.Equal(new Vector3(2, -1.3f, -8), line.GetPosition(1));
        Assert.Equal(new Vector3(2, 0, -8), play.capsule.transform.position);
        Host.ReleaseMouse(new Vector3(2, -8, 0));
        Host.Frame();
        Assert.Equal(0, line.positionCount);
        Assert.Equal(new Vector3(-20, 0, 20), play.capsule.GetComponent<Rigidbody>().velocity);
        // A collision message from the capsule's side with a donut stands in for the physics hit
        // that awards the first bonus.
        Hit(play.capsule, Donuts()[0]);
        Assert.True(play.bonusIm[0].activeSelf && play.stars.isPlaying);
        Assert.Same(play.bonusSd[0], play.sfxSource.clip);
        // Just over a second later, both the bonus image and the star effect are hidden again.
        Host.Run(1.05f);
        Assert.False(play.bonusIm[0].activeSelf || play.stars.gameObject.activeSelf);
    }

    [Fact]
    public void SlingIgnoresPressesOutsideTheBoundsAndClampsThePull()
    {
        Game();
        var play = Play(0);
        // A press at x 50 lies outside the sling's area, so nothing is drawn and the capsule stays
        // at its origin.
        Host.HoldMouse(new Vector3(50, 0, 0));
        Host.Frame();
        Assert.Equal(0, play.capsule.GetComponent<LineRenderer>().positionCount);
        Assert.Equal(play.CapsOrigins.position, play.capsule.transform.position);
        Host.ReleaseMouse(new Vector3(50, -40, 0));
        Host.Frame();
        // This release is farther off than the one in the previous test, giving (-30, 0, 50)
        // instead of (-20, 0, 20), which shows that the pull is clamped rather than scaled without
        // bound.
        Assert.Equal(new Vector3(-30, 0, 50), play.capsule.GetComponent<Rigidbody>().velocity);
    }

    [Fact]
    public void ZonesDressDonutsAndHitsPunchThem()
    {
        Game();
        var play = Play(0);
        var donut = Donuts()[0];
        var script = donut.GetComponent<Donut>();
        Enter(donut, "Coulis");
        Assert.Equal(FLAVOUR.STRAWBERRY, script.dessert.Flavour);
        Assert.Equal(Dessert.GetFlavourColor(FLAVOUR.STRAWBERRY), script.material.GetColor("_ShapeColor"));
        Enter(donut, "CoulisChoco");
        Assert.Equal(FLAVOUR.CHOCOLATE, script.dessert.Flavour);
        Enter(donut, "Pepite");
        Assert.Equal(Dessert.TOPPING.SPRINKLES, script.dessert.Topping);
        Assert.True(script.sprinkles.activeSelf);
        // Three zone entries leave the score at 60.
        Assert.Equal(60f, play.score);
        var body = donut.GetComponent<Rigidbody>();
        // A trigger stay on the launch pad sets the donut's x velocity to 0.1; the particle hit
        // then divides it by 1.5.
        donut.SendMessage("OnTriggerStay", Find("LaunchPad").GetComponent<Collider>());
        Assert.Equal(0.1f, body.velocity.x, 5);
        donut.SendMessage("OnParticleCollision", play.gameObject);
        Assert.Equal(0.1f / 1.5f, body.velocity.x, 5);
        Host.Run(0.7f);
        Hit(donut, Donuts()[1]);
        Assert.True(script.explosion.isPlaying);
        // The donut-on-donut hit adds 5, taking the score from 60 to 65.
        Assert.Equal(65f, play.score);
        Host.Run(0.2f);
        // The punch is still swinging 0.2 seconds in; the stub's punch ends exactly on its start
        // value, so one second later the scale equals Vector3.one exactly.
        Assert.NotEqual(Vector3.one, script.donut.transform.localScale);
        Host.Run(1f);
        Assert.Equal(Vector3.one, script.donut.transform.localScale);
    }

    [Fact]
    public void MeetingEveryObjectivePlatesTheDonutsAndWins()
    {
        Game();
        var play = Play(0);
        // On level 0 the third donut, dressed strawberry with sprinkles, meets every objective,
        // and the win is checked on the next frame.
        var donut = Donuts()[2];
        Enter(donut, "Coulis");
        Enter(donut, "Pepite");
        Host.Frame();
        AssertShown(STATE.VICTORY);
        Assert.True(play.stateLevel.completed[0]);
        // The winning donut ends up parented to the first plate and is made kinematic.
        Assert.Same(play.Plates[0], donut.transform.parent);
        Assert.True(donut.GetComponent<Rigidbody>().isKinematic);
    }

    [Fact]
    public void ObjectivesNeedEveryFieldAndEveryOrderAndFailWhenOutOfDonuts()
    {
        Game();
        Play(0);
        // A flavour alone is not enough: the round goes on and no donut is plated.
        Enter(Donuts()[0], "Coulis");
        Host.Frame();
        AssertShown(STATE.PLAY);
        Assert.Null(Find("Plate0").GetComponentsInChildren<Donut>().FirstOrDefault());

        Play(3);
        var donuts = Donuts();
        // Level 3 wins only once both of its orders are filled: chocolate with sprinkles, then
        // strawberry.
        Enter(donuts[0], "CoulisChoco");
        Enter(donuts[0], "Pepite");
        Host.Frame();
        AssertShown(STATE.PLAY);
        Enter(donuts[1], "Coulis");
        Host.Frame();
        AssertShown(STATE.VICTORY);

        var order = Levels.Instance.Level[2].ObjectiveList;
        // The first objective of level index 2 is raised to four donuts in the shared level data,
        // so three dressed donuts leave the round still on after two and failed after the third.
        order[0] = new Level.Objective { Dessert = order[0].Dessert, Count = 4 };
        Play(2);
        donuts = Donuts();
        Enter(donuts[0], "Coulis");
        Enter(donuts[1], "Coulis");
        Host.Frame();
        AssertShown(STATE.PLAY);
        Enter(donuts[2], "Coulis");
        Host.Frame();
        AssertShown(STATE.FAIL);
    }

    [Fact]
    public void ChangeFlavourCyclesAndRecolours()
    {
        Game();
        var play = Play(0);
        // Starting from CHOCOLATE, the cycle goes STRAWBERRY, MINT and back to CHOCOLATE,
        // recolouring the material's _Color and the first particle system each time.
        foreach (var flavour in new[] { FLAVOUR.STRAWBERRY, FLAVOUR.MINT, FLAVOUR.CHOCOLATE })
        {
            play.OnClickChangeFlavour();
            Assert.Equal(flavour, play.currentflavour);
            Assert.Equal(Dessert.GetFlavourColor(flavour), play.materialFlavour.GetColor("_Color"));
            Assert.Equal(Dessert.GetFlavourColor(flavour), play.psFlavour[0].startColor);
        }
    }

    [Fact]
    public void QuitStopsTheMusicAndShowsLevels()
    {
        Game();
        var play = Play(0);
        // Quitting stops the music and shows the level select; playing again restarts it.
        play.OnClickQuit();
        AssertShown(STATE.LEVEL);
        Assert.False(play.source.isPlaying);
        Play(0);
        Assert.True(play.source.isPlaying);
    }

    [Fact]
    public void CookieBombExplodesScoresShakesAndPushes()
    {
        Game();
        var play = Play(0);
        var camera = Find("Camera 3D").transform;
        var cookie = Find("Cookie");
        // Hitting the cookie with the capsule scores 50 at once and pushes the second donut toward
        // negative z.
        Hit(cookie, play.capsule);
        Assert.Equal(50f, play.score);
        Assert.True(Donuts()[1].GetComponent<Rigidbody>().velocity.z < 0);
        // The cookie is removed only when the frame runs, with its explosion clone in place and
        // the camera moved off (0, 20, 0).
        Host.Frame();
        Assert.Null(Find("Cookie"));
        Assert.NotNull(Find("CookieExplosion(Clone)"));
        Assert.NotEqual(new Vector3(0, 20, 0), camera.position);
        // Two seconds later the explosion is gone and the camera is back at rest.
        Host.Run(2f);
        Assert.Null(Find("CookieExplosion(Clone)"));
        Assert.Equal(new Vector3(0, 20, 0), camera.position);
    }

    [Fact]
    public void CapsuleImpactsPlayTheirSoundsAndArt()
    {
        Game();
        var play = Play(0);
        var caps = play.capsule.GetComponent<Caps>();
        // A cookie hit plays crunchySFX with boom and shows the crunchy image; a pie hit plays
        // crunchySFX with stick and shows the sticky image.
        Hit(play.capsule, Find("Cookie"));
        Assert.Same(caps.crunchySFX, caps.sfxSource.clip);
        Assert.Same(caps.boom, caps.sfxSource2.clip);
        Assert.True(caps.crunchy.activeSelf);
        Hit(play.capsule, Find("Pie"));
        Assert.Same(caps.crunchySFX, caps.sfxSource.clip);
        Assert.Same(caps.stick, caps.sfxSource2.clip);
        Assert.True(caps.sticky.activeSelf);
        Host.Run(2.1f);
        Assert.False(caps.crunchy.activeSelf || caps.sticky.activeSelf);
        // After the images are hidden, a second pie hit plays stickySFX instead, and its image is
        // gone again about a second later.
        Hit(play.capsule, Find("Pie"));
        Assert.Same(caps.stickySFX, caps.sfxSource.clip);
        Host.Run(1.1f);
        Assert.False(caps.sticky.activeSelf);
    }

    [Fact]
    public void StickyPieGoesThreeSecondsAfterTheHit()
    {
        Game();
        var play = Play(0);
        Hit(Find("Pie"), play.capsule);
        // The pie is still there at 2.9 seconds and gone by 3.1, so it is removed three seconds
        // after the hit.
        Host.Run(2.9f);
        Assert.NotNull(Find("Pie"));
        Host.Run(0.2f);
        Assert.Null(Find("Pie"));
    }

    [Fact]
    public void SetSkinPutsTheChosenTextureOnTheCapsule()
    {
        Game();
        var play = Play(0);
        // COLA maps to the first skin texture and BLUSH to the fourth.
        play.SetSkin(StatePlay.SKIN.COLA);
        Assert.Same(play.SkinList[0], play.caps.mainTexture);
        play.SetSkin(StatePlay.SKIN.BLUSH);
        Assert.Same(play.SkinList[3], play.caps.mainTexture);
    }

    [Fact]
    public void SpawnPutsDonutsAtASpawnerAndPlatesAtThePlateSpawner()
    {
        Game();
        var play = Play(0);
        play.SpawnDonut();
        play.SpawnPlate();
        var donut = Find("Donut(Clone)");
        Assert.Contains(donut.transform.position, play.spawner.Select(s => s.transform.position));
        Assert.NotNull(donut.GetComponent<Donut>().material);
        Assert.Equal(play.platespawner.transform.position, Find("Plate(Clone)").transform.position);
    }

    [Fact]
    public void CameraShakesForItsDurationThenSettles()
    {
        Game();
        Play(0);
        var shake = Find("Camera 3D").GetComponent<Shake>();
        var start = shake.transform.position;
        // A flat curve at 1 keeps the shake strength from ever being zero, so the position must
        // differ two frames after the start.
        shake.curve = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 1));
        shake.start = true;
        Host.Frame();
        Host.Frame();
        Assert.NotEqual(start, shake.transform.position);
        // Once the shake's duration has passed, the camera returns exactly to where it started.
        Host.Run(shake.duration);
        Assert.Equal(start, shake.transform.position);
    }

    [Fact]
    public void DecorationsMove()
    {
        Game();
        var background = Find("background").transform;
        var button = Find("Play").transform;
        Host.Frame();
        // One frame moves the background to x 0.0016.
        Assert.Equal(0.0016f, background.position.x, 5);
        Host.Run(0.3f);
        Assert.NotEqual(0f, button.rotation.z);
        Show(STATE.TITLE);
        Host.Run(1f);
        // MovingPart's height follows sin(Time.time), and BottomPart sways about z by
        // sin(2·Time.time)·0.05 degrees.
        Assert.Equal(Mathf.Sin(Time.time), Find("MovingPart").transform.localPosition.y, 4);
        var bottom = Find("BottomPart").transform;
        Assert.InRange(bottom.localScale.x, 0.65f, 0.75f);
        Assert.Equal(Quaternion.Euler(0, 0, Mathf.Sin(Time.time * 2) * 0.05f), bottom.localRotation);
        Show(STATE.MENU);
        var donut = Find("MenuDonut").transform;
        Host.Frame();
        // One frame turns the menu donut to a yaw between 0.79 and 1.61 degrees.
        Assert.InRange(donut.eulerAngles.y, 0.79f, 1.61f);
    }

    [Fact]
    public void FlavourZonesColourTheirMaterial()
    {
        Game();
        Play(0);
        var zone = Find("Coulis").GetComponent<FlavourZone>();
        Assert.Same(zone.material, zone.GetComponent<Renderer>().material);
        Assert.Equal(Dessert.GetFlavourColor(FLAVOUR.STRAWBERRY), zone.material.GetColor("_ShapeColor"));
        zone.SetFlavour(FLAVOUR.MINT);
        Assert.Equal(Dessert.GetFlavourColor(FLAVOUR.MINT), zone.material.GetColor("_ShapeColor"));
        // The zone's _Color is its flavour colour darkened by 0.1 on each of red, green and blue,
        // with alpha unchanged.
        Assert.Equal(Dessert.GetFlavourColor(FLAVOUR.MINT) - new Color(0.1f, 0.1f, 0.1f, 0), zone.material.GetColor("_Color"));
    }
}
