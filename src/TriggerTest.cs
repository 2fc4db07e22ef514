using UnityEngine;

public class TriggerTest : MonoBehaviour, ILookTrigger
{
    private bool lookedAt;

    [SerializeField]
    private Material activated;

    private Material normalMat;

    public void Trigger()
    {
        lookedAt = true;
    }

    // Start is called once before the first execution of Update after the MonoBehaviour is created
    void Start()
    {
        normalMat = GetComponent<Renderer>().material;
    }

    // Update is called once per frame
    void Update()
    {
        // Fetched every frame; the look flag is cleared after use so the highlight only lasts
        // while in view.
        Renderer renderer = GetComponent<Renderer>();

        if (lookedAt) {
            renderer.material = activated;
        } else {
            renderer.material = normalMat;
        }
        lookedAt = false;
    }
}
