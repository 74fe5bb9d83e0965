/*
 * One map entry in the exploration panel. Hovering takes an InformationBoard from the pool,
 * parents it here, fills it from farmingMapData and moves it with the mouse each frame. Leaving
 * the entry, or an observer change, returns the board to the pool. SetMapData copies this map's
 * current danger and success rates and expected reward from GameManager into the model, and
 * UIFarmingMapModel turns the model into display strings.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;
using UnityEngine.UI;

public class UIFarmingMap : MonoBehaviour, IPointerExitHandler, IPointerEnterHandler, IListener
{

    public UIFarmingMapModel farmingMapData;

    public GameObject informationBoardPrefab;

    private GameObject informationBoard;

    public int PlayerMaskIndex;

    public void Start()
    {
        SetMapData();
    }

    public void Update()
    {
        if(informationBoard != null && Mouse.current != null)
        {
            Vector2 mousePos = Mouse.current.position.ReadValue();
            // The 10, 5 pixel offset keeps the board beside the cursor instead of under it.
            informationBoard.transform.position = mousePos + new Vector2(10, 5);
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        informationBoard = ObjectPoolManager.Instance.instantiatePool(informationBoardPrefab);
        // Parented under the map, so the board hides along with the panel.
        informationBoard.transform.SetParent(this.gameObject.transform);
        informationBoard.transform.position = eventData.position;
        //정보생성
        var information = informationBoard.GetComponent<InformationBoard>();
        if (information != null)
        {
            information.SetData(farmingMapData.GetUIData());
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (informationBoard == null)
        {
            return;
        }

        ResetInfo();
    }

    public void ResetInfo()
    {
        if (informationBoard == null)
        {
            return;
        }
        informationBoard.GetComponent<InformationBoard>().SelfRelease();
        // Cleared so Update stops moving a board that is back in the pool and may be reused
        // elsewhere.
        informationBoard = null;
    }

    public void SetMapData()
    {
        farmingMapData.dangerPercent = GameManager.instance.GetDangerRate(farmingMapData.MapIndex);
        farmingMapData.suppliePercent = GameManager.instance.GetSuccessRate(farmingMapData.MapIndex);

        int supplyReward = GameManager.instance.GetSupplyReward(farmingMapData.MapIndex);
        int augmentSupply = GameManager.instance.GetAugmentSupply(farmingMapData.MapIndex);

        // Example: on a 20% map with its even mask owned, 4 + 1 shows 5. PointScore is not
        // included, so the actual reward can be higher.
        farmingMapData.supplierCount = supplyReward + augmentSupply;
    }


    public void OnChange()
    {
        // An observer change, such as the day ending, drops any open hover board.
        ResetInfo();

    }
    public void ONQuiz()
    {
        GameManager.instance.OpenRandomQz();
    }


}

[System.Serializable]
public class UIFarmingMapModel
{
    public int MapIndex;

    public string MapName;
    public Sprite suppliesprite;
    public string Description;

    public float dangerPercent;
    public float suppliePercent;
    public float supplierCount;
    public float maskDropPercent;

    public BoardData GetUIData()
    {
        // Danger is rounded to a whole number for display (47.6 shows as 48). The success rate is
        // printed as stored, since it is always one of the five whole values.
        return new BoardData
        {
            title = MapName,
            suppliePercent = suppliePercent.ToString(),
            supplierCount = supplierCount.ToString(),
            dangerPercent = System.Math.Round(dangerPercent).ToString(),
            supplierImgae = suppliesprite,
            Description= Description
        };
    }
}
