/*
 * Scene 0 is exercised through its play and level buttons, the loading spinner drawn through GUI,
 * the FPS readout and the looping sound components, advancing time with the shared 0.25 s frames.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Frames
{
    [Fact]
    public void PlayShowsTheSpinnerUntilTheLevelStarts()
    {
        Engine.LoadScene(0);
        // A flag left raised from before is cleared by the menu's first frame.
        Loading.Loading1 = true;
        Run(0.25f);
        Assert.True(Scenes.mainMenu.PlayBtn.activeSelf);
        Assert.False(Loading.Loading1);
        // Play starts the menu's audio, hides the button and raises the flag. Scene 1 is loaded
        // one frame later, and the flag clears the frame after that.
        Scenes.mainMenu.Play();
        Assert.True(Scenes.mainMenu.GetComponent<AudioSource>().isPlaying);
        Assert.False(Scenes.mainMenu.PlayBtn.activeSelf);
        Assert.True(Loading.Loading1);
        Run(0.25f);
        Assert.Equal(1, Application.loadedLevel);
        Assert.True(Loading.Loading1);
        Run(0.25f);
        Assert.False(Loading.Loading1);
    }

    [Fact]
    public void ALevelButtonStoresItsNumberAndLoadsTheLevel()
    {
        Engine.LoadScene(0);
        Run(0.25f);
        Assert.True(Scenes.levelSelection.Btn.activeSelf);
        // The third level button hides the buttons and saves 3 under "Level". It still loads scene
        // 1, the only level scene.
        Scenes.levelSelection.press3();
        Assert.False(Scenes.levelSelection.Btn.activeSelf);
        Assert.Equal(3, PlayerPrefs.GetInt("Level"));
        Run(0.25f);
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void TheSpinnerTurnsAroundTheScreenCentreWhileLoading()
    {
        Engine.LoadScene(0);
        Run(0.25f);
        Assert.Empty(GUI.drawn);
        Loading.Loading1 = true;
        Run(1.25f);
        var drawn = Assert.Single(GUI.drawn);
        // At 300° per second, 1.25 s of loading gives 375 % 360 = 15°.
        Assert.Equal(300 * 1.25f % 360, drawn.angle, 3);
        // The pivot is the centre of a 1920 × 1080 screen. The 150-unit square is centred on it at
        // 960 - 75 = 885 and 540 - 75 = 465.
        Assert.Equal((960f, 540f), (drawn.pivot.x, drawn.pivot.y));
        Assert.Equal((885f, 465f, 150f, 150f), (drawn.position.x, drawn.position.y, drawn.position.width, drawn.position.height));
    }

    [Fact]
    public void FpsShowsTheMovingAverageAndSurvivesALoad()
    {
        Engine.LoadScene(0);
        Run(0.25f);
        // The first reading is 1 / 0.025 = 40, ten times the true rate of 4 frames per second.
        // After 25 s the average is expected within 0.1 of 4, and the text object survives loading
        // scene 1.
        Assert.Equal("FPS:" + (1 / 0.025f), Scenes.fpsText.text);
        Run(25);
        Engine.LoadScene(1);
        Run(0.25f);
        Assert.True(Scenes.fpsText);
        Assert.Equal(4, float.Parse(Scenes.fpsText.text.Substring(4)), 1);
    }

    [Fact]
    public void BackgroundMusicStartsAgainWhenItStops()
    {
        Engine.LoadScene(0);
        Run(0.25f);
        AudioSource source = Object.FindObjectsOfType<BGMusic>()[0].GetComponent<AudioSource>();
        Assert.Equal("BG", source.clip.name);
        Assert.True(source.isPlaying);
        // After 31 more seconds the source is still, or again, playing.
        Run(31);
        Assert.True(source.isPlaying);
    }

    [Fact]
    public void ScreamsPlayBackToBack()
    {
        var o = new GameObject();
        AudioSource source = o.AddComponent<AudioSource>();
        // Each clip is 44100 samples at 44100 Hz, so it lasts 1 s. At 2.75 s one of the two is
        // still playing, which means the clips follow each other.
        AudioClip[] clips = { AudioClip.Create("a", 44100, 1, 44100, false), AudioClip.Create("b", 44100, 1, 44100, false) };
        o.AddComponent<ScremingSound>().aa = clips;
        Run(0.25f);
        Assert.True(source.isPlaying);
        Run(2.5f);
        Assert.True(source.isPlaying);
        Assert.Contains(source.clip, clips);
    }
}
