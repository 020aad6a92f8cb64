/*
 * Each trigger contact turns on this object's gravity, spawns a copy of Hook at its position with
 * gravity off, and moves this object under the object tagged Parent. Every frame, once that parent
 * holds more than 10 children, the oldest are destroyed down to 8.
 */
using UnityEngine;

public class TubeScript : MonoBehaviour
{
    public GameObject Hook, SlideParent;
    // Start is called before the first frame update
    void Start()
    {
        SlideParent = GameObject.FindGameObjectWithTag("Parent");
    }

    // Update is called once per frame
    void Update()
    {
        int count = SlideParent.transform.childCount;
        if (count > 10)
        {
            // Destroy is deferred to the frame's end, so indices stay valid in the loop; with 11
            // children, children 0 to 2 go, leaving 8.
            for (int i = 0; i < count - 8; i++)
            {
                Destroy(SlideParent.transform.GetChild(i).gameObject);
            }
        }
    }

    void OnTriggerEnter(Collider collider)
    {
        gameObject.GetComponent<Rigidbody>().useGravity = true;
        if (Hook != null)
        {
            GameObject newHook = GameObject.Instantiate(Hook, this.transform.position, Quaternion.identity);
            newHook.transform.GetComponentInChildren<Rigidbody>().useGravity = false;
        }
        if (SlideParent != null)
        {
            gameObject.transform.parent = SlideParent.transform;
        }
    }
}
