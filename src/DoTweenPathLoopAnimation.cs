/*
 * Moves the object around a repeating figure made of four linear legs, each with two segments and
 * each lasting oneStepTime. Every leg method builds its three points from the local position at
 * the moment it is called. It then starts the next leg from its completion callback, so the chain
 * begins in Start and never ends. The order is left-up, right-down, right-up, left-down.
 */
using DG.Tweening;
using UnityEngine;

public class DoTweenPathLoopAnimation : MonoBehaviour
{
    /// <summary>
    /// 每一段所需时间
    /// </summary>
    private float oneStepTime = 0.6f;
    /// <summary>
    /// 总长度
    /// </summary>
    private float moveLegth = 40;
    /// <summary>
    /// 半边边长
    /// </summary>
    private float halfLegth = 20;
    // Use this for initialization
    void Start()
    {
        ToLeftUpPath();
    }

    private void ToLeftUpPath()
    {
        // From (0,0) the four legs run (0,0) to (-20,20) to (-40,0), then to (-20,-20) and (0,0),
        // then to (20,20) and (40,0), then to (20,-20) and (0,0), closing a diamond on each side
        // of the start.
        Vector3[] path = new Vector3[3]{
            this.transform.localPosition,
            this.transform.localPosition +new Vector3(-halfLegth, halfLegth, 0),
            this.transform.localPosition + new Vector3(-moveLegth, 0, 0)};
        this.transform.DOLocalPath(path, oneStepTime, PathType.Linear, PathMode.TopDown2D, 10).SetEase(Ease.Linear).OnComplete(()=> {
            ToRightDownPath();
        });
    }
    private void ToRightDownPath()
    {
        Vector3[] path = new Vector3[3]{
            this.transform.localPosition,
            this.transform.localPosition +new Vector3(halfLegth, -halfLegth, 0),
            this.transform.localPosition + new Vector3(moveLegth, 0, 0)};

        this.transform.DOLocalPath(path, oneStepTime, PathType.Linear, PathMode.TopDown2D, 10).SetEase(Ease.Linear).OnComplete(() => {
            ToRightUpPath();
        });
    }
    private void ToRightUpPath()
    {
        Vector3[] path = new Vector3[3]{
            this.transform.localPosition,
            this.transform.localPosition +new Vector3(halfLegth, halfLegth, 0),
            this.transform.localPosition + new Vector3(moveLegth, 0, 0)};

        this.transform.DOLocalPath(path, oneStepTime, PathType.Linear, PathMode.TopDown2D, 10).SetEase(Ease.Linear).OnComplete(() => {
            ToLeftDownPath();
        });
    }
    private void ToLeftDownPath()
    {
        Vector3[] path = new Vector3[3]{
            this.transform.localPosition,
            this.transform.localPosition +new Vector3(-halfLegth, -halfLegth, 0),
            this.transform.localPosition + new Vector3(-moveLegth, 0, 0)};

        this.transform.DOLocalPath(path, oneStepTime, PathType.Linear, PathMode.TopDown2D, 10).SetEase(Ease.Linear).OnComplete(() => {
            ToLeftUpPath();
        });
    }
}
