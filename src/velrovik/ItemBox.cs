/*
 * Left-side BOX container; a click plays a sound, spills items and destroys it after its burst
 * animation.
 */
using UnityEngine;

namespace velrovik
{
    public class ItemBox : ItemContainer
    {

        protected override void Awake()
        {
            base.Awake();
            type = ItemContainerType.BOX;
        }

        public override void OnClick()
        {
            AudioController.PlaySound("trash_can");
            SpawnItems();
            DestroyContainer();
        }
    }
}
