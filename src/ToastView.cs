/*
 * Single on-screen toast: each ShowText puts the text at the local origin and uses DOTween to move
 * it up to 200 over 2 seconds, then hides it.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ToastView : MonoBehaviour
{
    public static ToastView Instance;
    public Text text;
    public Animation ani;
    private Tween textAni;

    private void Awake()
    {
        // A newer instance destroys the older one's GameObject, so the last one awakened stays as
        // Instance.
        if (Instance != null)
        {
            Destroy(Instance.gameObject);
        }
        Instance = this;
        text.gameObject.SetActive(false);
        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, - 99f);
    }

    public void ShowText(string content)
    {
        text.text = content;
        text.gameObject.SetActive(true);
        text.gameObject.transform.localPosition = Vector3.zero;
        // A toast still moving is rewound and killed, so a new message restarts the rise instead
        // of running beside it.
        if (textAni != null && textAni.IsPlaying())
        {
            textAni.Rewind(true);
            textAni.Kill();
        }
        var seq = DOTween.Sequence();
        seq.Append(text.transform.DOLocalMoveY(200f, 2f));
        seq.onComplete = HideText;
        textAni = seq;
        textAni.Play();
    }

    private void HideText()
    {
        text.gameObject.SetActive(false);
    }
}
