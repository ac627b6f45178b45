/*
 * Runs the main-menu ambience. Start sets up three repeating timers: one walks the skeleton along
 * its waypoints, one makes the hand pumpkin smash and one plays an owl sound. Each effect's sound
 * goes through AudioController.
 */
using DG.Tweening;
using UnityEngine;

public class MainMenuAnimationController : MonoBehaviour
{
    [Header("Skeleton settings")]
    public Transform skeleton;
    public Transform[] skeletonWaypoints;
    [Header("Hand Pumpkin settings")]
    public GameObject handPumpkin;

    void Start()
    {
        // Each repeat interval is drawn once here and then stays fixed. Integer Random.Range
        // leaves out the top value, so these give 7 to 14 seconds (owl: 10 to 14). The strings
        // must match the method names exactly.
        InvokeRepeating("SkeletonAnimation", 1f, Random.Range(7, 15));
        InvokeRepeating("HandPumpkinAnimation", 3f, Random.Range(7, 15));
        InvokeRepeating("OwlSoudnEffect", 2f, Random.Range(10, 15));
    }

    public void PlaySoundOI()
    {
        // Integer Random.Range leaves out 19, so this plays ep-hp-16, 17 or 18.
        AudioController.PlaySound("ep-hp-" + Random.Range(16, 19));
    }

    private void SkeletonAnimation()
    {
        SkeletonSoudnEffect();
        // The start point is stored so the skeleton snaps back after its 4-second path, ready for
        // the next run at least 7 seconds later.
        Vector3 defaultPos = skeleton.position;
        Vector3[] path = new Vector3[skeletonWaypoints.Length];

        for (int i = 0; i < path.Length; i++)
        {
            path[i] = skeletonWaypoints[i].position;
        }

        skeleton.DOPath(path, 4f).OnComplete(() => { skeleton.position = defaultPos; });
    }

    private void HandPumpkinAnimation()
    {
        Animator animator = handPumpkin.GetComponentInChildren<Animator>();
        animator.SetTrigger("smash");
        AudioController.PlaySound("handGorund");
    }

    private void OwlSoudnEffect()
    {
        AudioController.PlaySound("owl");
    }

    public void SmashSoudnEffect()
    {
        AudioController.PlaySound("smash");
    }

    public void SkeletonSoudnEffect()
    {
        AudioController.PlaySound("skeleton");
    }
}
