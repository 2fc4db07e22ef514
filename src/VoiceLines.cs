/*
 * Plays its voice clip once at Start through the AudioSource on this object, replacing whatever
 * voiceSource was assigned.
 */
using UnityEngine;

public class VoiceLines : MonoBehaviour
{
    public AudioSource voiceSource;
    public AudioClip voiceClip;
    public float time = 2.0f;

    void Start()
    {
        voiceSource = gameObject.GetComponent<AudioSource>();
        voiceSource.PlayOneShot(voiceClip);
    }
 
}
