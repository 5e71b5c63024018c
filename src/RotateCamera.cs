using CnControls;
using UnityEngine;

public class RotateCamera : MonoBehaviour
{
    public Transform OriginTransform;

    public Touchpad touchpad;

    public float RotationSpeed = 5.0f;

    /// <summary>
    /// Only yaw from the touchpad is applied, around world up.
    /// </summary>
    public void Update()
    {
        float yaw = touchpad.gethorizentalaxis();

        // Scaled by deltaTime so turn speed does not depend on frame rate.
        OriginTransform.Rotate(Vector3.up, yaw * Time.deltaTime * RotationSpeed);
    }

}
