/*
 * Runs the notebook's drag-and-drop answer puzzle in screen space. BeginDrag reparents an option
 * under dragParent, and Update makes it follow the mouse. A press on an answer slot drops it there
 * through RegisterFinishedDrag, and any other click sends it back to its Origin and
 * OriginalParent. FinishButton checks the first two slots and loads an ending.
 */
using System.Collections.Generic;
using UnityEngine;

public class NotebookManager : MonoBehaviour
{
    [SerializeField]
    private GameObject dragParent;

    [SerializeField]
    private List<NotebookAnswerSlot> answers;

    public NotebookOption Dragging { get; private set; }
    private Vector3 mouseOffset;

    /// <summary>
    /// Set on the frame a drag begins, so the same click that started it does not also cancel it in
    /// Update.
    /// </summary>
    private bool justStartedDrag;

    private UIManager ui;

    void Start()
    {
        ui = FindObjectOfType<UIManager>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Dragging && Input.GetMouseButtonDown(0) && !justStartedDrag) {
            ResetDrag();
        }

        if (Dragging != null) {
            Dragging.transform.position = GetMousePos() + mouseOffset;
        }
        justStartedDrag = false;
    }

    public void BeginDrag(NotebookOption item)
    {
        if (Dragging != null) {
            ResetDrag();
        }

        Dragging = item;
        // Keeps the grab point under the cursor: an item at (100,50) grabbed with the mouse at
        // (90,40) stores (10,10) and stays that far from the cursor.
        mouseOffset = item.transform.position - GetMousePos();
        // Passing true keeps the item where it is on screen while it moves under dragParent.
        item.gameObject.transform.SetParent(dragParent.transform, true);
        justStartedDrag = true;
    }

    public void RegisterFinishedDrag(NotebookOption item, NotebookAnswerSlot slot)
    {
        // A slot that already holds an option sends that option home first, so each slot holds at
        // most one.
        if (slot.current != null) {
            slot.current.gameObject.transform.position = slot.current.Origin;
            slot.current.gameObject.transform.SetParent(slot.current.OriginalParent.transform, true);
        }

        Dragging = null;

        item.transform.SetParent(slot.gameObject.transform, true);
        item.transform.localPosition = Vector3.zero;
        slot.current = item;
    }

    public void ResetAnswer(NotebookAnswerSlot answer)
    {
        answer.current.gameObject.transform.position = answer.current.Origin;
        answer.current.gameObject.transform.SetParent(answer.current.OriginalParent.transform, true);
        answer.current = null;
    }

    public void CloseButton()
    {
        ResetDrag();
        ui.CloseNotebookButton();
    }

    public void FinishButton()
    {
        NotebookOption p1 = answers[0].current;
        NotebookOption p2 = answers[1].current;

        // Both slots must be filled, or the button does nothing.
        if (!p1 || !p2) return;

        // Only option 1 in the first slot together with option 2 in the second wins.
        if (p1.answerTo == 1 && p2.answerTo == 2) {
            SceneSwitcher.SwitchToGoodEnding();
        } else {
            SceneSwitcher.SwitchToBadEnding();
        }
    }

    private void ResetDrag()
    {
        if (Dragging == null) return;
            
        Dragging.gameObject.transform.position = Dragging.Origin;
        Dragging.gameObject.transform.SetParent(Dragging.OriginalParent.transform, true);
        Dragging = null;
    }

    private Vector3 GetMousePos()
    {
        return Input.mousePosition;
    }

}
