/*
 * Controls the caramel monster as a singleton. Each eaten item counts toward a five-item
 * threshold. Reaching it plays a spit animation and shows a random candy sprite, and when that
 * animation ends a clickable lollipop is spawned, unless the game has ended. An eating animation
 * starts only when the previous one has finished and no spit is running, and Invoke returns the
 * monster to Idle afterwards. A hint hand appears every 10 s; ResetHelp restarts that countdown
 * and StopHelp ends it.
 */
using UnityEngine;
using DG.Tweening;

namespace velrovik
{
    public class MonsterController : SpineHero
    {
        private const int ITEMS_TO_FULL_LEVEL = 5;

        private static MonsterController instance;

        public GameObject hand;

        private int itemsEatenCount = 0;

        [SerializeField] GameObject lollipopPrefab;

        [SerializeField] SpriteRenderer lolipopSpriteRenderer;
        [SerializeField] SpriteRenderer eatingItem;

        [SerializeField] Sprite emptySprite;

        bool soundPlayed;
        float lastEatTime;
        float eatAnimLength;

        /// <summary>
        /// False while the spit animation runs, so EatItem does not replace it with the eating
        /// animation.
        /// </summary>
        bool isPossibleEatingAnim = true;

        protected override void Awake()
        {
            InvokeRepeating("StartHelp", 10, 10);
            instance = this;
            base.Awake();
            commandHappy = new CommandHappy(this, "vau");
            
            skinNames = new string[] { "b", "a", "c" };
        }

        public override void Idle()
        {
            // Range(1, 4) returns 1, 2 or 3.
            ChangeAnim("idel" + Random.Range(1, 4).ToString(), true);
            SetEatingSprite(emptySprite);
        }

        void Start()
        {
            InvokeRepeating("StartHelp", 10, 10);
            SetSkin(SkinChanger.GetSkinType(Enums.MonsterType.caramel));
            InvokeRepeating("RandomEmotionSound", 2, 4);
        }

        public void SetEatingSprite(Sprite sprite)
        {
            eatingItem.sprite = sprite;
        }

        public void EatItem()
        {
            itemsEatenCount++;

            // For example, the fifth item triggers a lollipop and the count restarts at zero.
            if (itemsEatenCount >= ITEMS_TO_FULL_LEVEL)
            {
                SetEatingSprite(emptySprite);
                SpawnLolipop();
                itemsEatenCount = 0; 
            }

            // For example, if eating lasts 1 s and items arrive at 0 s and 0.5 s, only the first
            // starts the animation; the second is just counted.
            if(Time.time - lastEatTime > eatAnimLength && isPossibleEatingAnim)
            {
                AudioController.PlaySound("monsterEat");
                eatAnimLength = ChangeAnim("eating", false);
                lastEatTime = Time.time;
                Invoke("Idle", eatAnimLength);
            }
        }

        private void SpawnLolipop()
        {
            // Cancels the Idle that EatItem scheduled, so it cannot cut the spit animation short.
            CancelInvoke("Idle");
            if (!soundPlayed)
            {
                MyAudioController.GetInstance().PlaySound("hp-16");
                soundPlayed = true;
            }
            // The returned length times both events: the spit sound plays at half of it and the
            // lollipop appears 0.1 s before the end.
            float animLength = SetAnimFollowedByIdle("ledenec" + Random.Range(1, 3));
            isPossibleEatingAnim = false;
            DOVirtual.DelayedCall(animLength / 2, () => {
                AudioController.PlaySound("caramelSpit" + Random.Range(1, 3)); 
            });

            lolipopSpriteRenderer.GetComponent<CandyMonster>().SetRandomSprite();
            lolipopSpriteRenderer.enabled = true;

            DOVirtual.DelayedCall(animLength - 0.1f, () => {

                if (!IsTheSameScene())
                {
                    return;
                }

                lolipopSpriteRenderer.enabled = false;
                isPossibleEatingAnim = true;

                // The sprite is hidden even after the game ends; only the lollipop spawn is
                // skipped.
                if (MouseClickController.gameEnded)
                    return;

                GameObject lolli = CreateLollipop();

                // Queued so that the end-of-level cleanup destroys it if it has not been
                // collected.
                CaramelProcess.GetInstance().AddSpawnedItem(lolli);
                lolli.GetComponent<SpriteRenderer>().sprite = lolipopSpriteRenderer.sprite;
            });
        }

        private GameObject CreateLollipop()
        {
            return Instantiate(lollipopPrefab, lolipopSpriteRenderer.transform.position, Quaternion.identity);
        }

        public static MonsterController GetInstance()
        {
            return instance;
        }

        void RandomEmotionSound()
        {
            // After a 2 s delay this is checked every 4 s, with an 80 percent chance of a sound
            // each time.
            if (Random.value > 0.2f)
                AudioController.PlaySound("caramelEmotion" + Random.Range(1, 7), 0.5f);
        }

        public void StartHelp()
        {
            hand.SetActive(true);
        }

        /// <summary>
        /// Restarts the full 10 s wait before the hand next appears.
        /// </summary>
        public void ResetHelp()
        {
            CancelInvoke("StartHelp");
            InvokeRepeating("StartHelp", 10, 10);
        }

        public void StopHelp()
        {
            CancelInvoke("StartHelp");
        }
    }
}
