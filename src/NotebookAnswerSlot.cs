using UnityEngine;
using UnityEngine.EventSystems;

public class NotebookAnswerSlot : MonoBehaviour, IPointerDownHandler
{
    /// <summary>
    /// Holds the option placed in this slot, or null when it is empty.
    /// </summary>
    public NotebookOption current;

    private NotebookManager manager;

    // Start is called once before the first execution of Update after the MonoBehaviour is created
    void Start()
    {
        manager = FindObjectOfType<NotebookManager>();
    }

    void IPointerDownHandler.OnPointerDown(PointerEventData eventData)
    {
        // A click with an option in hand drops it here; a click on a filled slot with nothing in
        // hand sends its option back.
        if (manager.Dragging) {
            manager.RegisterFinishedDrag(manager.Dragging, this);
        } else if (current != null) {
            manager.ResetAnswer(this);
        }
    }
}
