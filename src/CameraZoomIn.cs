/*
 * Toggles an aiming mode for the camera it sits on. Each zoom press flips isZoomed, shows or hides
 * the crosshair, turns the parent RotateCamera off or on, and moves the camera to zoomedPos or
 * originalCamPos. While zoomed, Update hides the three transformation buttons and casts a ray
 * through the crosshair; it shows and shrinks the red marker over enemy robots or copters. When
 * not zoomed, it shows the buttons again.
 */
using UnityEngine;
using UnityEngine.UI;

public class CameraZoomIn : MonoBehaviour
{
    public bool isZoomed;
    public GameObject crosshair;
    public GameObject red;
    public Transform zoomedPos;
    public Transform originalCamPos;
    public GameObject tempCrosshairPos;
    public GameObject bikeTransformBtn, carTransformBtn, heliTransformationBtn;
    public float smooth = 5.0f;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        var cam = GetComponent<Camera>();
        // The crosshair's transform position is used directly as a screen point for the ray.
        Ray ray = cam.ScreenPointToRay(crosshair.transform.position);
        if (isZoomed)
        {
            bikeTransformBtn.SetActive(false);
            carTransformBtn.SetActive(false);
            heliTransformationBtn.SetActive(false);
            // If the ray hits nothing within 10000 units, red stays as the last hit left it.
            if (Physics.Raycast(ray.origin, ray.direction, out RaycastHit hit, 10000f))
            {
                if (hit.transform.CompareTag("EnemyRobot") || hit.transform.CompareTag("enemyCopter"))
                {
                    red.SetActive(true);
                    LeanTween.scaleX(red, 0.47f, 0.5f);
                    LeanTween.scaleY(red, 0.47f, 0.5f);
                }
                else
                {
                    red.SetActive(false);
                    LeanTween.scaleX(red, 1f, .01f);
                    LeanTween.scaleY(red, 1f, .01f);
                }
            }
        }
        else
        {
            bikeTransformBtn.SetActive(true);
            carTransformBtn.SetActive(true);
            heliTransformationBtn.SetActive(true);
        }
    }

    public void onZoomPressed()
    {
        isZoomed = !isZoomed;

        if (isZoomed)
        {
            crosshair.SetActive(true);
            gameObject.GetComponentInParent<RotateCamera>().enabled = false;
            // Lerp and Slerp clamp t to 1, so with smooth at 5 the camera lands exactly on
            // zoomedPos in this one call.
            transform.position = Vector3.Lerp(transform.position, zoomedPos.position, smooth);
            transform.rotation = Quaternion.Slerp(transform.rotation, zoomedPos.rotation, smooth);
        }
        else
        {
            // The crosshair is put back at tempCrosshairPos before it is hidden, so the next zoom
            // starts from there.
            crosshair.transform.position = tempCrosshairPos.transform.position;
            crosshair.SetActive(false);
            gameObject.GetComponentInParent<RotateCamera>().enabled = true;
            transform.position = Vector3.Lerp(transform.position, originalCamPos.position, smooth);
            transform.rotation = Quaternion.Slerp(transform.rotation, originalCamPos.rotation, smooth);
        }
    }
}
