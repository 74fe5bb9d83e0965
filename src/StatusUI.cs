using TMPro;
using UnityEngine;

/// <summary>
/// Redraws the status texts only when a GameManager value changes.
/// </summary>
public class StatusUI : MonoBehaviour
{
    [SerializeField] private TMP_Text healthLevelText;
    [SerializeField] private TMP_Text steminaText;
    [SerializeField] private TMP_Text dayText;
    [SerializeField] private TMP_Text suppliesText;


    private int healt = 0;
    private int stemina = 0;
    private int day = 0;
    private int supplies = 0;

    private int disposHealth;
    private int disposStemina;
    private int disposDay;
    private int disposSupplies;


    public void Update()
    {
        UpdateStatus();
    }

    public void UpdateStatus()
    {
        if (isChangValue())
        {
            healt = disposHealth;
            stemina = disposStemina;
            day = disposDay;
            supplies = disposSupplies;

            healthLevelText.text = healt.ToString() + " %";
            steminaText.text = stemina.ToString();
            dayText.text = day.ToString() + " Day";
            suppliesText.text = supplies.ToString();
        }
    }

    /// <summary>
    /// Caches the current values for UpdateStatus and reports whether any differ from the shown
    /// ones.
    /// </summary>
    private bool isChangValue()
    {
        disposHealth = GameManager.instance.health;
        disposStemina = GameManager.instance.stamina;
        disposDay = GameManager.instance.day;
        disposSupplies = GameManager.instance.supplies;

        return (healt != disposHealth || stemina != disposStemina
            || day != disposDay || supplies != disposSupplies);
    }
}
