/*
 * Runs two endless animal loops that work like the chick loops: each step faces, walks at normal
 * speed, tweens to a fixed local point, plays eat or hit at double speed, then uses Invoke after a
 * random pause to start the next step. Chick1's cycle has three steps, and its third step stands
 * still. Chick2 goes eat, hit, eat over three moving steps.
 */
using DG.Tweening;
using DragonBones;
using UnityEngine;

public class CowActionController : MonoBehaviour
{
    public GameObject Chick1;
    public GameObject Chick2;
    public UnityArmatureComponent DC1;
    public UnityArmatureComponent DC2;
    // Start is called before the first frame update
    void Start()
    {
        Chick1DG1();
        Chick2DG1();
    }
    void Chick1DG1()
    {
        Chick1.transform.localEulerAngles = Vector3.zero;
        DC1.animation.Play("walk");
        DC1.animation.timeScale = 1f;
        Chick1.transform.DOLocalMove(new Vector3(-28, -2), 12).OnComplete(() => { DC1.animation.Play("eat");
            // Range(2, 5) gives a pause of 2, 3 or 4 seconds before the return walk.
            DC1.animation.timeScale = 2f; Invoke("Chick1DG2", UnityEngine.Random.Range(2, 5)); });
    }
    void Chick1DG2()
    {
        Chick1.transform.localEulerAngles = new Vector3(0, 180, 0);
        DC1.animation.Play("walk");
        DC1.animation.timeScale = 1f;
        Chick1.transform.DOLocalMove(new Vector3(0, 30), 15).OnComplete(() => { DC1.animation.Play("hit");
            // The pause here, 5 to 7 seconds, runs while hit plays at double speed. After it,
            // Chick1DG3 replays hit.
            DC1.animation.timeScale = 2f; Invoke("Chick1DG3", UnityEngine.Random.Range(5, 8)); });
    }
    /// <summary>
    /// This step does not move. It replays hit at normal speed and waits a fixed 4 seconds before
    /// the walk cycle starts over.
    /// </summary>
    void Chick1DG3()
    {
        DC1.animation.Play("hit");
        DC1.animation.timeScale = 1f;
        Invoke("Chick1DG1", 4);
    }
    void Chick2DG1()
    {
        Chick2.transform.localEulerAngles = new Vector3(0, 180, 0);
        DC2.animation.Play("walk");
        DC2.animation.timeScale = 1f;
        Chick2.transform.DOLocalMove(new Vector3(45, -10), 8).OnComplete(() => { DC2.animation.Play("eat");
            DC2.animation.timeScale = 2f; Invoke("Chick2DG2", UnityEngine.Random.Range(2, 5)); });
    }
    void Chick2DG2()
    {
        Chick2.transform.localEulerAngles = Vector3.zero;
        DC2.animation.Play("walk");
        DC2.animation.timeScale = 1f;
        // Only this leg has a random length, 5 to 9 seconds.
        Chick2.transform.DOLocalMove(new Vector3(0, -10),UnityEngine.Random.Range(5,10)).OnComplete(() =>
        {
            DC2.animation.Play("hit");
            DC2.animation.timeScale = 2f; Invoke("Chick2DG3", UnityEngine.Random.Range(5, 8));
        });
    }
    void Chick2DG3()
    {
        Chick2.transform.localEulerAngles = new Vector3(0, 180, 0);
        DC2.animation.Play("walk");
        DC2.animation.timeScale = 1f;
        // The third leg ends on eat and loops back to Chick2DG1.
        Chick2.transform.DOLocalMove(new Vector3(10, -25.5f), 10).OnComplete(() => { DC2.animation.Play("eat");
            DC2.animation.timeScale = 2f; Invoke("Chick2DG1", UnityEngine.Random.Range(5, 8)); });
    }

}
