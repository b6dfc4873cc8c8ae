/*
 * Controls one robot object. HideRobot deactivates Robet1, and the other public methods have empty
 * bodies.
 */
using UnityEngine;

public class RobotActionController : MonoBehaviour
{
    public GameObject Robet1;
    public void HideRobot()
    {
        Robet1.gameObject.SetActive(false);
    }
    public void SetNoRobot()
    {
    }
    public void SetRobotRest()
    {
    }
    public void SetRobotWorking()
    {
    }

    public void SetRobotState(PetClass pet)
    {
    }
}
