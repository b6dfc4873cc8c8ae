/*
 * Drives two idle animal loops, each an endless chain of steps. In each step the animal turns to
 * face its path, plays walk at normal speed, tweens to a fixed local point, then plays hit at
 * double speed. After a random pause, Invoke starts the next step. Chick1 alternates between two
 * steps, and Chick2 cycles through three. The two chains share no state.
 */
using DG.Tweening;
using DragonBones;
using UnityEngine;

public class ChickActionController : MonoBehaviour
{
    public GameObject Chick1;
    public GameObject Chick2;
    public UnityArmatureComponent DC1;
    public UnityArmatureComponent DC2;
    // Start is called before the first frame update
    void Start()
    {
        // The two chains start together and then run apart, because each one's timing comes from
        // its own random pauses.
        Chick1DG1();
        Chick2DG1();
    }
    void Chick1DG1()
    {
        // A Y rotation of 0 or 180 flips the sprite so it faces the way it is about to walk.
        Chick1.transform.localEulerAngles = Vector3.zero;
        DC1.animation.Play("walk");
        DC1.animation.timeScale = 1f;
        // The tween target has z = 0, and only the point is fixed, so the walk speed depends on
        // where the chick starts.
        Chick1.transform.DOLocalMove(new Vector3(-56,-10), 8).OnComplete(() => { DC1.animation.Play("hit");
            // The integer Random.Range leaves out its upper bound, so the pause is 2, 3 or 4 whole
            // seconds. Invoke finds the next step by its method name, so renaming a step method
            // breaks the chain without any compile error.
            DC1.animation.timeScale = 2f; Invoke("Chick1DG2", UnityEngine.Random.Range(2, 5)); });
    }
    void Chick1DG2()
    {
        Chick1.transform.localEulerAngles = new Vector3(0, 180, 0);
        DC1.animation.Play("walk");
        DC1.animation.timeScale = 1f;
        // The walk time here is random, from 10 to 13 seconds.
        Chick1.transform.DOLocalMove(new Vector3(0, 15), UnityEngine.Random.Range(10, 14)).OnComplete(() => { DC1.animation.Play("hit");
            DC1.animation.timeScale = 2f; Invoke("Chick1DG1", UnityEngine.Random.Range(5, 8)); });
    }
    void Chick2DG1()
    {
        Chick2.transform.localEulerAngles = new Vector3(0, 180, 0);
        DC2.animation.Play("walk");
        DC2.animation.timeScale = 1f;
        Chick2.transform.DOLocalMove(new Vector3(65, -20), 12).OnComplete(() => { DC2.animation.Play("hit");
            DC2.animation.timeScale = 2f; Invoke("Chick2DG2", UnityEngine.Random.Range(2, 5)); });
    }
    void Chick2DG2()
    {
        Chick2.transform.localEulerAngles = Vector3.zero;
        DC2.animation.Play("walk");
        DC2.animation.timeScale = 1f;
        Chick2.transform.DOLocalMove(new Vector3(0, -35),UnityEngine.Random.Range(5,10)).OnComplete(() =>
        {
            DC2.animation.Play("hit");
            // This is the only Chick2 step that passes to Chick2DG3. That step then loops back to
            // Chick2DG1, which makes a three-leg cycle.
            DC2.animation.timeScale = 2f; Invoke("Chick2DG3", UnityEngine.Random.Range(5, 8));
        });
    }
    void Chick2DG3()
    {
        Chick2.transform.localEulerAngles = new Vector3(0, 180, 0);
        DC2.animation.Play("walk");
        DC2.animation.timeScale = 1f;
        Chick2.transform.DOLocalMove(new Vector3(40, -2.5f), 10).OnComplete(() => { DC2.animation.Play("hit");
            DC2.animation.timeScale = 2f; Invoke("Chick2DG1", UnityEngine.Random.Range(5, 8)); });
    }
}
