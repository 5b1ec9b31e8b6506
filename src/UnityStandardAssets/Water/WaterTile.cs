using UnityEngine;


namespace UnityStandardAssets.Water
{
    [ExecuteInEditMode] // Make mirror live-update even when not in play mode
    public class WaterTile : MonoBehaviour
    {
        public PlanarReflection reflection;
        public WaterBase waterBase;

        public void Start()
        {
            AcquireComponents();
        }


        /// <summary>
        /// Components are looked up on the parent when there is one, otherwise on this object, and
        /// only if not already assigned in the inspector.
        /// </summary>
        void AcquireComponents()
        {
            if (!reflection)
            {
                if (transform.parent)
                {
                    reflection = transform.parent.GetComponent<PlanarReflection>();
                }
                else
                {
                    reflection = transform.GetComponent<PlanarReflection>();
                }
            }

            if (!waterBase)
            {
                if (transform.parent)
                {
                    waterBase = transform.parent.GetComponent<WaterBase>();
                }
                else
                {
                    waterBase = transform.GetComponent<WaterBase>();
                }
            }
        }


// This is called when it's known that the object will be rendered by some
// camera. We render reflections and do renderings, so we can be sure that
// the object will be drawn.
        public void OnWillRenderObject()
        {
            // Each component is told which camera is drawing this tile, so reflections are
            // produced per camera and only for tiles that are actually rendered.
            if (reflection)
                reflection.WaterTileBeingRendered(transform, Camera.current);

            if (waterBase)
                waterBase.WaterTileBeingRendered(transform, Camera.current);
        }
    }
}
