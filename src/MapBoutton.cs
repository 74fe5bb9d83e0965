/*
 * Click target that toggles the map panel through GameManager.isMap, swapping the button sprite
 * and refreshing map data when opening. Update keeps panel visibility and sprite in line with
 * isMap when another script changes it.
 */
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Rendering;

public class MapBoutton : MonoBehaviour, IPointerClickHandler
{

    [SerializeField]
    private GameObject explorationPanel;

    [SerializeField]
    private ExplorationPanel explorationPanelCompenet;

    [SerializeField]
    private Sprite closeSprite;

    [SerializeField]
    private Sprite openSprite;

    [SerializeField]
    private SpriteRenderer currentSprite;

    public void Start()
    {
        // Replaces any inspector value with the component found on the assigned panel.
        explorationPanelCompenet = explorationPanel.GetComponent<ExplorationPanel>();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        ChangeAndAction();
    }

    public void ChangeAndAction()
    {
        // isMap decides the state; the panel is set from it after either branch.
        if (GameManager.instance.isMap)
        {
            GameManager.instance.isMap = false;
            currentSprite.sprite = closeSprite;


        }
        else
        {
            GameManager.instance.isMap = true;
            currentSprite.sprite = openSprite;
            // Refreshes only on open, so the rates shown match the current day.
            explorationPanelCompenet.UpdateMaps();

        }
        explorationPanel.SetActive(GameManager.instance.isMap);
    }

    public void Update()
    {
        // Panel and button sprite follow isMap changes made elsewhere, e.g. ExploreEnd closing the map.
        if (explorationPanel.activeSelf != GameManager.instance.isMap)
        {
            explorationPanel.SetActive(GameManager.instance.isMap);
            currentSprite.sprite = GameManager.instance.isMap ? openSprite : closeSprite;
        }
        
    }
}
