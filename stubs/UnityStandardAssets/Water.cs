// Stands in for the standard water renderers: each keeps the tile and camera it was last told of.
using UnityEngine;

namespace UnityStandardAssets.Water
{
    public class PlanarReflection : MonoBehaviour
    {
        public Transform tile;
        public Camera tileCamera;
        public void WaterTileBeingRendered(Transform tr, Camera currentCam) { tile = tr; tileCamera = currentCam; }
    }

    public class WaterBase : MonoBehaviour
    {
        public Transform tile;
        public Camera tileCamera;
        public void WaterTileBeingRendered(Transform tr, Camera currentCam) { tile = tr; tileCamera = currentCam; }
    }
}
