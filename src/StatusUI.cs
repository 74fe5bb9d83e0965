/*
 * Mirrors GameManager's health, stamina, day and supplies into text labels. It polls every frame
 * but rewrites the labels only when a value differs from the last one shown.
 */
using TMPro;
using UnityEngine;

public class StatusUI : MonoBehaviour
{
    [SerializeField] private TMP_Text healthLevelText;
    [SerializeField] private TMP_Text steminaText;
    [SerializeField] private TMP_Text dayText;
    [SerializeField] private TMP_Text suppliesText;


    /// <summary>
    /// Last displayed values; because they start at 0, the first frame writes the labels unless
    /// every stat is 0.
    /// </summary>
    private int health = 0;
    private int stamina = 0;
    private int day = 0;
    private int supplies = 0;

    private int currentHealth;
    private int currentStamina;
    private int currentDay;
    private int currentSupplies;


    public void Update()
    {
        UpdateStatus();
    }

    public void UpdateStatus()
    {
        if (isValueChanged())
        {
            health = currentHealth;
            stamina = currentStamina;
            day = currentDay;
            supplies = currentSupplies;

            // Shown with a percent sign, though health is not capped at 100.
            healthLevelText.text = health.ToString() + " %";
            steminaText.text = stamina.ToString();
            dayText.text = day.ToString() + " Day";
            suppliesText.text = supplies.ToString();
        }
    }

    /// <summary>
    /// Besides comparing, this loads the fresh values into the current fields, so it must run
    /// before UpdateStatus copies them.
    /// </summary>
    private bool isValueChanged()
    {
        currentHealth = GameManager.instance.health;
        currentStamina = GameManager.instance.stamina;
        currentDay = GameManager.instance.day;
        currentSupplies = GameManager.instance.supplies;

        return (health != currentHealth || stamina != currentStamina
            || day != currentDay || supplies != currentSupplies);
    }
}
