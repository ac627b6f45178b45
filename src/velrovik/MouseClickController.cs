/*
 * Handles mouse input for the level with 3D physics raycasts of up to 500 units. A press on an
 * IClickable calls OnClick. Otherwise, a press on an IDragable starts a drag, and the object
 * follows the cursor every frame. On release, a second cast against the item's layer mask chooses
 * between OnItemDrop and OnItemReturn. Input is ignored while isPossibleClicking is false or
 * gameEnded is set, and Start resets both.
 */
using UnityEngine;

namespace velrovik
{
    public class MouseClickController : MonoBehaviour
    {
        Ray ray;
        RaycastHit hit;
        RaycastHit secondHit;

        private Vector3 startingPos;

        private IDragable drag;
        private bool dragingItem;

        public static bool gameEnded;
        /// <summary>
        /// Static so that containers and CaramelProcess can pause input without holding a
        /// reference.
        /// </summary>
        static bool isPossibleClicking = true;
        // Start is called before the first frame update
        void Start()
        {
            isPossibleClicking = true;
            gameEnded = false;
        }

        // Update is called once per frame
        void Update()
        {
            if (!isPossibleClicking || gameEnded)
                return;

            if (Input.GetMouseButtonDown(0))
            {

            ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out hit, 500))
            {
                    if (hit.transform != null)
                    {
                        IClickable clickable = hit.transform.GetComponent<IClickable>();
                        drag = hit.transform.GetComponent<IDragable>();
                        // If an object is both clickable and draggable, the click takes precedence
                        // and no drag starts.
                        if (clickable != null)
                        {
                            clickable.OnClick();
                        }
                        else 
                        if(drag!=null)
                        {
                            dragingItem = true;
                            startingPos = hit.transform.position;
                        }
                    }
                }

            }
            else 
            if (Input.GetMouseButtonUp(0) && dragingItem)
            {
                    dragingItem = false;
                    ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                    // The second ray uses the release position and only the item's layer mask. The
                    // drop counts only if the hit also passes the item's own IsValidHit check.
                    if (HitNeededItem() && drag.IsValidHit(secondHit.transform))
                    {
                        drag.OnItemDrop();
                    } else
                    {
                        drag.OnItemReturn(startingPos);
                }
            }

            // hit still holds the pressed object, and MouseToWorldPos sets z to 0 so the object
            // stays on the play plane.
            if(dragingItem && hit.transform !=null)
            {
                hit.transform.position = MouseToWorldPos();
            }
        }

        private bool HitNeededItem()
        {
            return Physics.Raycast(ray, out secondHit, 500, drag.HitLayerMask());
        }

        private Vector3 MouseToWorldPos()
        {
            Vector3 position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            position.z = 0;
            return position;
        }

        public static void SetClicking(bool possible)
        {
            isPossibleClicking = possible;
        }
    }
}
