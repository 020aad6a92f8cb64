/*
 * Scene 1 is driven frame by frame through the intro, movement, tokens, ride gates, purchases, the
 * lift, enemy waves, pause, reload and water rendering. Most tests start from Level(), so they
 * begin 14.75 s into the scene with the player on foot at the origin. They then move the player or
 * drop tagged trigger boxes to reach each feature, and read the static fields and UI objects that
 * Scenes exposes. Times passed to Run are sums of 0.25 s frames, so an expected state change is
 * pinned between two sampled totals.
 */
using FluffyUnderware.Curvy.Examples;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Water;
using Xunit;

public class LevelTests : Frames
{
    [Fact]
    public void TheIntroCarDrivesForFourteenSecondsThenHandsOver()
    {
        Engine.LoadScene(1);
        // A leftover count of 5 is planted so the next frame can show that loading the level
        // resets it to 0.
        ThirdPerson.slideCount = 5;
        Run(0.25f);
        Assert.False(Scenes.ui.AllAiwork.activeSelf);
        Assert.True(Scenes.car.Cam.activeSelf);
        Assert.False(Scenes.player.gameObject.activeSelf);
        Assert.Equal(0, ThirdPerson.slideCount);
        // Together with the first frame this makes 13.75 s, so the car is expected at -150 + 9 ×
        // 13.75 ≈ -26.25 on x, with a tolerance of one decimal place.
        Run(13.5f);
        Assert.Equal(-150 + 9 * 13.75f, Scenes.car.transform.position.x, 1);
        // The handover lands between 13.75 s and 14.25 s: the car camera goes off, and the player
        // and AI interface come on.
        Run(0.5f);
        Assert.False(Scenes.car.Cam.activeSelf);
        Assert.True(Scenes.player.gameObject.activeSelf);
        Assert.True(Scenes.ui.AllAiwork.activeSelf);
        Vector3 stopped = Scenes.car.transform.position;
        // Once control passes to the player, the car must stay where it stopped.
        Run(1);
        Assert.Equal(stopped, Scenes.car.transform.position);
    }

    [Fact]
    public void TheJoystickWalksRunsAndTurnsForwardOnly()
    {
        ThirdPerson player = Level();
        Scenes.joystick.JoystickAxis = new Vector2(0, 1);
        Run(0.25f);
        // Full forward input moves 15 units per second, so one frame gives 3.75 on z.
        Assert.Equal(15 * 0.25f, player.transform.position.z, 3);
        Assert.Equal(1, player.person.GetFloat("v"));
        Scenes.joystick.JoystickAxis = new Vector2(0, 0.4f);
        Run(0.25f);
        // A partial push uses 13 × axis instead: 13 × 0.4 × 0.25 = 1.3 more, giving 5.05.
        Assert.Equal(15 * 0.25f + 13 * 0.4f * 0.25f, player.transform.position.z, 3);
        // Backward input does not move the player at all, but the sideways part still turns it 20°
        // per second. That is 5° for this frame, and the "v" parameter reads 0.2.
        Scenes.joystick.JoystickAxis = new Vector2(1, -1);
        Vector3 before = player.transform.position;
        Run(0.25f);
        Assert.Equal(before, player.transform.position);
        Assert.Equal(20 * 0.25f, player.transform.eulerAngles.y, 3);
        Assert.Equal(0.2f, player.person.GetFloat("v"));
    }

    [Fact]
    public void ThePlayerSwimsInTheWater()
    {
        ThirdPerson player = Level();
        AudioSource source = player.GetComponent<AudioSource>();
        Scenes.joystick.JoystickAxis = new Vector2(0, 1);
        // Within 0.75 s of walking forward the player is in the water. It is lowered to y = -1.75,
        // its capsule widens to radius 3.5, and the swimming clip plays.
        Run(0.75f);
        Assert.Equal(-1.75f, player.transform.position.y);
        Assert.Equal(3.5f, player.GetComponent<CapsuleCollider>().radius);
        Assert.True(player.person.GetBool("waterUnder"));
        Assert.Equal(player.swiming, source.clip);
        Assert.True(source.isPlaying);
        // By 1.5 s the player is out again: the radius returns to 1, the animator flag clears and
        // the audio stops.
        Run(0.75f);
        Assert.Equal(1, player.GetComponent<CapsuleCollider>().radius);
        Assert.False(player.person.GetBool("waterUnder"));
        Assert.False(source.isPlaying);
    }

    [Fact]
    public void ATokenCountsAndLightsTheIndicator()
    {
        ThirdPerson player = Level();
        Assert.True(Scenes.ui.SlideCountDark.enabled);
        Assert.False(Scenes.ui.slideCount.enabled);
        // The token sits at z = 23. Touching it raises the static count, removes the
        // "slide"-tagged object and swaps the dark indicator for the lit one.
        MoveTo(player, 0, 0, 23);
        Run(0.25f);
        Assert.Equal(1, ThirdPerson.slideCount);
        Assert.Null(GameObject.FindGameObjectWithTag("slide"));
        Assert.False(Scenes.ui.SlideCountDark.enabled);
        Assert.True(Scenes.ui.slideCount.enabled);
    }

    [Fact]
    public void GatesShowTheSlideButtonOrTheLockWithTheirOwnPrice()
    {
        ThirdPerson player = Level();
        // At z = 32 the first gate is free, so the slide button shows and the lock stays hidden.
        MoveTo(player, 0, 0, 32);
        Run(0.5f);
        Assert.True(player.SlideBtn.activeSelf);
        Assert.False(player.Lock.enabled);
        // A trigger box tagged Ride8 acts as a priced gate. It shows the lock and the price image
        // with 120$.
        Box("Ride8", 60, 0, 60);
        MoveTo(player, 60, 0, 60);
        Run(0.5f);
        Assert.False(player.SlideBtn.activeSelf);
        Assert.True(player.Lock.enabled);
        Assert.True(player.RideOpenImage.gameObject.activeSelf);
        Assert.Contains("120$", player.RideOpenMonetText.text);
        // Leaving a gate hides the lock on the next frame. The price image lingers, and is gone by
        // 2.25 s after leaving.
        MoveTo(player, 0, 0, 50);
        Run(0.25f);
        Assert.False(player.Lock.enabled);
        Run(2);
        Assert.False(player.RideOpenImage.gameObject.activeSelf);
        Box("Ride2", 80, 0, 80);
        MoveTo(player, 80, 0, 80);
        Run(0.5f);
        Assert.Contains("80$", player.RideOpenMonetText.text);
        // A RidePendulum gate shows the slide button instead of a lock and sets the static ride
        // index to 15.
        Box("RidePendulum", 100, 0, 0);
        MoveTo(player, 100, 0, 0);
        Run(0.5f);
        Assert.True(player.SlideBtn.activeSelf);
        Assert.Equal(15, ThirdPerson.rideIndex);
    }

    [Fact]
    public void SlideSpawnsTheRideOnlyWithTokens()
    {
        ThirdPerson player = Level();
        MoveTo(player, 0, 0, 32);
        Run(0.5f);
        // With no tokens, pressing slide only shows a message, which is hidden again by 2.25 s,
        // and no Slide is created.
        player.SlidePress();
        Assert.True(player.SlideMsg.gameObject.activeSelf);
        Assert.Empty(Object.FindObjectsOfType<Slide>());
        Run(2.25f);
        Assert.False(player.SlideMsg.gameObject.activeSelf);
        // The token at z = 23 is collected before returning to the gate.
        MoveTo(player, 0, 0, 23);
        Run(0.25f);
        MoveTo(player, 0, 0, 32);
        Run(0.5f);
        player.SlidePress();
        // A successful press spawns one Slide named Ride1 at the origin and hides the button, the
        // lock and the price text.
        Slide ride = Assert.Single(Object.FindObjectsOfType<Slide>());
        Assert.Equal("Ride1", ride.gameObject.name);
        Assert.Equal(new Vector3(0, 0, 0), ride.transform.position);
        Assert.False(player.SlideBtn.activeSelf);
        Assert.False(player.Lock.enabled);
        Assert.False(player.RideOpenMonetText.enabled);
        // After a spawn, the price text becomes visible again at the next priced gate.
        Box("Ride2", 60, 0, 60);
        MoveTo(player, 60, 0, 60);
        Run(0.5f);
        Assert.True(player.RideOpenMonetText.enabled);
    }

    [Fact]
    public void LockBuysTheRideWithEnoughMoney()
    {
        ThirdPerson player = Level();
        Box("Ride2", 60, 0, 60);
        MoveTo(player, 60, 0, 60);
        // Ride2 costs 80, so 50 is not enough: a warning shows, the money is unchanged, and the
        // warning is gone by 2.25 s.
        ThirdPerson.money = 50;
        Run(0.5f);
        player.LockPress();
        Assert.True(player.NotMoney.gameObject.activeSelf);
        Assert.Equal(50, ThirdPerson.money);
        Run(2.25f);
        Assert.False(player.NotMoney.gameObject.activeSelf);
        ThirdPerson.money = 100;
        Run(0.25f);
        // With 100 the purchase deducts 80, leaving 20, and hides the lock at once. The next frame
        // shows the slide button for the bought ride.
        player.LockPress();
        Assert.Equal(20, ThirdPerson.money);
        Assert.False(player.Lock.enabled);
        Run(0.25f);
        Assert.True(player.SlideBtn.activeSelf);
        Assert.False(player.Lock.enabled);
    }

    [Fact]
    public void MoneyShowsARiseAnimatedAndAFallAtOnce()
    {
        ThirdPerson player = Level();
        // A rise is shown first in AnimatedMoney while MoneyText still reads the old 0. By 1.75 s
        // it has been folded into MoneyText and the animated text is hidden.
        ThirdPerson.money = 100;
        Run(0.25f);
        Assert.True(player.AnimatedMoney.gameObject.activeSelf);
        Assert.Equal("100", player.AnimatedMoney.text);
        Assert.Equal("0", player.MoneyText.text);
        Run(1.5f);
        Assert.False(player.AnimatedMoney.gameObject.activeSelf);
        Assert.Equal("100", player.MoneyText.text);
        Box("Ride2", 60, 0, 60);
        MoveTo(player, 60, 0, 60);
        Run(0.5f);
        // The drop from 100 to 20 caused by the purchase appears in MoneyText within one frame,
        // without the animated text.
        player.LockPress();
        Run(0.25f);
        Assert.Equal("20", player.MoneyText.text);
        Assert.False(player.AnimatedMoney.gameObject.activeSelf);
    }

    [Fact]
    public void ThePoolStepTakesThePlayerAboveTheNearestSpawnPoint()
    {
        ThirdPerson player = Level();
        Transform pendulum = GameObject.FindGameObjectWithTag("SpawnPointPendulum").transform;
        // The spawn point is placed 2 units across and 5 ahead of the player, turned to 90° yaw.
        pendulum.position = new Vector3(22, 0, 5);
        pendulum.localRotation = Quaternion.Euler(0, 90, 0);
        MoveTo(player, 20, 0, 0);
        Run(0.25f);
        Assert.True(player.SidiBtn.activeSelf);
        // The press puts the player 3 units above that point at (22, 3, 5), copies its 90° yaw and
        // hides the button.
        player.SidiPress();
        Assert.Equal(new Vector3(22, 3, 5), player.transform.position);
        Assert.Equal(90, player.transform.eulerAngles.y, 3);
        Assert.False(player.SidiBtn.activeSelf);
    }

    [Fact]
    public void TheLiftRunsItsCycleThenSwitchesOff()
    {
        ThirdPerson player = Level();
        MoveTo(player, 40, 0, 0);
        Run(0.25f);
        Assert.True(player.LiftBtn.activeSelf);
        // The lift switches itself on and the button hides at once.
        player.LiftPress();
        Assert.True(Scenes.lift.enabled);
        Assert.False(player.LiftBtn.activeSelf);
        string[] steps = { "DoorOpen", "DoorClose", "LiftUp", "DoorOpenUp", "DoorCloseUp", "LiftDown" };
        // These waits add up to 1, 5, 8, 14, 16 and 18.5 s after the press. At each total, exactly
        // the one animator flag named in steps is expected to be set.
        float[] sampled = { 1, 4, 3, 6, 2, 2.5f };
        foreach ((string step, float wait) in System.Linq.Enumerable.Zip(steps, sampled))
        {
            Run(wait);
            Assert.Equal(new[] { step }, System.Array.FindAll(steps, s => Scenes.lift.lift.GetBool(s)));
        }
        // At 23.25 s the lift is still enabled. By 23.5 s it has switched itself off and cleared
        // LiftDown.
        Run(4.75f);
        Assert.True(Scenes.lift.enabled);
        Run(0.25f);
        Assert.False(Scenes.lift.enabled);
        Assert.False(Scenes.lift.lift.GetBool("LiftDown"));
    }

    [Fact]
    public void TheLiftCarriesThePlayerUpAndOut()
    {
        ThirdPerson player = Level();
        MoveTo(player, 40, 0, 0);
        Run(0.25f);
        player.LiftPress();
        // The press turns the player to 180° and disables the joystick for the ride.
        Assert.Equal(180, player.transform.eulerAngles.y, 3);
        Assert.False(Scenes.joystick.enabled);
        Run(3);
        // By 3 s the player is parented to the Lift-tagged platform, and it holds still there for
        // the next second.
        Transform platform = GameObject.FindGameObjectWithTag("Lift").transform;
        Assert.Equal(platform, player.transform.parent);
        Assert.False(player.LiftBtn.activeSelf);
        Vector3 stood = player.transform.position;
        Run(1);
        Assert.Equal(stood, player.transform.position);
        // Raising the lift root by 20 lifts the player by the same amount, which shows the
        // platform moves with the lift.
        Scenes.lift.transform.position = new Vector3(40, 20, -6);
        Assert.Equal(stood.y + 20, player.transform.position.y, 3);
        // At 5.75 s the player is moved under the Finish-tagged object, but the joystick stays off
        // until some point before 6.25 s.
        Run(1.75f);
        Assert.Equal(GameObject.FindGameObjectWithTag("Finish").transform, player.transform.parent);
        Assert.False(Scenes.joystick.enabled);
        Run(0.5f);
        Assert.True(Scenes.joystick.enabled);
    }

    [Fact]
    public void EnemiesComeInWavesOfEightWhileThePlayerIsOnTheTerrain()
    {
        ThirdPerson player = Level();
        Assert.True(ThirdPerson.EnemySpawn);
        Assert.Empty(Object.FindObjectsOfType<AIMove>());
        // The first wave of eight enemies appears within 7 s of control starting, and a second
        // wave has followed by 17 s.
        Run(7);
        AIMove[] wave = Object.FindObjectsOfType<AIMove>();
        Assert.Equal(8, wave.Length);
        Run(10);
        Assert.Equal(16, Object.FindObjectsOfType<AIMove>().Length);
        // Raising the player to y = 30 takes it off the terrain, which clears the spawn flag on
        // the next frame.
        MoveTo(player, 0, 30, 0);
        Run(0.25f);
        Assert.False(ThirdPerson.EnemySpawn);
    }

    [Fact]
    public void PauseHoldsTheGameAndGameOverShowsOnceAfterTwoSeconds()
    {
        Level();
        UIWork ui = Scenes.ui;
        ui.Pause();
        Assert.True(ui.PauseMenu.activeSelf);
        Assert.False(ui.PauseBtn.activeSelf);
        Assert.Equal(0, Time.timeScale);
        // Game over is raised while time is stopped, and 3 s of paused frames do not show the
        // menu.
        RigidBodySplineController.GameOver = true;
        Run(3);
        Assert.False(ui.GameOverMenu.activeSelf);
        ui.Resume();
        Assert.False(ui.PauseMenu.activeSelf);
        Assert.True(ui.PauseBtn.activeSelf);
        Assert.Equal(1, Time.timeScale);
        // After resuming, the menu appears between 1.75 s and 2.25 s and hides the pause button.
        Run(1.75f);
        Assert.False(ui.GameOverMenu.activeSelf);
        Run(0.5f);
        Assert.True(ui.GameOverMenu.activeSelf);
        Assert.False(ui.PauseBtn.activeSelf);
        // Hiding the menu by hand shows it is not brought back, so it appears only once per game
        // over.
        ui.GameOverMenu.SetActive(false);
        Run(3);
        Assert.False(ui.GameOverMenu.activeSelf);
    }

    [Fact]
    public void RestartReloadsTheLevelAndHomeGoesToTheMenu()
    {
        Level();
        UIWork first = Scenes.ui;
        first.Pause();
        // Restart raises the loading flag at once. On the next frame scene 1 is reloaded and the
        // old UIWork is destroyed, which makes its bool conversion false.
        first.Restart();
        Assert.True(Loading.Loading1);
        Run(0.25f);
        Assert.Equal(1, Application.loadedLevel);
        Assert.False(first);
        // One frame after the load, the time scale set to 0 by the pause is back to 1, the loading
        // flag is cleared and the new scene's pause button shows.
        Run(0.25f);
        Assert.Equal(1, Time.timeScale);
        Assert.False(Loading.Loading1);
        Assert.True(Scenes.ui.PauseBtn.activeSelf);
        // Home follows the same two-frame pattern, but ends in scene 0.
        Scenes.ui.Home();
        Assert.True(Loading.Loading1);
        Run(0.25f);
        Assert.Equal(0, Application.loadedLevel);
        Run(0.25f);
        Assert.False(Loading.Loading1);
    }

    [Fact]
    public void WaterTilesTellTheRenderersOfEachCamera()
    {
        Level();
        // Each water tile passes its own transform and the main camera to the renderers: the
        // scene's PlanarReflection and WaterBase are checked here.
        WaterTile tile = Object.FindObjectsOfType<WaterTile>()[0];
        PlanarReflection reflection = Object.FindObjectsOfType<PlanarReflection>()[0];
        Camera main = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
        Assert.Equal((tile.transform, main), (reflection.tile, reflection.tileCamera));
        Assert.Equal(tile.transform, Object.FindObjectsOfType<WaterBase>()[0].tile);
        // A tile added at runtime next to its own PlanarReflection reports itself within one
        // frame.
        var alone = new GameObject("Pond");
        PlanarReflection own = alone.AddComponent<PlanarReflection>();
        alone.AddComponent<WaterTile>();
        Run(0.25f);
        Assert.Equal((alone.transform, main), (own.tile, own.tileCamera));
    }
}
