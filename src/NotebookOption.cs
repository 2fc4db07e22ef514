/*
 * Records a draggable option's starting position and parent at Start so the manager can return it
 * there, and passes presses to NotebookManager.BeginDrag.
 */
using UnityEngine;

public class NotebookOption : MonoBehaviour
{
    public Vector3 Origin { get; private set; }
    public GameObject OriginalParent { get; private set; }

    public int answerTo;

    private NotebookManager manager;

    void Start()
    {
        manager = FindObjectOfType<NotebookManager>();
        Origin = transform.position;
        OriginalParent = transform.parent.gameObject;
    }

    public void HandlePointerDown()
    {
        manager.BeginDrag(this);
    }
}
