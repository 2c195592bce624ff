/*
 * Stores a robot object through Robot, then Click starts that object's robot dance, so Robot must
 * run first.
 */
using UnityEngine;
using RAIN.Belief.Objects;
using RAIN.BehaviorTrees;
using RAIN.Service;

public class robotWindow : MonoBehaviour
{
    private GameObject robot;
    
    public void Robot(GameObject robotObject)
    {
        robot = robotObject;
    }

    public void Click()
    {
        robot.GetComponent<robot>().StartRobotDance();
    }
}
