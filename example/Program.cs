// The start: plays the host's part. It loads the scenes, runs frames and passes the touch input, and
// prints what the scripts changed at each step.
using System;
using System.Linq;
using UnityEngine;

static class Program
{
    static void Main()
    {
        Scenes.Register();
        Engine.LoadScene(0);
        Run("Main menu", 0.5f);
        Scenes.mainMenu.Play();
        Run("Play pressed", 0.5f);
        Run("Intro car drive", 14);
        Scenes.joystick.JoystickAxis = new Vector2(0, 1);
        Run("Walk into the water", 0.6f);
        Run("Walk out of the water", 0.6f);
        Run("Pick up the slide token", 0.6f);
        Run("Walk to the gate of ride 1", 0.3f);
        Scenes.joystick.JoystickAxis = new Vector2(0, 0);
        Run("Stand at the gate", 0.2f);
        Scenes.player.SlidePress();
        Run("Slide pressed", 1);
        Scenes.ui.Pause();
        Run("Paused", 1);
        Scenes.ui.Resume();
        Run("Resumed", 1);
        Scenes.ui.Home();
        Run("Home", 0.5f);
    }

    // Runs frames of 0.1 s for the given time, then prints what the scripts changed.
    static void Run(string step, float seconds)
    {
        for (int i = 0; i < Math.Round(seconds / 0.1f); i++) Engine.Frame(0.1f);
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        string ui = string.Join(", ", Scenes.shown.Where(o => o.activeInHierarchy && (o.GetComponent<Behaviour>()?.enabled ?? true)).Select(o => o.name));
        Console.WriteLine($"{step}: scene {Application.loadedLevel}, player {(player ? player.transform.position.ToString() : "hidden")}, " +
            $"UI shows [{ui}], slideCount {ThirdPerson.slideCount}, {Scenes.fpsText.text}");
    }
}
