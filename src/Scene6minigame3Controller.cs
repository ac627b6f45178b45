/*
 * Runs a minigame that follows a voiced intro with three stages: tapping flies, stretching slimes
 * off, then dropping pumpkins into places. SelectStage sets currentStage and starts that stage's
 * audio and objects. Counters drive the stage changes: Update moves from flies to slimes when
 * fliesCount reaches zero, and Drag moves to pumpkins when slimeCount reaches zero. EasyTouch
 * handlers, subscribed while the component is enabled, route gestures by the picked object's tag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using PSV_Prototype;

public class Scene6minigame3Controller : MonoBehaviour
{
    /// <summary>
    /// Set to the newest instance in Awake.
    /// </summary>
    public static Scene6minigame3Controller instance;
    public enum Stages
    {
        intro,
        flyMinigame,
        slimeMinigame,
        pumpkinMinigame
    }

    public GameObject handHelp;
    [SerializeField] private ParticleSystem greenMist;
    [SerializeField] private GameObject[] flies;
    [SerializeField] private int maxFlies;
    [SerializeField] private int fliesToSpawn;
    /// <summary>
    /// Nothing in this class lowers this count. It changes only through FliesCount or the
    /// inspector, and Update polls it.
    /// </summary>
    [SerializeField] private int fliesCount;
    /// <summary>
    /// The slimes left. Drag lowers it when a slime detaches and starts the pumpkin stage when it
    /// reaches zero.
    /// </summary>
    [SerializeField] private int slimeCount;
    private int orderInLeyaer = 1;
    [SerializeField] private PumpkinPanel pumpkinPanel;
    [SerializeField] private Collider2D[] slimeColider;
    private Stages currentStage;
    /// <summary>
    /// Set once the current drag has stretched a slime past the limit, so the rest of that drag is
    /// ignored. DragStart clears it.
    /// </summary>
    private bool stretched;
    private bool enoughFlies;



    private void OnEnable()
    {
        EasyTouch.On_TouchStart += OneTap;
        EasyTouch.On_TouchUp += TouchUp;
        EasyTouch.On_DragStart += DragStart;
        EasyTouch.On_Drag += Drag;
        EasyTouch.On_DragEnd += DragEnd;
    }
    private void OnDisable()
    {

        EasyTouch.On_TouchStart -= OneTap;
        EasyTouch.On_TouchUp -= TouchUp;
        EasyTouch.On_DragStart -= DragStart;
        EasyTouch.On_Drag -= Drag;
        EasyTouch.On_DragEnd -= DragEnd;


       

    }
    private void Awake()
    {
        instance = this;
    }
    void Start()
    {
        SelectStage(Stages.intro);
    }

    void Update()
    {
        // Polled every frame. The stage check stops this from firing again once the slime stage
        // has started.
        if(fliesCount == 0 && currentStage == Stages.flyMinigame)
        {
            greenMist.Stop();
            SelectStage(Stages.slimeMinigame);
        }
    }

    private void OneTap(Gesture gesture)
    {
        if (gesture.pickedObject != null)
        {
            // Taps on stunned flies are ignored.
            if (gesture.pickedObject.CompareTag("fly") && !gesture.pickedObject.GetComponent<Fly>().Stuned )
            {
                gesture.pickedObject.GetComponent<Fly>().TapAction();
            }
        }
    }

    private void TouchUp(Gesture gesture)
    {
        if (gesture.pickedObject != null)
        {
            if (gesture.pickedObject.CompareTag("pumpkin"))
            {
                Pumpkin pick = gesture.pickedObject.GetComponent<Pumpkin>();
                // Shifts the touch point one unit left, the same offset Drag uses, so the check
                // looks under the pumpkin itself.
                Collider2D[] col = Physics2D.OverlapPointAll(gesture.GetTouchToWorldPoint(0) + new Vector3(-1, 0, 0));
                for (int i = 0; i < col.Length; i++)
                {
                    // The pumpkin is placed on the first overlapped PumpkinPlace whose Empty is
                    // false. If none is found, the pumpkin returns to its start point.
                    if (col[i].gameObject.GetComponent<PumpkinPlace>() && !col[i].gameObject.GetComponent<PumpkinPlace>().Empty )
                    {
                        AudioController.PlaySound("pumpkin" + Random.Range(1, 3));
                        col[i].gameObject.GetComponent<PumpkinPlace>().PlacePumpkin();
                        return;
                    }
                }
                pick.MooveToStartPoint();

            }
        }
    }

    private void DragStart(Gesture gesture)
    {
        if (gesture.pickedObject != null)
        {
            if (gesture.pickedObject.CompareTag("slime"))
            {
                AudioController.PlaySound("slime1");
                Slime pick = gesture.pickedObject.GetComponent<Slime>();
                // The grab point's position at the start of the drag is where it springs back to.
                pick.ResetPoint = pick.grabPoint.transform.position;
                stretched = false;
            }
        }
    }

    private void Drag(Gesture gesture)
    {
        if (gesture.pickedObject != null)
        {
            if (gesture.pickedObject.CompareTag("slime")&&!stretched)
            {
                Slime pick = gesture.pickedObject.GetComponent<Slime>();
                // The grab point follows the finger while it stays less than 5 units from the
                // slime body. Reaching 5 units counts as one stretch.
                if (GetDistance(pick.transform.position,pick.grabPoint.transform.position) < 5)
                { 
                    pick.grabPoint.transform.position = gesture.GetTouchToWorldPoint(0);
                }
                else
                {
                    pick.TapToDie--;
                    Vector2 prevBiteTouchPoint =  pick.grabPoint.transform.position;
                    stretched = true;
                    pick.grabPoint.transform.DOMove(pick.ResetPoint, 0.15f);
                    if (pick.TapToDie == 0)
                    {
                        AudioController.PlaySound("slime2");
                        slimeCount--;
                        // Sends the slime away from the grab point: its position in slime space is
                        // negated, converted back to world space and multiplied by 10 about the
                        // world origin. For example, an unrotated, unit-scale slime at (2,0) with
                        // the grab point at local (1,0.5) gives local (−1,−0.5), then world
                        // (1,−0.5), then a target of (10,−5), reached in 2 s.
                        pick.transform.DOMove(gesture.pickedObject.transform.TransformPoint
                            ((gesture.pickedObject.transform.InverseTransformPoint(prevBiteTouchPoint)) *-1) *10, 2f);
                        if (slimeCount == 0)
                        {
                            SelectStage(Stages.pumpkinMinigame);
                        }
                    }
                }
            }
            if (gesture.pickedObject.CompareTag("pumpkin"))
            {
                Pumpkin pick = gesture.pickedObject.GetComponent<Pumpkin>();
                // Uses the same one-unit left offset as the drop check in TouchUp.
                pick.DragPumpkin(gesture.GetTouchToWorldPoint(0) + new Vector3(-1, 0, 0));
            }
        }
    }

    public void FinishGame()
    {
        LevelController.Instance.UnlockLevel(3);
        LevelProgress.instance.SetStars(3);
        LevelProgress.instance.ShowPanel();
        CandyPanel.Instance.AddCandies(20);
    }

    public void SwitcToScene()
    {
        PlayerPrefs.SetInt("Scene5Mode", 0);
        SceneLoader.Instance.SwitchToScene(Scenes.Scene5cartoon, SceneLoader.TransitionMethod.Default);
    }
    private void DragEnd(Gesture gesture)
    {
        if (gesture.pickedObject != null)
        {
            // A stretched slime's grab point is already springing back from Drag, so only
            // unstretched drags get this 0.5 s OutBack return.
            if (gesture.pickedObject.CompareTag("slime")&& !stretched)
            {
                Slime pick = gesture.pickedObject.GetComponent<Slime>();
                pick.grabPoint.transform.DOMove(pick.ResetPoint, 0.5f).SetEase(Ease.OutBack);
            }
        }
    }
    /// <summary>
    /// Vector3 positions passed here convert to Vector2, so z is ignored.
    /// </summary>
    public float GetDistance(Vector2 obj1,Vector2 obj2)
    {
        return Vector2.Distance(obj1, obj2);
    }

    [ContextMenu("Spawn")]
    private void SpawnFlies(int fliesCount)
    {
        // Spawns fliesToSpawn flies, each skin picked by SkinChanger from the flies array. Each
        // one grows from zero to 0.75 scale at a random point with x in −7.5..7.5 and y in
        // −3..3.5.
        for (int i = 0; i < fliesToSpawn; i++)
        {
            GameObject fly = Instantiate(SkinChanger.GetSkinPrefab(Enums.MonsterType.fly, flies));
            fly.transform.localScale = new Vector2(0, 0);
            fly.name = fly.name.Replace("(Clone)", " ");
            fly.transform.DOScale(new Vector2(.75f,.75f), 0.5f).SetEase(Ease.OutBack);
                
                fly.transform.position = new Vector2(Random.Range(-7.5f, 7.5f), Random.Range(-3, 3.5f));
            }

        
       
    }
    private void StartSlimeMinigame()
    {
        AudioController.PlaySound(new string[] { "hp-23", "||0.5", "hp-24" });

        // Turns on every collider in slimeColider when the slime stage begins.
        for (int i = 0; i < slimeColider.Length; i++)
        {
            slimeColider[i].enabled = true;
        }
    }
    private void StartPumpkinMinigame()
    {
        AudioController.PlaySound(new string[] { "hp-25", "||0.5", "hp-26" });
        pumpkinPanel.ShowPanel();
    }
    IEnumerator StartIntro()
    {
        // Uses the value PlaySound returns as the wait in seconds before the fly stage starts.
        yield return new WaitForSeconds(AudioController.PlaySound(new string[] { "hp-21", "hp-22" }));
        SelectStage(Stages.flyMinigame);
    }

    public void SelectStage(Stages switchStage)
    {
        switch (switchStage)
        {
            case Stages.intro:
                currentStage = switchStage;
                StartCoroutine(StartIntro());
                break;
            case Stages.flyMinigame:
                // Plays fly3 back to back: the first call comes after one clip length, then one
                // every clip length.
                InvokeRepeating("FlySound",AudioController.GetSoundsLength("fly3"), AudioController.GetSoundsLength("fly3"));
                currentStage = switchStage;
                SpawnFlies(fliesToSpawn);
                break;
            case Stages.slimeMinigame:
                // Stops both the repeat and the clip that is playing, so the buzz ends with the
                // fly stage.
                CancelInvoke("FlySound");
                AudioController.StopSound("fly3");
                handHelp.SetActive(true);
                currentStage = switchStage;
                StartSlimeMinigame();
                break;
            case Stages.pumpkinMinigame:
                currentStage = switchStage;
                StartPumpkinMinigame();
                break;
        }
    }

    private void FlySound()
    {
        AudioController.PlaySound("fly3");
    }
    #region Properties

    public int OrderInLeyaer
    {
        get
        {

            return orderInLeyaer;

        }
        set
        {

            orderInLeyaer = value;

        }
    }

    public int MaxFlies
    {
        get
        {

            return maxFlies;

        }
        set
        {

            maxFlies = value;

        }
    }

    /// <summary>
    /// Once this is zero during the fly stage, Update moves on to the slime stage.
    /// </summary>
    public int FliesCount
    {
        get
        {

            return fliesCount;

        }
        set
        {

            fliesCount = value;

        }
    }

    private Stages CurrentStage
    {
        get
        {

            return currentStage;

        }
        set
        {

            currentStage = value;

        }
    }

    public bool EnoughFlies
    {
        get
        {

            return enoughFlies;

        }
        set
        {

            enoughFlies = value;

        }
    }
    #endregion
}
