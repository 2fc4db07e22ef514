using UnityEngine;

public class DynamicAudio : MonoBehaviour
{
    public AudioClip clip;
    private bool clueFound;
    private RoomAudio roomAudio;
    // Start is called once before the first execution of Update after the MonoBehaviour is created
    void Start()
    {
        clueFound = false;
        roomAudio = FindObjectOfType<RoomAudio>();
    }

    void OnTriggerEnter(Collider other)
    {
        // Each trigger adds its stem only once, even if the player walks back in.
        if (clueFound) return;
        if (!other.gameObject.CompareTag("Player")) return;

        clueFound = true;
        StartInstrument();
        
    }

    private void StartInstrument()
    {
        // Needs a RoomAudio in the scene, found in Start.
        roomAudio.AddStem(clip);
    }
}
