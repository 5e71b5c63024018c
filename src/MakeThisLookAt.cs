using UnityEngine;

public class MakeThisLookAt : MonoBehaviour
{
    GameObject Target;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Prefers a hitPoint-tagged object; falls back to the player. Each branch searches the
        // scene again every frame.
        if(GameObject.FindGameObjectWithTag("hitPoint"))
        {
            Target = GameObject.FindGameObjectWithTag("hitPoint");
            transform.LookAt(Target.transform.position);
        }
        else if(GameObject.FindGameObjectWithTag("Player"))
        {
            transform.LookAt(GameObject.FindGameObjectWithTag("Player").transform.position);
        }
    }
}
