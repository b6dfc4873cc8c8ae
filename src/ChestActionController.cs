using System;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// The hall's chest cycle: the chest comes in, stays stayTime seconds with its button, then leaves. At the end of a
/// cycle the callback starts the next one while NextNewChest is set.
/// </summary>
public class ChestActionController : MonoBehaviour
{
    public GameObject Chest;
    public Transform InPostion;
    public Transform OutPostion;

    public bool NextNewChest { get; set; }

    private enum ChestState { Waiting, Showing, Ending, Ended }

    private ChestState _state = ChestState.Waiting;
    private int _stayTime;
    private Action _onCycleEnd;
    private Tween _tween;

    public void InitChestInfo(int stayTime, Action onCycleEnd)
    {
        _stayTime = stayTime;
        _onCycleEnd = onCycleEnd;
    }

    public void StartChestAnimation()
    {
        _state = ChestState.Showing;
        Chest.SetActive(true);
        Chest.transform.localPosition = OutPostion.localPosition;
        _tween = Chest.transform.DOLocalMove(InPostion.localPosition, 1.0f).SetEase(Ease.Linear).OnComplete(() => {
            Invoke("EndDg", _stayTime);
        });
    }

    private void EndDg()
    {
        _state = ChestState.Ending;
        _tween = Chest.transform.DOLocalMove(OutPostion.localPosition, 1.0f).SetEase(Ease.Linear).OnComplete(EndCycle);
    }

    private void EndCycle()
    {
        Chest.SetActive(false);
        _state = ChestState.Ended;
        if (NextNewChest)
        {
            _state = ChestState.Waiting;
            _onCycleEnd?.Invoke();
        }
    }

    /// <summary>
    /// True once the chest is leaving or gone and no next chest is on its way.
    /// </summary>
    public bool ReturnEndDg()
    {
        return _state == ChestState.Ending || _state == ChestState.Ended;
    }

    public void StopAction()
    {
        if (_state == ChestState.Waiting)
        {
            return;
        }
        CancelInvoke("EndDg");
        _tween?.Kill();
        EndCycle();
    }
}
