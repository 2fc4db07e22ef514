using UnityEngine;

public class TextMessageTrigger : MonoBehaviour, ILookTrigger
{
    [SerializeField]
    private string message;

    private UIManager ui;

    // Start is called once before the first execution of Update after the MonoBehaviour is created
    void Start()
    {
        ui = FindObjectOfType<UIManager>();
    }

    public void Trigger()
    {
        // This is called every frame while in view; UIManager's rate limit and TextScroller's
        // active set keep it from restarting.
        ui.GiveNotification(message);
    }
}
