/*
 * Ride and crowd components are tested on their own, without a scene. The tests build hand-made
 * objects: walkers with a capsule and a NavMeshAgent, path points, trigger boxes and hook-and-tube
 * chains. Each test then runs 0.25 s frames and checks where things move, what is destroyed and
 * which flags change.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class PartsTests : Frames
{
    static T Walker<T>(float x, float z) where T : MonoBehaviour, new()
    {
        var o = new GameObject("Visitor");
        o.transform.position = new Vector3(x, 0, z);
        o.AddComponent<CapsuleCollider>();
        o.AddComponent<NavMeshAgent>();
        return o.AddComponent<T>();
    }

    /// <summary>
    /// A null parent leaves the point at the top level. Its position is set after parenting, so x
    /// and z are world coordinates.
    /// </summary>
    static Transform Point(Transform parent, float x, float z)
    {
        var o = new GameObject("Point");
        o.transform.parent = parent;
        o.transform.position = new Vector3(x, 0, z);
        return o.transform;
    }

    [Fact]
    public void AnEnemyWalksThePathAndGoesFarFromThePlayerOrInWater()
    {
        var player = new GameObject("Player") { tag = "Player" };
        // The only point on the shared AIPath-tagged path is at z = 30. The walker covers 3 units
        // toward it in 1 s.
        Point(new GameObject("AIPath") { tag = "AIPath" }.transform, 0, 30);
        AIMove walker = Walker<AIMove>(0, 0);
        AIMove swimmer = Walker<AIMove>(-20, 0);
        Run(1);
        Assert.Equal(new Vector3(0, 0, 3), walker.transform.position);
        Vector3 at = swimmer.transform.position;
        // A Water trigger dropped on the swimmer destroys it within one frame.
        Box("Water", at.x, at.y, at.z);
        Run(0.25f);
        Assert.False(swimmer);
        Assert.True(walker);
        // Moving the player to z = -70, about 73 units away, destroys the walker as well.
        player.transform.position = new Vector3(0, 0, -70);
        Run(0.25f);
        Assert.False(walker);
    }

    [Fact]
    public void AVisitorWalksItsOwnPath()
    {
        AIScript visitor = Walker<AIScript>(0, 0);
        // A visitor follows its own list instead of the tagged path, covering 5 of the 10 units in
        // 1 s.
        visitor.path = new List<Transform> { Point(null, 10, 0) };
        Run(1);
        Assert.Equal(new Vector3(5, 0, 0), visitor.transform.position);
    }

    [Fact]
    public void ASlideRideLoopsSteersAndTakesItsSpeedZones()
    {
        var drops = new GameObject("Drops") { tag = "Finish" };
        var path = new GameObject("Path");
        // The four points form a 20 × 20 square loop. Over 20 s the ride must stay within 10 units
        // of that square.
        foreach ((float x, float z) in new[] { (0f, 20f), (20f, 20f), (20f, 0f), (0f, 0f) }) Point(path.transform, x, z);
        var ride = new GameObject("Ride");
        ride.AddComponent<BoxCollider>();
        Slide slide = ride.AddComponent<Slide>();
        slide.pathGroup = path.transform;
        Run(0.25f);
        Assert.False(drops.activeSelf);
        for (int i = 0; i < 80; i++)
        {
            Run(0.25f);
            Vector3 p = ride.transform.position;
            Assert.True(p.x > -10 && p.x < 30 && p.z > -10 && p.z < 30, "left the loop at " + p);
        }
        // Each zone box, placed where the ride stands, sets forwardSpeed to 10, 7 or 4 and shows
        // the Finish-tagged drops. The drops are hidden again by 2 s after the last zone.
        foreach ((string zone, float speed) in new[] { ("SpeedFast", 10f), ("SpeedMedium", 7f), ("SpeedLow", 4f) })
        {
            Vector3 p = ride.transform.position;
            Box(zone, p.x, p.y, p.z);
            Run(0.25f);
            Assert.Equal(speed, slide.forwardSpeed);
            Assert.True(drops.activeSelf);
        }
        Run(2);
        Assert.False(drops.activeSelf);
        Input.SetAxis("Horizontal", -0.5f);
        Run(0.25f);
        // Half left input gives a roll of 360 - 30 = 330° on z.
        Assert.Equal(360 - 0.5f * 20 * 3, ride.transform.eulerAngles.z, 3);
    }

    /// <summary>
    /// A Hook with a Tube child holding a rigidbody, a collider and a TubeScript whose Hook field
    /// is the given prefab.
    /// </summary>
    static GameObject Hooked(Transform holder, GameObject prefab)
    {
        var hook = new GameObject("Hook");
        hook.transform.parent = holder;
        hook.AddComponent<Hook>();
        var tube = new GameObject("Tube");
        tube.transform.parent = hook.transform;
        tube.AddComponent<Rigidbody>();
        tube.AddComponent<BoxCollider>();
        tube.AddComponent<TubeScript>().Hook = prefab;
        return hook;
    }

    [Fact]
    public void ATriggeredTubeFallsLeavesAHookAndTheChainKeepsEight()
    {
        var parent = new GameObject("Parent") { tag = "Parent" };
        for (int i = 0; i < 10; i++) new GameObject("Old").transform.parent = parent.transform;
        var prefabs = new GameObject("Prefabs");
        prefabs.SetActive(false);
        // The inner call builds the template under the inactive holder, with no prefab of its own.
        // The live hook copies that template.
        GameObject hook = Hooked(null, Hooked(prefabs.transform, null));
        Transform tube = hook.transform.GetChild(0);
        tube.position = new Vector3(5, 0, 0);
        Run(0.25f);
        // An untagged trigger box at the tube's spot sets off the fall. It is then moved away, 45
        // units off.
        GameObject trigger = Box("Untagged", 5, 0, 0);
        Run(0.25f);
        trigger.transform.position = new Vector3(50, 0, 0);
        Assert.True(tube.GetComponent<Rigidbody>().useGravity);
        // The falling tube gets gravity and moves under the Parent-tagged object. A new active
        // Hook without gravity takes its place at (5, 0, 0).
        Assert.Equal(parent.transform, tube.parent);
        Hook copy = Object.FindObjectsOfType<Hook>().Single(h => h.gameObject != hook);
        Assert.Equal(new Vector3(5, 0, 0), copy.transform.position);
        Assert.False(copy.GetComponentInChildren<Rigidbody>().useGravity);
        // The Parent had 10 old children and then gained the tube, but is trimmed to 8, with the
        // tube last.
        Assert.Equal(8, parent.transform.childCount);
        Assert.Equal(tube, parent.transform.GetChild(7));
        // The emptied hook survives 0.75 s and is destroyed by 1 s, while the copy remains.
        Run(0.75f);
        Assert.True(hook);
        Run(0.25f);
        Assert.False(hook);
        Assert.True(copy);
    }
}
