/*
 * Types text into a TextMeshProUGUI one character at a time, waits callbackDelay seconds, then
 * runs a callback. The coroutine runs on the text component itself. A static set of busy
 * components turns a second Scroll on the same one into a no-op until the first finishes or is
 * cancelled.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public static class TextScroller
{
    private static HashSet<TextMeshProUGUI> active;

    private const float timePerLetter = 0.04f;

    public static void Scroll(string text, TextMeshProUGUI textMesh, float callbackDelay, System.Action callback)
    {
        if (active == null) active = new HashSet<TextMeshProUGUI>();
        
        // A request for a component that is still scrolling or waiting is dropped, not queued.
        if (active.Contains(textMesh)) return;

        active.Add(textMesh);
        
        textMesh.StartCoroutine(ScrollCoroutine(text, textMesh, callbackDelay, callback));
    }

    private static IEnumerator ScrollCoroutine(string text, TextMeshProUGUI textMesh, float callbackDelay, System.Action callback) {
        float lastLetter = Time.time;
        int currentChar = 0;
    
        textMesh.text = "";
        while (currentChar < text.Length) {
            // At most one character is added per frame, so at 10 frames per second typing slows to
            // one character per 0.1 seconds.
            if (Time.time - lastLetter > timePerLetter) {
                if (textMesh.gameObject == null) {
                    Cancel(textMesh);
                }

                textMesh.text += text[currentChar++];
                lastLetter = Time.time;
            }
            yield return null;
        }

        float waitStart = Time.time;
        while (Time.time - waitStart < callbackDelay) {
            if (textMesh.gameObject == null) {
                Cancel(textMesh);
            }
             yield return null;
        }

        if (textMesh.gameObject == null) {
            Cancel(textMesh);
        }
        
        // The component is freed before the callback runs, so the callback can start a new scroll
        // on it.
        active.Remove(textMesh);
        callback?.Invoke();
    }

    private static void Cancel(TextMeshProUGUI textMesh) {
        if (active.Contains(textMesh)) active.Remove(textMesh);
        textMesh.StopAllCoroutines();
    }
}
