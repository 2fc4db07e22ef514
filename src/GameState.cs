/*
 * Keeps one static flag, shared across scenes, recording whether the intro notification has been
 * delivered.
 */
using UnityEngine;

public static class GameState
{
    public static bool deliveredIntroMessage = false;
}
