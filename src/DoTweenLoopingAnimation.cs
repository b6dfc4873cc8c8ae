/*
 * Bobs the object up and down along local Y forever: Start snaps it to DownParameter, then UPDG
 * and DownDG each tween for DuringTime and start the other when done.
 */
using DG.Tweening;
using UnityEngine;

public class DoTweenLoopingAnimation : MonoBehaviour
{
    /// <summary>
    /// 统一使用本地坐标
    /// </summary>
    public float UpParameter;
    public float DownParameter;
    public float DuringTime;

    private void Start()
    {
        // The two-argument Vector3 constructor sets z to 0.
        this.transform.localPosition = new Vector3(this.transform.localPosition.x, DownParameter);
        UPDG();
    }
    private void UPDG()
    {
        this.transform.DOLocalMoveY(UpParameter, DuringTime).OnComplete(()=> {
            DownDG();
        });
        
    }
    private void DownDG()
    {
        this.transform.DOLocalMoveY(DownParameter, DuringTime).OnComplete(()=> {
            UPDG();
        });      
    }
}
