using UnityEngine;
using UnityStandardAssets.Cameras;

/// <summary>
/// The transform buttons: "bike", "car" or "heli" transforms the robot, "robot" turns it back, and
/// the HUD shows the matching controls.
/// </summary>
public class RobotTransformation : MonoBehaviour
{
    public static bool isTransformed;
    public static string transformationMode;

    public void OnTransformPressed(string mode)
    {
        isTransformed = mode != "robot";
        transformationMode = mode;
        FindObjectOfType<hudscript>().ShowUI();
    }
}
