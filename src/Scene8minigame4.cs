/*
 * Runs a timed ghost-catching minigame: Start sets both characters walking, picks the ghost skin,
 * spawns a ghost every ghostCooldown seconds and starts the clock. When the clock raises
 * OnTimeEnd, or SkipLevel is called, EndLevel stops spawning and waits for ghostsCount to reach
 * zero. It then winds down the scrolling background and walk animations, slides the clock away and
 * plays the reward sequence: particles, the bag replacing the cleaner, stars, candies and
 * unlocking level 4.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using PSV_Prototype;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Scene8minigame4 : MonoBehaviour
{
    [Header("Clock settings")]
    public float levelTime = 30;

    public ParallaxScrollingBackground parallax;
    public GameObject rearSight;

    [Header("Actors")]
    public Animator peppaAnimator;
    public Animator giAnimator;

    [Header("Ghosts settings")]
    public GameObject[] ghostPrefabs;
    public float ghostCooldown;
    public GhostWaypoint[] waypoints;
    private GameObject ghostSkin;

    [Header("Canvas")]
    public RectTransform progressBar;
    public Clock clock;

    [Header("End game objects")]
    public GameObject peppaCleaner;
    public GameObject bag;
    public ParticleSystem particles1, particles2;
    public CandyBurst candyBurst;

    [HideInInspector]
    public int ghostsCount;

    private bool isGameplayCanvasHidden;

    private void OnEnable()
    {
        // Subscribed only while enabled, so the clock calls EndLevel only on an enabled
        // controller.
        clock.OnTimeEnd += EndLevel;
    }

    private void OnDisable()
    {
        clock.OnTimeEnd -= EndLevel;
    }

    // Use this for initialization
    void Start()
    {
        peppaAnimator.SetBool("isWalking", true);
        giAnimator.SetBool("isWalking", true);
        ghostSkin = SkinChanger.GetSkinPrefab(Enums.MonsterType.ghost, ghostPrefabs);
        // The first spawn comes after 0.5 s; the string must match SpawnGhost exactly, as must the
        // one given to CancelInvoke.
        InvokeRepeating("SpawnGhost", 0.5f, ghostCooldown);
        clock.ClockStart(levelTime);
        AudioController.PlayMusic("cleaner", null);
    }

    private void SpawnGhost()
    {
        int rand1 = Random.Range(0, waypoints.Length);
        int rand2;

        // Ghosts always cross the screen: a Right start picks a Left destination, and any other
        // start picks a Right one.
        if (waypoints[rand1].side == Enums.GhostWaypointScreenSide.Right)
        {
            rand2 = GetRandomWaypointAtSide(Enums.GhostWaypointScreenSide.Left);
        }
        else
        {
            rand2 = GetRandomWaypointAtSide(Enums.GhostWaypointScreenSide.Right);
        }

        GameObject ghost = Instantiate(ghostSkin, waypoints[rand1].transform.position, Quaternion.identity);
        ghost.GetComponent<Ghost>().Move(waypoints[rand1], waypoints[rand2]);
        ghostsCount++;
    }

    private int GetRandomWaypointAtSide(Enums.GhostWaypointScreenSide side)
    {
        var listOfWaypointsAtGivenSide = new List<int>();

        for (int i = 0; i < waypoints.Length; i++)
        {
            if (waypoints[i].side == side)
            {
                listOfWaypointsAtGivenSide.Add(i);
            }
        }
        // Needs at least one waypoint on the requested side; with none, Random.Range(0, 0) returns
        // 0 and indexing the empty list throws.
        return listOfWaypointsAtGivenSide[Random.Range(0, listOfWaypointsAtGivenSide.Count)];
    }

    public void SkipLevel()
    {
        ProgressBar.Instance.AddPoints(50);
        // Kills the tweens on the clock's filler so its animation stops where it is.
        clock.filler.DOKill();
        EndLevel();
    }

    private void EndLevel()
    {
        StartCoroutine(EndLevelCoroutine());
    }

    private IEnumerator EndLevelCoroutine()
    {
        AudioController.StopMusic(AudioController.GetMusicSrc());
        CancelInvoke("SpawnGhost");

        // Polls once per frame; the reward sequence does not start while ghostsCount is above
        // zero.
        while (ghostsCount > 0)
        {
            yield return null;
        }

        rearSight.SetActive(false);
        // DOVirtual.Float calls the setter on every tween update, easing the value from its
        // current level down to 0 over 1 s.
        DOVirtual.Float(parallax.scrollSpeed, 0f, 1f, SetParallaxSpeed);
        DOVirtual.Float(peppaAnimator.speed, 0f, 1f, SetPeppaAnimationSpeed).OnComplete(() =>
        {
            // After the slowdown the speed goes back to 1, so the state chosen by clearing
            // isWalking plays at normal pace.
            peppaAnimator.speed = 1f;
            peppaAnimator.SetBool("isWalking", false);
        });
        DOVirtual.Float(peppaAnimator.speed, 0f, 1f, SetGiAnimationSpeed).OnComplete(() =>
        {
            giAnimator.speed = 1f;
            giAnimator.SetBool("isWalking", false);
        });
        yield return new WaitForSeconds(1);
        HideGameplayCanvas();
        yield return new WaitForSeconds(1);
        AudioController.PlaySound("bags");
        AudioController.PlaySound("gee_laught1");

        particles1.Play();
        particles2.Play();
        yield return new WaitForSeconds(2);

        peppaCleaner.SetActive(false);
        bag.SetActive(true);
        yield return new WaitForSeconds(3);
        // Stars are set before the panel shows and set again after level 4 is unlocked.
        LevelProgress.instance.SetStars(3);
        LevelProgress.instance.ShowPanel();
        CandyPanel.Instance.AddCandies(ProgressBar.Instance.GetCandies(), true, true);
        AudioController.PlaySound("candies");
        yield return new WaitForSeconds(2);
        LevelController.Instance.UnlockLevel(4);
        LevelProgress.instance.SetStars(3);
    }

    public void SaveAndSwitchScene()
    {
        SceneLoader.Instance.SwitchToScene(Scenes.Scene3Map, SceneLoader.TransitionMethod.Default);
    }

    private void SetParallaxSpeed(float value)
    {
        parallax.scrollSpeed = value;
    }

    private void SetPeppaAnimationSpeed(float value)
    {
        peppaAnimator.speed = value;
    }

    private void SetGiAnimationSpeed(float value)
    {
        giAnimator.speed = value;
    }

    private void HideGameplayCanvas()
    {
        if (!isGameplayCanvasHidden)
        {
            clock.transform.DOLocalMoveX(clock.transform.localPosition.x - 350, 1f);
        }
    }

    private void ShowGameplayCanvas()
    {
        if (isGameplayCanvasHidden)
        {
            progressBar.DOLocalMoveY(progressBar.localPosition.y - 200, 1f);
            clock.transform.DOLocalMoveX(clock.transform.localPosition.x + 350, 1f);
        }
    }

    private void OnDestroy()
    {
        AudioController.Release();
    }
}
