using UnityEngine;

namespace UnityStandardAssets.SceneUtils
{
    public class PlaceTargetWithMouse : MonoBehaviour
    {
        public GameObject setTargetOn;
        /// <summary>
        /// Distance along the hit surface normal, so the object sits off walls and ceilings as well
        /// as floors.
        /// </summary>
        public float surfaceOffset = 1.5f;
        // this is a useful little utility for placing an object in the scene with the mouse
        // the object will be placed on any surface the mouse is clicked on


        private void Update()
        {
            // when the mouse is clicked, send out a raycast from the mouse position
            if (Input.GetMouseButtonDown(0))
            {
                // Relies on a camera tagged MainCamera; without one Camera.main is null.
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

                RaycastHit hit;
                if (Physics.Raycast(ray, out hit))
                {
                    // if the raycast hit something, set this gameobject to the point that was hit (plus an offset above the surface)
                    transform.position = hit.point + hit.normal*surfaceOffset;
                    // if a target object is set, tell it to go to that location
                    if (setTargetOn != null)
                    {
                        // Calls SetTarget on every component of the target with this transform; if
                        // none has it, Unity logs an error.
                        setTargetOn.SendMessage("SetTarget", transform);
                    }
                }
            }
        }
    }
}
