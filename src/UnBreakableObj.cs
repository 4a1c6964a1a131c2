/*
 * Resets an object by moving it to the world origin and deactivating it.
 */
using UnityEngine;
public class UnBreakableObj : MonoBehaviour
{
    public void ResetObject()
    {
        transform.position = Vector3.zero;
        gameObject.SetActive(false);
    }
}
