/*
 * Slot that shows the worn mask. A dropped MaskDrag sets the matching sprite and passes its index
 * to GameManager, and an observer change resets the slot to Idle with index -1.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MaskDrop : MonoBehaviour, IDropHandler, IListener
{

    [SerializeField]
    private Sprite Idle;

    [SerializeField]
    private Sprite[] useMaskImageSet;

    public void OnChange()
    {
        GetComponent<Image>().sprite = Idle;
        GameManager.instance.PlayerOnMask(-1);
    }


    public void OnDrop(PointerEventData eventData)
    {
        // useMaskImageSet needs an entry for every mask index.
        GetComponent<Image>().sprite = useMaskImageSet[eventData.pointerDrag.GetComponent<MaskDrag>().index];
        GameManager.instance.PlayerOnMask(eventData.pointerDrag.GetComponent<MaskDrag>().index);
    }

}
