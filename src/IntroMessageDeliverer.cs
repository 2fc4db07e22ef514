using UnityEngine;

public class IntroMessageDeliverer : MonoBehaviour
{
    [SerializeField]
    private float notificationDuration = 3f;

    [SerializeField]
    private string introMsg;

    private UIManager ui;

    // Start is called once before the first execution of Update after the MonoBehaviour is created
    void Start()
    {
        ui = FindObjectOfType<UIManager>();
    }

    // Update is called once per frame
    void Update()
    {
        // Done in Update rather than Start so the UIManager has set up its notification colours
        // first.
        if (!GameState.deliveredIntroMessage) {
            ui.GiveNotification(introMsg, notificationDuration);
            GameState.deliveredIntroMessage = true;
        }
    }
}
