/*
 * Runs a side-scrolling candy level. PumpkinController wakes a random sleeping pumpkin every three
 * or four seconds, choosing only pumpkins 2 to 10 units ahead of the character that DgiController
 * registers in Awake. DgiController starts a 40-second clock, counts candies into the ProgressBar,
 * switches walk and idle with the parallax speed, and when the clock ends shows a three-star
 * result panel and passes the bar's candies to CandyPanel.
 */
using System;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace velrovik
{
    public class PumpkinController : MonoBehaviour
    {
        public Transform pumpkinsHolder;
        private Pumpkin[] pumpkins;

        private void Start()
        {
            pumpkins = new Pumpkin[pumpkinsHolder.childCount];
            for (var i = 0; i < pumpkinsHolder.childCount; i++)
            {
                pumpkins[i] = pumpkinsHolder.GetChild(i).GetComponent<Pumpkin>();
            }

            StartCoroutine(_AwakePumpkin());
        }

        private System.Collections.IEnumerator _AwakePumpkin()
        {
            while (true)
            {
                // Random.Range(0, 2) with integers gives 0 or 1, so the wait is 3 or 4 seconds.
                yield return new WaitForSeconds(3 + UnityEngine.Random.Range(0, 2));
                ActivateRandomPumpkin();
            }
        }

        private void ActivateRandomPumpkin()
        {
            var pumpkin = GetRandomSleepPumpkin();
            if (pumpkin != null)
                pumpkin.AwakePumpkin();
        }

        private Pumpkin GetRandomSleepPumpkin()
        {
            // Bounds are strict: a sleeping pumpkin whose x exceeds the character's by 2 or less,
            // or by 10 or more, is skipped; with none in range this round wakes nothing.
            var sleepPumpkins = pumpkins
                .Where(pumpkin =>
                    pumpkin.GetCurrentState() == Pumpkin.State.SLEEP
                    && pumpkin.transform.position.x - DgiController.GetInstance().GetPosition().x < 10
                    && pumpkin.transform.position.x - DgiController.GetInstance().GetPosition().x > 2
                ).ToArray();
            if (sleepPumpkins.Length == 0) return null;
            return sleepPumpkins[UnityEngine.Random.Range(0, sleepPumpkins.Length)];
        }
    }

    public class DgiController : MonoBehaviour
    {
        private static DgiController instance;
        private Transform bagHolder;
        private int candiesCollected;
        private Animator animator;
        
        public Clock clock;
        public ResultPanel panel;
        public MyNormalParallax paralax;

        [Header("End game objects")]
        public GameObject bag;
        public ParticleSystem particles1, particles2, particles3;
        
        private bool isAffright;
        private bool isEndLevel;
        public bool IsEndLevel => isEndLevel;

        private void Awake()
        {
            instance = this;
        }

        private void Start()
        {
            
            Vector3 position = transform.position;
            position.x = position.x + 3;

            // Narrower screens, such as 4:3 at about 1.33, move the character 3 units right; 16:9
            // at about 1.78 keeps its place.
            if (Camera.main.aspect < 1.5f)
            {
                transform.position = position;
            }

            bagHolder = transform.GetChild(0);
            animator = GetComponent<Animator>();
            animator.SetTrigger("walk");

            clock.ClockStart(40);
            clock.OnTimeEnd += delegate
            {
                MouseClickController.gameEnded = true;
                StartCoroutine(EndLevelCoroutine());
            };
            
            // The return value of playing hp-31 is used as the delay in seconds, so hp-32 starts
            // 1.5 s after that figure.
            DOVirtual.DelayedCall(MyAudioController.GetInstance().PlaySound("hp-31") + 1.5f, delegate
            {  MyAudioController.GetInstance().PlaySound("hp-32"); });
        }

        public void TakeCandy()
        {
            candiesCollected++;
            ProgressBar.Instance.AddPoints(3); 
        }

        public void LooseCandy()
        {
            // Losing at zero does nothing, so removed points never exceed added ones: take 2 (+6),
            // lose 3, and only two losses apply (-6).
            if (candiesCollected <= 0) return;
            candiesCollected--;
            ProgressBar.Instance.AddPoints(-3); 
        }

        public Vector3 GetPosition()
        {
            return transform.position;
        }
        
        public Vector3 GetBagPosition()
        {
            return bagHolder.transform.position;
        }

        public void SetParalaxSpeed(float speed)
        {
            if (speed == 0f)
            {
                animator.SetTrigger("idle");
            }
            else
            {
                animator.SetTrigger("walk");
            }

            paralax.scrollSpeed = speed;
        }

        private System.Collections.IEnumerator EndLevelCoroutine()
        {
            // Kills every running tween, including the pending hp-32 call, before
            // HideGameplayCanvas starts its own, so the clock slide is created after the kill and
            // survives it.
            DOTween.KillAll();
            isEndLevel = true;
            HideGameplayCanvas();
            SetParalaxSpeed(0);

            // Two one-second waits give two seconds before the stars and panel appear.
            yield return new WaitForSeconds(1);

            yield return new WaitForSeconds(1);
            LevelProgress.instance.SetStars(3);
            LevelProgress.instance.ShowPanel();
            CandyPanel.Instance.AddCandies(ProgressBar.Instance.GetCandies(), true, true);
            yield return new WaitForSeconds(MyAudioController.GetInstance().PlaySound("hp-33") + 0.5f);
        }

        private void HideGameplayCanvas()
        {
            clock.transform.DOLocalMoveX(clock.transform.localPosition.x - 350, 1f);
        }

        public void SaveAndSwitchScene()
        {
            GetComponent<SkipCutScene>().GoToScene();
        }

        public static DgiController GetInstance()
        {
            return instance;
        }

        public void PlayFallEmotionSound()
        {
            // Integer Range excludes 19, so the key ends in 16, 17 or 18.
            AudioController.PlaySound("ep-hp-" + UnityEngine.Random.Range(16, 19));
        }

        public void PlayFallingSound()
        {
            particles3.Play();
            AudioController.PlaySound("flyDeath");
        }

        public void HippoАffright()
        {
            // Guards against repeated calls until HippoStopАffright clears the flag; resuming sets
            // scroll speed -1 without setting an animator trigger.
            if (!isAffright)
            {
                isAffright = true;
                paralax.scrollSpeed = 0;
                animator.SetTrigger("fall");
            }
        }

        public void HippoStopАffright()
        {
            isAffright = false;
            paralax.scrollSpeed = -1;
        }
    }
}
