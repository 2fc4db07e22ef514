/*
 * Casts a ray forward up to distance each frame and calls Trigger on every ILookTrigger on the hit
 * object and its children.
 */
using UnityEngine;

public class LookTriggerTriggerer : MonoBehaviour
{
    [SerializeField]
    private float distance = 1.5f;

    void Update()
    {
        RaycastHit hit;
        Physics.Raycast(transform.position, transform.forward, out hit, distance);

        // On a miss the hit stays default with a null collider, so nothing fires.
        if (hit.collider) {
            var triggers = hit.collider.GetComponentsInChildren<ILookTrigger>();
            foreach (var t in triggers) {
                t.Trigger();
            }
        }
    }
}
