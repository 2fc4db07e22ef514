/*
 * Forwards a pointer press to the first NotebookOption on this object or its children, if there is
 * one.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class NotebookOptionHolder : MonoBehaviour, IPointerDownHandler
{
    void IPointerDownHandler.OnPointerDown(PointerEventData eventData)
    {
        NotebookOption option = GetComponentInChildren<NotebookOption>();
        option?.HandlePointerDown();
    }
}
