/*
 * Runs the caramel level as a singleton. Start plays the intro (a timed voice line, the torch
 * breaking at 3.5 s and the monster's 7 s walk), then starts a 60-second clock. When the clock
 * ends, clicks are blocked, items are cleared and the result panel is shown. Containers ask it for
 * random items, which slide to the next slot on their side: left for boxes and right for trash
 * boxes. Spawned items and lollipops are queued so they can be destroyed at the end. GetInstance
 * returns whatever Awake stored, so it is null until this object has awoken.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

namespace velrovik
{
    public class CaramelProcess : MonoBehaviour
    {

        private static CaramelProcess instance;

        public Torch torch;

        [SerializeField] GameObject[] containerPrefabs;

        [SerializeField] ItemContainer[] initialContainers;
        [SerializeField] GameObject[] itemPrefabs;
        List<ListItems> items;

        [SerializeField] Transform[] leftPos;
        [SerializeField] Transform[] rightPos;

        [SerializeField] GameObject smokePrefab;


        private GameObject[] itemsLeftOnGround;

        /// <summary>
        /// These are the free-slot queues for each side. When one empties it is refilled from
        /// leftPos or rightPos, so slots are handed out in round-robin order.
        /// </summary>
        private Queue<Transform> itemsPosBox;
        private Queue<Transform> itemsPosTrashBox;
        /// <summary>
        /// Holds the objects that EndLevelCoroutine destroys through ClearAllItems.
        /// </summary>
        private Queue<GameObject> spawnedItems;

        private int lollipopsCount = 0;

        public Clock clock;
        public ResultPanel panel;

        /// <summary>
        /// Length in seconds of an item's slide to its slot.
        /// </summary>
        const float ITEM_MOVE_LENGTH = 0.8f;

        public Transform lolliPopGoToPos;

        [Header("End game objects")]
        public GameObject bag;
        public ParticleSystem particles1;
        public ParticleSystem particles2;

        protected void Awake()
        {
            instance = this;
        }

        // Start is called before the first frame update
        void Start()
        {
            items = new List<ListItems>();

            itemsPosBox = new Queue<Transform>();
            itemsPosTrashBox = new Queue<Transform>();
            spawnedItems = new Queue<GameObject>();

            // Clicking is turned off as soon as time runs out, before the end coroutine starts.
            clock.OnTimeEnd += delegate
            {
                MouseClickController.SetClicking(false);
                StartCoroutine(EndLevelCoroutine());
            };

            DOVirtual.DelayedCall(3.5f, () => { AudioController.PlaySound("column"); torch.BreakUponWeight(); });
            DOVirtual.DelayedCall(1.5f, () => { MyAudioController.GetInstance().PlaySound("hp-12"); });
            
            // Once the 7 s walk finishes, the monster idles, the clock starts and the initial
            // containers scale up to full size.
            MonsterController.GetInstance().Walk(0, 7f).OnComplete(() => {
                MyAudioController.GetInstance().PlaySound("hp-13");
                MonsterController.GetInstance().Idle();
                clock.ClockStart(60);
                for (int i = 0; i < initialContainers.Length; i++)
                {
                    initialContainers[i].ScaleToNormalSize();
                }
            });
        }

        public void PickupLollipop()
        {
            lollipopsCount++;
            // Each lollipop is worth 10 points on the progress bar.
            ProgressBar.Instance.AddPoints(10);
        }

        public void AddListItems(ListItems list)
        {
            items.Add(list);
        }

        public Item SpawnRandomItem(Vector3 startPos, ListItems holder)
        {
            // Any other container type spawns nothing and returns null.
            switch (holder.GetContainerType())
            {
                case ItemContainerType.BOX:
                    return SpawnRandomContainerItem(startPos, holder, itemsPosBox, leftPos);
                case ItemContainerType.TRASH_BOX:
                    return SpawnRandomContainerItem(startPos, holder, itemsPosTrashBox, rightPos);
                default:
                    return null;
            }
        }

        private Item SpawnRandomContainerItem(Vector3 startPos, ListItems holder, Queue<Transform> itemsPosContainer, Transform[] positions)
        {
            // For example, with three leftPos entries the fourth box item goes back to leftPos[0].
            if (itemsPosContainer.Count == 0)
            {
                foreach (var trans in positions)
                {
                    itemsPosContainer.Enqueue(trans);
                }
            }
            Item item = SpawnItem(startPos);

            // The item is created at the container's position and tweened to the dequeued slot.
            item.transform.DOMove(itemsPosContainer.Dequeue().position, ITEM_MOVE_LENGTH, false);
            item.SetHolder(holder);
            spawnedItems.Enqueue(item.gameObject);
            return item;
        }

        /// <summary>
        /// Called when a container's items are all gone. It creates a new container of that type
        /// off-screen and tweens it to its stored starting position. containerPrefabs is indexed by
        /// the enum's integer value, so its order must follow ItemContainerType.
        /// </summary>
        public void SpawnContainer(Vector3 pos, ItemContainerType type)
        {
            // The box starts 4 units left of its slot and the trash box 4 to the right, so each
            // slides in from its own edge.
            ItemContainer container = SpawnContainer(containerPrefabs[(int)type], new Vector3(type == ItemContainerType.BOX ? pos.x - 4 : pos.x + 4, pos.y, pos.z));
            container.MoveToStartingPosition();
        }

        public GameObject SpawnSmoke(Vector3 pos)
        {
            return Instantiate(smokePrefab, pos, Quaternion.identity);
        }

        public void AddSpawnedItem(GameObject item)
        {
            spawnedItems.Enqueue(item);
        }

        private Item SpawnItem(Vector3 startPos)
        {
            GameObject item = Instantiate(itemPrefabs[Random.Range(0, itemPrefabs.Length)], startPos, Quaternion.identity);
            return item.GetComponent<Item>();
        }

        private ItemContainer SpawnContainer(GameObject prefab, Vector3 pos)
        {
            GameObject item = Instantiate(prefab, pos, Quaternion.identity);
            return item.GetComponent<ItemContainer>();
        }

        /// <summary>
        /// Destroyed Unity objects compare equal to null, so items that were already eaten or
        /// collected are skipped.
        /// </summary>
        private void ClearAllItems()
        {
            foreach (var item in spawnedItems)
            {
                if (item != null)
                {
                    DestroyImmediate(item.gameObject);
                }
            }
        }

        /// <summary>
        /// Steps run in this order: clear the eating sprite, hide the clock, clear items, block
        /// input and stop the help hints. It then waits for the happy jumps plus 0.5 s, shows three
        /// stars and adds the progress bar's candies.
        /// </summary>
        IEnumerator EndLevelCoroutine()//panel
        {
            MonsterController.GetInstance().SetEatingSprite(null);
            HideGameplayCanvas();
            ClearAllItems();
            MouseClickController.gameEnded = true;
            MonsterController.GetInstance().StopHelp();

            
            yield return new WaitForSeconds(MonsterController.GetInstance().HappyJumps() + 0.5f);
            
            LevelProgress.instance.SetStars(3);
            LevelProgress.instance.ShowPanel();
            CandyPanel.Instance.AddCandies(ProgressBar.Instance.GetCandies(),true,true);
            LevelProgress.instance.SetStars(3);
            yield return new WaitForSeconds(3f);

        }

        private void HideGameplayCanvas()
        {
            // Slides the clock 350 local units to the left over 1 s.
            clock.transform.DOLocalMoveX(clock.transform.localPosition.x - 350, 1);
        }

        /// <summary>
        /// Calls UnlockLevel with 2, then leaves through the SkipCutScene component on this object.
        /// </summary>
        public void SaveAndSwitchScene()
        {
            LevelController.Instance.UnlockLevel(2);
            GetComponent<SkipCutScene>().GoToScene();
        }

        public static CaramelProcess GetInstance()
        {
            return instance;
        }
    }
}
