/*
 * Draggable mask icon whose index is its parent's sibling position, matching GameManager.isMask
 * and itemMask order. The icon follows the pointer, keeping the grab offset, and snaps back to its
 * start on release. MaskDrop handles the drop.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MaskDrag : MonoBehaviour, IBeginDragHandler, IEndDragHandler, IDragHandler
{

    Vector3 defaultPos;
    Vector3 offset;
    public int index;

    private void Start()
    {
        // The index follows hierarchy order, so reordering the parents changes which mask this
        // icon stands for.
        index = transform.parent.GetSiblingIndex();
        UpdateMask();
    }

    public void UpdateMask()
    {
        // Only the Image is toggled: the icon keeps its place, and a disabled Image gets no
        // raycasts, so an unowned mask cannot be dragged.
        if (!GameManager.instance.isMask[index])
        {
            GetComponent<Image>().enabled = false;
        }
        else
        {
            GetComponent<Image>().enabled = true;
        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        defaultPos = this.transform.position;

        Vector3 touchPos;
        RectTransformUtility.ScreenPointToWorldPointInRectangle(
            this.transform as RectTransform,
            eventData.position,
            eventData.pressEventCamera,
            out touchPos
        );

        // The offset keeps the grabbed point under the pointer instead of jumping the pivot to it.
        offset = this.transform.position - touchPos;

        // Turning raycasts off lets the pointer reach the MaskDrop under the icon while dragging.
        GetComponent<Image>().raycastTarget = false;
    }

    public void OnDrag(PointerEventData eventData)
    {
        Vector3 touchPos;
        RectTransformUtility.ScreenPointToWorldPointInRectangle(
            this.transform as RectTransform,
            eventData.position,
            eventData.pressEventCamera,
            out touchPos
        );

        transform.position = touchPos + offset;
    }

    public void OnEndDrag(PointerEventData eventData)
    {

        GetComponent<Image>().raycastTarget = true;
        transform.position = defaultPos;
    }
}
