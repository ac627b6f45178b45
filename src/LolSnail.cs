/*
 * Peeks a snail out of a random screen corner: five seconds after Start, and ten seconds after
 * each appearance ends, the parent is placed and mirrored at that corner while this object slides
 * out and back.
 */
using DG.Tweening;
using UnityEngine;

public class LolSnail : MonoBehaviour
{
    public enum Pos { LeftTop, LeftBott, RightTop, RightBott }

    public Transform[] leftTop;
    public Transform[] leftBott;
    public Transform[] rightTop;
    public Transform[] rightBott;

    Pos snailPosition;
    Transform snailTransform;

    private void Start()
    {
        snailTransform = transform.parent.transform;
        Invoke("ShowSnail", 5);
    }

    void ShowSnail()
    {
        // The integer overload excludes 4, so 0 to 3 map one-to-one onto the four Pos values.
        switch ((Pos)Random.Range(0, 4))
        {
            case Pos.LeftTop:
                CornerChooser(leftTop, new Vector2(-1, -1));
                break;
            case Pos.LeftBott:
                CornerChooser(leftBott, new Vector2(-1, 1));
                break;
            case Pos.RightTop:
                CornerChooser(rightTop, new Vector2(1, -1));
                break;
            case Pos.RightBott:
                CornerChooser(rightBott, new Vector2(1, 1));
                break;
        }
    }

    void CornerChooser(Transform[] cornerPonts, Vector2 cornerScale)
    {
        // Each corner array needs at least two points: the snail goes from index 0 to index 1 in 2
        // s and back in 3 s.
        snailTransform.position = cornerPonts[0].position;
        snailTransform.localScale = cornerScale;
        AudioController.PlaySound("lolSnail");
        Sequence mySequence = DOTween.Sequence();
        mySequence.Append(transform.DOMove(cornerPonts[1].position, 2)).
        Append(transform.DOMove(cornerPonts[0].position, 3)).
        OnComplete(()=> {
            Invoke("ShowSnail", 10);
        });
    }

    void ScheduleNextShow()
    {
        Invoke("ShowSnail", 10);
    }
}
