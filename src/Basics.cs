/*
 * Starts two endless yoyo tweens at startup, each moving its cube by (-2,2,0) from where it starts
 * and back, once per second.
 */
using UnityEngine;
using DG.Tweening;

public class Basics : MonoBehaviour
{
    public Transform cubeA;
    public Transform cubeB;

    // Start is called before the first frame update
    void Start()
    {
        DOTween.Init(recycleAllByDefault:false,useSafeMode:true,logBehaviour:LogBehaviour.ErrorsOnly);

        cubeA.DOMove(new Vector3(-2,2,0),1f).SetRelative().SetLoops(-1,LoopType.Yoyo);
        // This is the generic getter/setter form of the same relative tween.
        DOTween.To( ()=>cubeB.position, x=> cubeB.position = x, new Vector3( -2,2,0  ), 1 ).SetRelative().SetLoops(-1,LoopType.Yoyo);
    }

}
