using System.Collections.Generic;
using UnityEngine;

public class CharacterController : MonoBehaviour
{
    [SerializeField]
    private List<AudioClip> footsteps;
    [SerializeField]
    private AudioSource audioSource;

    [SerializeField]
    private float speed = 1f;
    [SerializeField]
    private float footstepInterval = 0.5f;

    private float move;
    private float straffe;

    private bool isMoving;
    private float lastFootstepTime;
    private int lastFootstep;

    private bool pause;

    // Update is called once per frame
    void Update()
    {
        move = Input.GetAxis("Vertical");
        straffe = Input.GetAxis("Horizontal");

        Vector3 v = new Vector3(straffe, 0, move);
        // Capping the length at 1 keeps diagonal input from moving faster than straight input, so
        // speed is in units per second on any heading.
        v = Vector3.ClampMagnitude(v, 1) * speed * Time.deltaTime;

        transform.Translate(v);

        // Anything under 0.01 a second counts as standing still, so there are no footsteps while
        // only drifting.
        isMoving = v.magnitude > 0.01f * Time.deltaTime;
        if (isMoving && Time.time - lastFootstepTime > footstepInterval)
        {
            lastFootstepTime = Time.time;
            TriggerFootstepSound();
        }
    }

    private void TriggerFootstepSound()
    {
        // Steps cycle through the clips in order; on the odd half of every two seconds one clip is
        // skipped. With 3 clips, clip 0 goes to 2 instead of 1. Throws if the list is empty.
        int nextFootstep = (lastFootstep + 1) % footsteps.Count; // randomize a little
        if (Time.time % 2 > 1) nextFootstep = (nextFootstep + 1) % footsteps.Count;
        audioSource.PlayOneShot(footsteps[nextFootstep]);
        lastFootstep = nextFootstep;
    }
}
