using UnityEngine;

public class MouseCamLook : MonoBehaviour
{
    [SerializeField]
    private float sensitivity = 4f;

    [SerializeField]
    private float smoothing = 1f;

    [SerializeField]
    private GameObject character;

    private bool paused;

    private UIManager ui;

    private Vector2 mouseLook;
    private Vector2 smoothV;

    // Start is called once before the first execution of Update after the MonoBehaviour is created
    void Start()
    {
        Cursor.lockState = CursorLockMode.Locked;
        character = transform.parent.gameObject;

        ui = FindObjectOfType<UIManager>();
        if (ui == null) {
            Debug.LogError("UIManager not found.");
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Mouse look is off while the watch or the notebook is open, and the cursor is freed for
        // clicking.
        paused = ui && ui.MenuOpen;

        if (paused) {
            Cursor.lockState = CursorLockMode.None;
            // Clearing the smoothed speed stops the view from drifting on after the menu closes.
            smoothV = Vector2.zero;
        } else {
            Cursor.lockState = CursorLockMode.Locked;

                        // get raw delta mouse movement, easier for 1:1 mouse movement
            var delta = new Vector2(Input.GetAxisRaw("Mouse X"), Input.GetAxisRaw("Mouse Y"));

            // get scaled by sensitivity
            delta = Vector2.Scale(delta, new Vector2(sensitivity * smoothing, sensitivity * smoothing));

            // lerp the mouse movement speed for smoothness
            smoothV.x = Mathf.Lerp(smoothV.x, delta.x, 1f / smoothing);
            // A lerp factor of 1 / smoothing means 1 applies the input at once, and 2 moves
            // halfway each frame.
            smoothV.y = Mathf.Lerp(smoothV.y, delta.y, 1f / smoothing);

            // add to the final mouse look
            mouseLook += smoothV;

            // clamp vertical rotation
            mouseLook.y = Mathf.Clamp(mouseLook.y, -90f, 90f);

            // rotate local movement (vertical)
            transform.localRotation = Quaternion.AngleAxis(-mouseLook.y, Vector3.right);

            // rotate character (horizontal)
            character.transform.localRotation = Quaternion.AngleAxis(mouseLook.x, character.transform.up);
        }
    }
}
