/*
 * Pooled hover panel that shows one map's name, danger and success percentages, reward count,
 * sprite and description. UIFarmingMap fills it from a BoardData and returns it to
 * ObjectPoolManager when the pointer leaves.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class InformationBoard : MonoBehaviour
{
    [SerializeField] public TMP_Text title;
    [SerializeField] public TMP_Text dangerPercent;
    [SerializeField] public TMP_Text suppliePercent;
    [SerializeField] public TMP_Text supplierCount;
    [SerializeField] public TMP_Text description;
    [SerializeField] public Image supplierImgae;

    public void SetData(BoardData data)
    {
        title.text = data.title;
        // Values arrive as ready-made strings, so only the percent sign is appended here.
        dangerPercent.text = data.dangerPercent + "%";
        suppliePercent.text = data.suppliePercent + "%";
        supplierCount.text = data.supplierCount;
        supplierImgae.sprite = data.supplierImgae;
        description.text = data.Description;

    }

    public void SelfRelease()
    {
        // Released under the GameObject's name, which the pool set to the prefab name when it
        // created the copy.
        ObjectPoolManager.Instance.Release(this.gameObject);
    }
}

public class BoardData
{
    public string title;
    public string dangerPercent;
    public string suppliePercent;
    public string supplierCount;
    public string Description;
    public Sprite supplierImgae;
}
