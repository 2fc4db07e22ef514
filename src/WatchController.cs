/*
 * Slides the watch model between its visible local position and a hidden spot below it. TakeOut
 * and PutAway set the target and restart the timer, and Update animates toward it for
 * translationTime seconds.
 */
using UnityEngine;

public class WatchController : MonoBehaviour
{
    [SerializeField]
    private GameObject watch;

    [SerializeField]
    private float translationDist = 0.3f;

    [SerializeField]
    private float translationTime = 0.5f;

    private Vector3 watchPos;
    private Vector3 concealedPos;

    private float transitionStartTime;

    private Vector3 currentTarget;

    private void Start()
    {
        watchPos = watch.transform.localPosition;

        // The hidden spot lies translationDist along the watch's down direction, so with 0.3 it
        // sits 0.3 units lower.
        concealedPos = watchPos + watch.transform.up * -translationDist;
        currentTarget = concealedPos;

        watch.transform.localPosition = concealedPos;
    }

    private void Update()
    {
        if (Time.time - transitionStartTime < translationTime) {
            // Each frame moves from the current position by a growing fraction of the remaining
            // way, so most of the motion happens early.
            watch.transform.localPosition = Vector3.Slerp(watch.transform.localPosition, currentTarget, (Time.time - transitionStartTime) / translationTime);
        }
    }

    public void PutAway()
    {
        currentTarget = concealedPos;
        transitionStartTime = Time.time;
    }

    public void TakeOut()
    {
        currentTarget = watchPos;
        transitionStartTime = Time.time;
    }
}
