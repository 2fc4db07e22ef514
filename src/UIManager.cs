/*
 * Owns the watch and notebook canvases and the notification banner. The watch key toggles the
 * watch canvas, plays a sound and moves the WatchController. Opening the notebook hides the watch,
 * and MenuOpen reports whether either canvas is up. Notifications restore the banner colors and
 * pass the text to TextScroller, whose callback clears the banner after the duration.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;

public class UIManager : MonoBehaviour
{
    [SerializeField]
    private GameObject watchCanvas;
    [SerializeField]
    private GameObject notebookCanvas;
    [SerializeField]
    private Image notificationBackground;
    [SerializeField]
    private TextMeshProUGUI notificationText;

    [SerializeField]
    private KeyCode watchKey = KeyCode.Tab; // i18n moment

    private const float notifyInterval = 0.2f;

    private WatchController watch;
    private Color notificationColor;

    public AudioSource watchSource;
    public AudioClip watchSound;
    private float lastNotifyAttempt;

    public bool MenuOpen => watchCanvas.activeInHierarchy || notebookCanvas.activeInHierarchy;

    private void Start()
    {
        watchCanvas.SetActive(false);
        notebookCanvas.SetActive(false);
        watch = FindObjectOfType<WatchController>();
        notificationColor = notificationBackground.color;
        // Backdating the last attempt by a second lets a notification on the first frame pass the
        // 0.2 second gap.
        lastNotifyAttempt = Time.time - 1;

        // The banner is hidden by making it transparent, and GiveNotification restores the saved
        // color.
        HideNotification();
    }

    private void Update()
    {
        if (Input.GetKeyDown(watchKey)) {
            if (watchCanvas.activeInHierarchy) {
                DisableWatch();
            } else {
                EnableWatch();
            }
            watchSource.PlayOneShot(watchSound);
        }
    }

    public void OldCrime1Button()
    {
        SceneSwitcher.SwitchToOldCrime1();
    }

    public void OldCrime2Button()
    {
        SceneSwitcher.SwitchToOldCrime2();
    }

    public void CurrentCrimeButton()
    {
        SceneSwitcher.SwitchToCurrentCrime();
    }

    public void GiveNotification(string text)
    {
        GiveNotification(text, 2f);
    }

    public void GiveNotification(string text, float duration)
    {
        // Calls less than 0.2 seconds apart are dropped, and each dropped call also resets the
        // timer, so in a steady run of per-frame calls only the first gets through.
        if (Time.time - lastNotifyAttempt < notifyInterval) {
            lastNotifyAttempt = Time.time;
            return;
        }
        lastNotifyAttempt = Time.time;
        notificationBackground.color = notificationColor;
        notificationText.color = Color.white;
        // TextScroller ignores this while the banner is still typing an earlier message, so new
        // text never interrupts it.
        TextScroller.Scroll(text, notificationText, duration, HideNotification);
    }

    public void OpenNotebookButton()
    {
        // watch is null if no WatchController was found at Start, so calls on it are guarded.
        watch?.PutAway();
        watchCanvas.SetActive(false);
        notebookCanvas.SetActive(true);
    }

    public void CloseNotebookButton()
    {
        notebookCanvas.SetActive(false);
    }

    private void EnableWatch()
    {
        notebookCanvas.SetActive(false);
        watchCanvas.SetActive(true);
        watch?.TakeOut();
    }

    private void DisableWatch()
    {
        watchCanvas.SetActive(false);
        watch?.PutAway();
    }

    private void HideNotification()
    {
        notificationBackground.color = Color.clear;
        notificationText.color = Color.clear;
    }
}
