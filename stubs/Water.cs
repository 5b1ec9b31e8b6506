// Stand-ins for the Standard Assets water renderers, which can't be had here and are not rebuilt: they
// render nothing and note the tile and the camera that they were told of.
using UnityEngine;

namespace UnityStandardAssets.Water
{
    public class WaterRenderer : MonoBehaviour
    {
        public Transform renderedTile;
        public Camera renderedBy;

        public void WaterTileBeingRendered(Transform tr, Camera currentCam)
        {
            renderedTile = tr;
            renderedBy = currentCam;
        }
    }

    public class PlanarReflection : WaterRenderer { }

    public class WaterBase : WaterRenderer { }
}
