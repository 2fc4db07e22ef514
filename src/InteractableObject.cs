/*
 * Plays a scribble sound when the player clicks while looking at this object, using a look flag
 * that the raycaster sets through Trigger.
 */
using UnityEngine;

public class InteractableObject : MonoBehaviour, ILookTrigger
{
    public AudioClip scribble;
    public AudioSource scribbleSource;
    private bool beingLookedAt;
    void Start()
    {
        scribbleSource = gameObject.GetComponent<AudioSource>();
    }

    void LateUpdate()
    {
       

       
        if (beingLookedAt && Input.GetMouseButtonDown(0) ) {
            
            scribbleSource.PlayOneShot(scribble);
        }

        // LateUpdate runs after every Update, so the flag set during this frame's raycast is read
        // first and then cleared, and a click only counts on frames the ray still hits.
        beingLookedAt = false;
    }

    void ILookTrigger.Trigger()
    {
        beingLookedAt = true;
    }
}
