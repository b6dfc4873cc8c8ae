using DG.Tweening;
using UnityEngine;

/// <summary>
/// Shakes its object by turning it briefly left and right, every two seconds, without end.
/// </summary>
public class DoTweenShakeAnimation : MonoBehaviour
{
    private void Start()
    {
        Shake();
    }

    private void Shake()
    {
        transform.DOLocalRotate(new Vector3(0, 0, 15), 0.1f).SetDelay(2).OnComplete(() =>
            transform.DOLocalRotate(new Vector3(0, 0, -15), 0.2f).OnComplete(() =>
                transform.DOLocalRotate(Vector3.zero, 0.1f).OnComplete(Shake)));
    }
}
