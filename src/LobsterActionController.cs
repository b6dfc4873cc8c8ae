/*
 * Moves two transforms back and forth without end. Each one tweens between two fixed local points,
 * and its OnComplete starts the other leg at once with no pause. longxia1 takes 10 s per leg and
 * longxia2 takes 13 s.
 */
using DG.Tweening;
using UnityEngine;

public class LobsterActionController : MonoBehaviour
{
    public Transform longxia1;

    public Transform longxia2;
    // Start is called before the first frame update
    void Start()
    {
        longxia1DG1();
        longxia2DG1();
    }
    void longxia1DG1()
    {
        // The first leg starts from wherever the transform sits in the scene, so only the later
        // legs cover the set path.
        longxia1.DOLocalMove(new Vector3(-55, -5), 10).OnComplete(()=> { longxia1DG2(); });
    }
    void longxia1DG2()
    {
        longxia1.DOLocalMove(new Vector3(-43,11), 10).OnComplete(() => { longxia1DG1(); });
    }
    void longxia2DG1()
    {
        longxia2.DOLocalMove(new Vector3(60,3), 13).OnComplete(() => { longxia2DG2(); });
    }
    void longxia2DG2()
    {
        longxia2.DOLocalMove(new Vector3(47,-9), 13).OnComplete(()=> { longxia2DG1(); });
    }
}
