/*
 * Fires a robotBullet from bulletPoint at whatever lies under the crosshair. A ray from mainCamera
 * through the crosshair's screen position picks the target point, and nothing is fired if it hits
 * nothing within 10000 units.
 */
using UnityEngine;

namespace UnityStandardAssets.Cameras
{
    public class instantiateBullet : MonoBehaviour
    {
        public GameObject robotBullet;
        public Transform bulletPoint;
        public GameObject crossHair;
        public Camera mainCamera;


        // Start is called before the first frame update
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {
            
        }

        public void bulletInstantiate()
        {
            Ray ray = mainCamera.ScreenPointToRay(crossHair.transform.position);
            if (Physics.Raycast(ray.origin, ray.direction, out RaycastHit hit, 10000f))
            {
                GameObject bullet = Instantiate(robotBullet, bulletPoint.position, bulletPoint.rotation);
                bullet.GetComponent<BulletScript>().fireSource = this.gameObject;

                bullet.transform.LookAt(hit.point);
                // The shooter also turns to face the hit point.
                transform.LookAt(hit.point);
                // Speed is 5000 times the fixed timestep, e.g. 100 units per second at 0.02 s; the
                // bullet is destroyed 5 seconds after firing at the latest.
                bullet.GetComponent<Rigidbody>().velocity = bullet.transform.forward * 5000 * Time.fixedDeltaTime;
                Destroy(bullet, 5);
            }
        }

    }
}
