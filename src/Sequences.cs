/*
 * Plays one looping sequence at startup: the target rises and turns together, then squashes, while
 * a sideways move spans the whole timeline.
 */
using UnityEngine;
using DG.Tweening;

public class Sequences : MonoBehaviour
{
    public Transform target;

    // Start is called before the first frame update
    void Start()
    {
        var sq=DOTween.Sequence();
        sq.Append(target.DOMoveY(2,1));
        sq.Join(target.DORotate(new Vector3(0,135,0),1));
        sq.Append(target.DOScaleY(0.2f,1));
        // Duration() is 2 here, from a 1 s append, a parallel join and a second 1 s append, so the
        // X move runs under both steps.
        sq.Insert(0,target.DOMoveX(4,sq.Duration()).SetRelative());
        sq.SetLoops(4,LoopType.Yoyo);
    }


}
