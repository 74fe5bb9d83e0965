/*
 * Refreshes every assigned map entry from GameManager's current rates; MapBoutton calls it when
 * the map panel opens.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExplorationPanel : MonoBehaviour
{

    [SerializeField] public UIFarmingMap[] maps;

    public void UpdateMaps()
    {
        foreach (var map in maps)
        {
            map.SetMapData();
        }
    }

}
