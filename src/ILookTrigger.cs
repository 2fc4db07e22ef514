/*
 * Contract for objects that react on each frame a look raycast hits them.
 */
using UnityEngine;

public interface ILookTrigger
{
    void Trigger();
}
