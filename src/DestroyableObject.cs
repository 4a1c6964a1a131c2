/*
 * Replaces this object with its breakable version when something tagged carTag enters its trigger.
 */
using UnityEngine;

public class DestroyableObject : MonoBehaviour
{

    public string carTag; 
    public GameObject BreakableObject;

    void Start()
    {
        
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == carTag)
        {
            // The replacement takes the same position and rotation.
            Instantiate(this.BreakableObject, transform.position, transform.rotation);
            Destroy(this.gameObject);
        }
    }
}
