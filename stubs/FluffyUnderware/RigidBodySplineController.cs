// Stands in for the Curvy spline ride controller: only its static GameOver flag, which the ride raises.
using UnityEngine;

namespace FluffyUnderware.Curvy.Examples
{
    public class RigidBodySplineController : MonoBehaviour
    {
        public static bool GameOver;
    }
}
