/*
 * Layers music stems as separate AudioSources that play in step. Start adds the start clips, and
 * DynamicAudio adds more later. Each stem is cloned from audioPrefab under this object and seeked
 * to the first source's sample position.
 */
using System.Collections.Generic;
using UnityEngine;

public class RoomAudio : MonoBehaviour
{
    [SerializeField]
    private AudioSource audioPrefab;

    [SerializeField]
    private List<AudioClip> startClips;

    private List<AudioSource> audioSources;
    
    private const float fadeInDuration = 0.8f;


    void Start()
    {
        audioSources = new List<AudioSource>();

        foreach (AudioClip clip in startClips) {
            AddStem(clip);
        }
    }

    public void AddStem(AudioClip audio)
    {
        int timeSamples = 0;
        // The first source is the timing reference, and with no sources yet the stem starts at
        // sample 0.
        if (audioSources.Count > 0) {
            timeSamples = audioSources[0].timeSamples;
        }

        AudioSource newSource = Instantiate(audioPrefab, transform, false);
        newSource.clip = audio;
        newSource.timeSamples = timeSamples;
        newSource.Play();

        audioSources.Add(newSource);

        // Only stems that join a running mix fade in, and stems starting at sample 0 play at once
        // at the prefab's volume.
        if (timeSamples > 0) {
            StartCoroutine(FadeInCoroutine(newSource, fadeInDuration));
        }
    }

    private System.Collections.IEnumerator FadeInCoroutine(AudioSource source, float duration)
    {
        float start = Time.time;
        float targetVolume = source.volume;
        source.volume = 0f;

        while (Time.time - start < duration) {
            // The ramp is linear: with duration 0.8 and a target of 1, the volume is 0.5 at 0.4
            // seconds.
            source.volume = targetVolume * (Time.time - start) / duration;
            yield return null;
        }

        source.volume = targetVolume;
    }
}
