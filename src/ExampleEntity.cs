/*
 * Interactable that exposes an inspector-set prompt string and enable flag through read-only
 * properties; Player_Interaction calls Interact when its button is pressed in range.
 */
using UnityEngine;

public class ExampleEntity : MonoBehaviour, IInteractEntity
{
    [Header("인터랙션 설정")]
    [SerializeField] private string _prompt = "조사하기";
    [SerializeField] private bool _canInteract = true;

    public string InteractionPrompt => _prompt;
    public bool CanInteract => _canInteract;

    public void Interact(GameObject interactor)
    {

    }

    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
