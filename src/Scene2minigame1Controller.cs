/*
 * Runs the snail-cleaning minigame. Start schedules voice hints and a pulsing buy button, starts
 * the SimpleTimer and the paint pool, and spawns the snails into the snails list. Touch events
 * drive a cleaner object that carries a SplashMagnet: a touch on empty space moves it to the touch
 * point, releasing the touch resets it, and tapping a painting snail calls that snail's TapAction.
 * Update polls the snails list and the pool's BadList every frame, and the level ends once both
 * are empty. SnailDestroyer removes each snail it eats from this list through the static instance,
 * so the list must stay in step with the live snails.
 */
using System.Collections.Generic;
using DG.Tweening;
using PSV_Prototype;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Scene2minigame1Controller : MonoBehaviour
{
    /// <summary>
    /// Set in Awake so SnailDestroyer can remove eaten snails from the snails list without holding
    /// a reference.
    /// </summary>
    public static Scene2minigame1Controller instance;

    public GameObject snailHelp;

    /// <summary>
    /// Also sets each snail's speed to snailsToSpawn × 0.25, so the range 2 to 10 gives speeds from
    /// 0.5 to 2.5.
    /// </summary>
    [Range(2, 10)]
    public int snailsToSpawn;

    /// <summary>
    /// Filled by SpawnSnail; the level can only end once this list is empty.
    /// </summary>
    public List<GameObject> snails = new List<GameObject>();
    public PoolManagerController pmc;

    public Transform snailsContainer;
    public GameObject[] snailPrefabs;
    public GameObject cleaner;
    public ParticleSystem cleanParticle;
    public float timer = 20f;
    public Button buyButton;

    /// <summary>
    /// Latched once, so EndLevelAction runs a single time and SwitchToMap works only after the
    /// level is won.
    /// </summary>
    private bool endGame;
    private SimpleTimer simpleTimer;

    void Awake()
    {
        instance = this;
    }

    void OnEnable()
    {
        EasyTouch.On_TouchDown += TouchDown;
        EasyTouch.On_TouchUp += TouchUp;
        EasyTouch.On_TouchStart += OneTap;
    }

    void OnDisable()
    {
        EasyTouch.On_TouchDown -= TouchDown;
        EasyTouch.On_TouchUp -= TouchUp;
        EasyTouch.On_TouchStart -= OneTap;
    }

    void Start()
    {
        // The first hint comes 15 s in and repeats every 10 s; RestartHelp shortens the next wait
        // to 5 s after a successful tap.
        InvokeRepeating("ShowHelp", 15f, 10f);
        InvokeRepeating("ScaleBuyButton", 5f, 10f);

        simpleTimer = GetComponent<SimpleTimer>();
        simpleTimer.SetTimerInterval(timer);
        simpleTimer.StartTimer();

        pmc.StartPaint();

        AudioController.PlaySound(new string[] { "hp-6", "||1.0", "hp-7", "||1.0", "hp-8" }, 0);
        SpawnSnail();
    }
    void Update()
    {

        if (snails.Count == 0 && pmc.BadList.Count == 0 && !endGame)
        {
            // endGame is set before EndLevelAction runs, so later frames that still see both lists
            // empty do nothing.
            endGame = true;
            EndLevelAction();
        }
    }

    private void EndLevelAction()
    {
        StopHelp();
        LevelProgress.instance.SetStars(3);
        LevelProgress.instance.ShowPanel();

        CandyPanel.Instance.UpdateCandies();
        CandyPanel.Instance.AddCandies(20, true, true);

        CancelInvoke("ScaleBuyButton");
        buyButton.interactable = false;
        cleanParticle.Play();

        for (int i = 0; i < snails.Count; i++)
        {
            DestroyImmediate(snails[i]);
        }

        for (int i = 0; i < pmc.BadList.Count; i++)
        {
            pmc.BadList[i].transform.DOScale(Vector2.zero, 0.5f);
        }

        // The pool object is destroyed after 0.5 s, the same length as the shrink tweens started
        // just above.
        DOVirtual.DelayedCall(0.5f, () =>
        {
            Destroy(pmc.gameObject);
        });

        // The int overload excludes the upper bound, so this picks 9, 10 or 11 and plays "hp-9",
        // "hp-10" or "hp-11".
        int randomWinSound = Random.Range(9, 12);
        LevelController.Instance.UnlockLevel(1);
        AudioController.PlaySound("hp-" + randomWinSound);
    }

    void TouchDown(Gesture gesture)
    {
        // Only touches that pick no object move the cleaner, so tapping a snail does not drag the
        // magnet; 10 is the depth passed to the screen-to-world conversion.
        if (gesture.pickedObject == null)
        {
            cleaner.transform.position = gesture.GetTouchToWorldPoint(10f);
        }
    }
    void TouchUp(Gesture gesture)
    {
        // Releasing the touch drops every splash the magnet holds and parks the cleaner.
        cleaner.GetComponent<SplashMagnet>().ResetMagnet();
    }
    void OneTap(Gesture gesture)
    {
        // Taps only count on snails that are still painting; each counted tap also pushes the next
        // hint back.
        if (gesture.pickedObject != null && gesture.pickedObject.CompareTag("snail") && gesture.pickedObject.GetComponent<Snail>().IsPainting)
        {
            RestartHelp();
            gesture.pickedObject.GetComponent<Snail>().TapAction();
        }
    }

    void SpawnSnail()
    {
        for (int i = 0; i < snailsToSpawn; i++)
        {
            GameObject snail = Instantiate(SkinChanger.GetSkinPrefab(Enums.MonsterType.snail, snailPrefabs));
            snail.transform.parent = snailsContainer;
            // Spawn area is x in [-6, 6] and y in [-2.5, 2] in world units.
            snail.transform.position = new Vector2(Random.Range(-6f, 6f), Random.Range(-2.5f, 2f));
            // Each snail gets a random RGB trail colour with alpha fixed at 0.9.
            snail.GetComponent<Snail>().trailColor = new Color(Random.Range(0f, 1f), Random.Range(0f, 1f), Random.Range(0f, 1f), 0.9f);
            // Example: with 4 snails every snail gets speed 4 × 0.25 = 1.
            snail.GetComponent<Snail>().speed = snailsToSpawn * 0.25f;

            SpriteRenderer[] sprites = snail.GetComponentsInChildren<SpriteRenderer>();

            foreach (SpriteRenderer sprite in sprites)
            {
                // Adds 10 per spawn index to every sprite's sorting order, so later snails draw
                // above earlier ones while each keeps its own internal sprite order.
                sprite.sortingOrder += i * 10;
            }

            snails.Add(snail);

            snail.SetActive(true);
        }
    }

    public void SwitchToMap()
    {
        if (endGame)
        {
            SceneLoader.Instance.SwitchToScene(Scenes.Scene3Map, SceneLoader.TransitionMethod.Default, -1f, LoadSceneMode.Single);
        }
    }

    void ScaleBuyButton()
    {
        // Four Yoyo loops grow and shrink the button twice in 0.4 s and leave it at the size it
        // started from.
        buyButton.GetComponent<RectTransform>().DOSizeDelta(new Vector2(225f, 225f), 0.1f).SetLoops(4, LoopType.Yoyo).SetEase(Ease.OutBounce);
    }

    void ShowHelp()
    {
        // No hint is shown once every snail is gone.
        if (snails.Count != 0)
        {
            AudioController.PlaySound("hp-7");
            snailHelp.SetActive(true);
        }
    }
    void RestartHelp()
    {
        CancelInvoke("ShowHelp");
        InvokeRepeating("ShowHelp", 5f, 10f);
    }
    void StopHelp()
    {
        // Stops the hint voice as well as the schedule, so it does not play over the win sounds.
        AudioController.StopSound("hp-7");
        CancelInvoke("ShowHelp");
    }
}
