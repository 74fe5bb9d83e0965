/*
 * Tracks the interactable whose trigger the player last entered and calls its Interact when
 * OnButton fires while one is in range.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public interface IInteractEntity
{
    void Interact(GameObject interactor);
}

public class Player_Interaction : MonoBehaviour
{
    bool isInteracting = false;
    Collider other;

    void Start()
    {
        
    }

    void Update()
    {
        
    }

    public void OnButton()
    {
        // Before any trigger entry, other is unset; this flag guards the call.
        if (isInteracting == false)
            return;

        other.GetComponent<IInteractEntity>().Interact(this.gameObject);
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.GetComponent<IInteractEntity>() != null)
        {
            // Only the most recently entered interactable is kept.
            this.other = other;
            isInteracting = true;
        }
    }
    
    private void OnTriggerExit(Collider other)
    {
        if (other.GetComponent<IInteractEntity>() != null)
        {
            isInteracting = false;
        }
    }
}
