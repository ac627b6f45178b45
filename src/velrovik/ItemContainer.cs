/*
 * Base class for clickable containers that burst into five items. The first container of each type
 * measures its screen-edge position once and stores it in static arrays indexed by type. Later
 * replacements, spawned through CaramelProcess when a ListItems empties, can then tween back to
 * that spot. Clicking is blocked for the length of the burst animation.
 */
using UnityEngine;
using DG.Tweening;

namespace velrovik
{
    [RequireComponent(typeof(Spine.Unity.SkeletonAnimation))]
    public abstract class ItemContainer : SpineItem, IClickable
    {
        protected ItemContainerType type;
        /// <summary>
        /// Shared by every container and indexed by (int)type, with one entry each for BOX and
        /// TRASH_BOX.
        /// </summary>
        private static Vector3[] startingPos = new Vector3[2];
        private static bool[] initialized = new bool[2];
        private static bool soundPlayed;
        
        public abstract void OnClick();

        void Start()
        {
            // Reset whenever any container starts, so the next spill after a new container appears
            // can play the voice line again.
            soundPlayed = false;
            if (!initialized[(int)type])
            {
                // Only the first container of a type runs this. Replacements keep the off-screen
                // position SpawnContainer gave them and move from there.
                SetProperPosition();
                startingPos[(int)type] = transform.position;
                initialized[(int)type] = true;
            }
        }

        public ItemContainerType GetContainerType()
        {
            return type;
        }

        public static Vector3 GetStartingPosition(ItemContainerType type)
        {
            return startingPos[(int)type];
        }

        public void MoveToStartingPosition()
        {
            transform.DOMove(startingPos[(int)type], 1.5f);
            GameObject smoke = null;

            // Smoke appears 1 s into the 1.5 s move and is destroyed at 2 s.
            DOVirtual.DelayedCall(1.0f, () => { smoke = CaramelProcess.GetInstance().SpawnSmoke(transform.position); });
            DOVirtual.DelayedCall(2.0f, () => { Destroy(smoke.gameObject); });
        }

        /// <summary>
        /// Called on the initial containers after the monster's walk, and tweens them to full size
        /// over 0.7 s.
        /// </summary>
        public void ScaleToNormalSize()
        {
           Vector3 localScale = new Vector3();
           // The box is mirrored so it faces inward from the left edge.
           localScale.x = type == ItemContainerType.BOX ? -1 : 1;
           localScale.y = 1;
           localScale.z = 1;
            transform.DOScale(localScale, 0.7f);
 
        }

        protected void SpawnItems()
        {
            if (!soundPlayed)
            {
                MyAudioController.GetInstance().PlaySound("hp-14");
                soundPlayed = true;
            }
            // All five items share one ListItems, so a new container appears only after all five
            // are removed.
            ListItems items = new ListItems(type);
            items.AddItem(CaramelProcess.GetInstance().SpawnRandomItem(transform.position, items));
            items.AddItem(CaramelProcess.GetInstance().SpawnRandomItem(transform.position, items));
            items.AddItem(CaramelProcess.GetInstance().SpawnRandomItem(transform.position, items));
            items.AddItem(CaramelProcess.GetInstance().SpawnRandomItem(transform.position, items));
            items.AddItem(CaramelProcess.GetInstance().SpawnRandomItem(transform.position, items));

            MouseClickController.SetClicking(false);
            // Clicks resume once the Boom_Box clip's duration has passed.
            DOVirtual.DelayedCall(GetClipDur("Boom_Box"), delegate { MouseClickController.SetClicking(true); });
        }

        protected void DestroyContainer()
        {
            // ChangeAnim returns the clip length, and the object is destroyed 0.01 s before it.
            DOVirtual.DelayedCall(ChangeAnim("Boom_Box", false) - 0.01f, delegate { Destroy(gameObject); });
        }

        private void SetProperPosition()
        {
            Vector3 pos = transform.position;
            // Gives the world x of the screen's right edge. The left position mirrors it, which
            // puts both containers 2.5 units inside the edges only when the camera is centred at x
            // = 0. For example, an edge at 8 gives -5.5 and 5.5.
            float screenWidth = Camera.main.ScreenToWorldPoint(Vector3.right * Screen.width).x;
            if (type == ItemContainerType.BOX)
            {
                pos.x = -screenWidth+2.5f;
            } else if(type == ItemContainerType.TRASH_BOX)
            {
                pos.x = screenWidth-2.5f;
            }

            transform.position = pos;
        }
    }
}
