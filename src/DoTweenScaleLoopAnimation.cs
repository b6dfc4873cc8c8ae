/*
 * Pulses the scale forever: after WaitTime it grows to EnlargeScale over Time, after another
 * WaitTime it shrinks to NarrowScale over twice Time, then it calls itself again.
 */
using DG.Tweening;
using UnityEngine;

public class DoTweenScaleLoopAnimation : MonoBehaviour
{
    /// <summary>
    /// 统一使用本地坐标
    /// </summary>
    public float EnlargeScale = 1.1f;
    public float NarrowScale = 1.0f;
    public float Time = 0.5f;
    public float WaitTime = 0.2f;

    private void Start()
    {
        DoScaleAnimation();     
    }

    public void DoScaleAnimation()
    {                
        transform.DOScale(EnlargeScale, Time).SetDelay(WaitTime).OnComplete(() => 
        {
            // With the default values one cycle takes 0.2 + 0.5 + 0.2 + 1.0 = 1.9 s.
            transform.DOScale(NarrowScale, Time * 2).SetDelay(WaitTime).OnComplete(() => 
            {
                DoScaleAnimation();
            });
        });

    }   
}
