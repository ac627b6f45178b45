/*
 * Animates a bonus bag: OpenBag runs the OpenBagCourutine coroutine on this component, and
 * DoRotateBag starts an endless rocking tween on the bag.
 */
using PSV_Prototype;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public partial class BonusCandies : MonoBehaviour
{
    public GameObject blocker;
    public RectTransform bonusBag;
    public ParticleSystem vanishParticle;
    public ParticleSystem conffeti;
    public Sprite openBag;
    public GameObject shyningCircle;
    public GameObject canduBurst;

    private Image bagImage;
    private Button bagButton;

    private void OnEnable()
    {
    }

    public void OpenBag()
    {
        StartCoroutine(OpenBagCourutine());
    }

    private void DoRotateBag()
    {
        // Rocks between the starting angle and 15 degrees, 0.2 s per swing, looping forever (-1
        // loops, yoyo); the "rotate" id lets it be killed by id.
        bonusBag.DORotate(new Vector3(0, 0, 15), 0.2f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo).SetId("rotate");
    }
}
