using UnityEngine;
using Xunit;

// The engine's state is global.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty engine, with the example's scenes listed as the host lists them.
public abstract class Frames
{
    protected Frames()
    {
        Engine.Clear();
        PlayerPrefs.DeleteAll();
        Input.SetAxis("Horizontal", 0);
        Loading.Loading1 = false;
        ThirdPerson.money = 0;
        Scenes.Register();
    }

    // Runs frames of 0.25 s for the given time.
    protected static void Run(float seconds)
    {
        for (int i = 0; i < seconds * 4; i++) Engine.Frame(0.25f);
    }

    // Loads the level and lets the intro car drive; the player then stands at the origin.
    protected static ThirdPerson Level()
    {
        Engine.LoadScene(1);
        Run(14.75f);
        return Scenes.player;
    }

    protected static GameObject Box(string tag, float x, float y, float z, bool trigger = true)
    {
        var o = new GameObject(tag) { tag = tag };
        o.transform.position = new Vector3(x, y, z);
        o.AddComponent<BoxCollider>().isTrigger = trigger;
        return o;
    }

    protected static void MoveTo(Component c, float x, float y, float z) => c.transform.position = new Vector3(x, y, z);
}
