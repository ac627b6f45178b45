/*
 * A draggable food item. MouseClickController drags it and uses HitLayerMask and IsValidHit to
 * check whether the drop landed on the monster. It then calls OnItemDrop to feed the item, or
 * OnItemReturn to snap it back. Feeding removes the item from its ListItems, which can respawn a
 * container.
 */
using UnityEngine;
using DG.Tweening;

namespace velrovik
{
    public class Item : MonoBehaviour, IDragable
    {
        private static int MONSTR_LAYER;

        private ListItems holder;

        void Awake()
        {
            // The first punch comes after 5 to 12 s and then repeats every 5 to 12 s, with both
            // values picked once per item.
            InvokeRepeating("PuchIten", Random.Range(5.0f,12.0f), Random.Range(5.0f, 12.0f));
            MONSTR_LAYER = LayerMask.GetMask("Monster");
        }

        private void PuchIten()
        {
            transform.DOPunchScale(new Vector3(0.1f, 0.1f, 0.1f), 1.5f);
        }

        public void SetHolder(ListItems items)
        {
            holder = items;
        }

        public void RemoveItem()
        {
            holder.RemoveItem(this);

            Destroy(gameObject);
        }

        public void OnItemDrop()
        {
            // Feeding restarts the 10 s countdown for the hint hand.
            MonsterController.GetInstance().ResetHelp();
            MonsterController.GetInstance().SetEatingSprite(GetComponent<SpriteRenderer>().sprite);
            MonsterController.GetInstance().EatItem();
            
            RemoveItem();
        }

        public int HitLayerMask()
        {
            return MONSTR_LAYER;
        }

        public bool IsValidHit(Transform transform)
        {
            if(transform.GetComponent<MonsterController>()!=null)
                return true;

            return false;
        }

        public void OnItemReturn(Vector3 startingPos)
        {
            transform.position = startingPos;
        }
    }
}
