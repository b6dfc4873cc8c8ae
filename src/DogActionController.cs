/*
 * Shows a dog that matches the pet data it is given. Setting the data through SetPetInfo waits 0.1
 * s and then rebuilds the view. The rebuild hides both dog objects, stops any walk tween, and
 * shows either the walking dog or the sleeping dog. The walking dog paces back and forth between
 * two points forever. Scale shows or hides each dog: a zero scale hides it, and 100 shows it.
 */
using DG.Tweening;
using DragonBones;
using UnityEngine;
public class DogActionController : MonoBehaviour
{
    public UnityDragonBonesData DogData;
    PetClass petinfo;
    /// <summary>
    /// The private setter calls UpdatePetInfo, so every assignment, even of the same object,
    /// schedules a refresh.
    /// </summary>
    public PetClass m_petinfo { get=> petinfo; private set { petinfo = value; UpdatePetInfo(); } }
    public GameObject DogPrefab;
    public GameObject SleepDog;
    Tween dogDG;
    public GameObject NoDogNotice;
    public void SetPetInfo(PetClass info)
    {
        m_petinfo = info;
    }

    void UpdatePetInfo()
    {
        // The refresh runs 0.1 s later through Invoke by name, not right away.
        Invoke("UpdateDogState", 0.1f);
    }
    void UpdateDogState()
    {
        DogPrefab.transform.localPosition = normalPos;
        NoDogNotice.gameObject.SetActive(false);
        var armature = DogPrefab.GetComponent<UnityArmatureComponent>();
        // Both dogs are hidden first, so each branch below only has to show the one it wants.
        DogPrefab.transform.localScale = Vector3.zero;
        SleepDog.transform.localScale = Vector3.zero;
        // Killing the old tween stops the pacing loop from the last refresh, so two loops never
        // move the same transform.
        if(dogDG !=null)
        {
            dogDG.Kill();
            dogDG = null;
        }
        // With null data both dogs stay hidden and the notice stays off.
        if (petinfo == null)
        {
            return;
        }
        if (!petinfo.havePet)
        {
            SleepDog.transform.localScale = new Vector3(100, 100, 100);
            NoDogNotice.gameObject.SetActive(true);
            return;
        }
        // Any food left gives the walking dog. Zero or less gives the sleeping dog with no notice.
        if (petinfo.remainFoodCount > 0)
        {
            DogPrefab.transform.localScale = new Vector3(100, 100, 100);
            armature.animation.Play("walk");
            // Child objects named "2", "3" and "4" are turned off a moment later, after the walk
            // animation has started.
            Invoke("HideHeart", 0.1f);
            StartLoopAnimation();
        }
        else
        {
            SleepDog.transform.localScale = new Vector3(100, 100, 100);
        }
    }
    public void SetNoDog()
    {
        DogPrefab.transform.localScale = Vector3.zero;
        SleepDog.transform.localScale = Vector3.zero;
    }
    Vector3 normalPos = new Vector3(19, -95, 0);
    Vector3 walkPos1 = new Vector3(-47, -175, 0);
    /// <summary>
    /// z is left out and so is 0, the same as the other points.
    /// </summary>
    Vector3 walkPos2 = new Vector3(129, -128);
    void StartLoopAnimation()
    {
        DogPrefab.transform.localPosition = walkPos1;
        DogPrefab.transform.localEulerAngles = Vector3.zero;
        // Each leg takes 7 s at linear speed. dogDG is reset to each new leg, so Kill in
        // UpdateDogState always stops the leg that is running now.
        dogDG= DogPrefab.transform.DOLocalMove(walkPos2, 7).SetEase(Ease.Linear).OnComplete(() =>
        {
        DogPrefab.transform.localEulerAngles = new Vector3(0, 180, 0);
        dogDG = DogPrefab.transform.DOLocalMove(walkPos1, 7).SetEase(Ease.Linear).OnComplete(() =>
        {
            // Calling itself again puts the dog back at walkPos1 and resets its facing, so the
            // loop never ends until the tween is killed.
            StartLoopAnimation();
        }); });
    }
    void HideHeart()
    {
        // Each name is checked before Find is called again, so a missing child is skipped without
        // a null error.
        if (DogPrefab != null)
        {
            if (DogPrefab.transform.Find("2") != null)
            {
                DogPrefab.transform.Find("2").gameObject.SetActive(false);
            }
            if (DogPrefab.transform.Find("3") != null)
            {
                DogPrefab.transform.Find("3").gameObject.SetActive(false);
            }
            if (DogPrefab.transform.Find("4") != null)
            {
                DogPrefab.transform.Find("4").gameObject.SetActive(false);
            }
        }
    }
}
