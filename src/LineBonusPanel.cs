/*
 * Drives four production line upgrade buttons (speed, tooth count, tooth size and value) from the
 * player's ProductionLine. Each has a Display method that writes the current value, the compact
 * cost and the UpgradeCost on its UpgradeButton. Each also has an Upgrade handler that buys
 * through BuyElement and redraws that button only when the purchase succeeds. Instance is set in
 * Awake so other code can call DisplayAll.
 */
using Crusher;
using Crusher.Core;
using Crusher.UI;
using UnityEngine;
using UnityEngine.UI;

public class LineBonusPanel : MonoBehaviour
{
    public Button lineSpeed;
    public Button lineToothCount;
    public Button lineToothSize;

    public Button lineValue;

    public static LineBonusPanel Instance;

    private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Start runs after Awake, so the listeners and the first full redraw happen once Instance is
    /// set.
    /// </summary>
    void Start()
    {
        lineSpeed.onClick.AddListener(UpgradeLineSpeed);
        lineToothCount.onClick.AddListener(UpgradeLineToothCount);
        lineToothSize.onClick.AddListener(UpgradeLineToothSize);
        lineValue.onClick.AddListener(UpgradeLineValue);
        
        DisplayAll();
    }

    public void DisplayAll()
    {
        DisplayLineSpeed();
        DisplayToothCount();
        DisplayToothSize();
        DisplayLineSpeed();
        DisplayLineValue();
    }

    private void DisplayLineSpeed()
    {
        UpgradeButton component = lineSpeed.GetComponent<UpgradeButton>();
        // The "0.##" format keeps at most two decimals and drops trailing zeros, so 1.256 shows
        // "1.26" and 2.0 shows "2".
        component.descriptionPro.text = $"{Player.Instance.ProductionLine.Speed.ToString("0.##")}<size=70%> m/s";
        component.cost.text = $"{Player.Instance.ProductionLine.SpeedUpgradeCost.Compact()}";
        component.UpgradeCost = Player.Instance.ProductionLine.SpeedUpgradeCost;
    }
    
    private void DisplayToothCount()
    {
        UpgradeButton component = lineToothCount.GetComponent<UpgradeButton>();
        // ToothCount is shown as it is, with no unit or format.
        component.descriptionPro.text = $"{Player.Instance.ProductionLine.ToothCount}";
        component.cost.text = $"{Player.Instance.ProductionLine.CountUpgradeCost.Compact()}";
        component.UpgradeCost = Player.Instance.ProductionLine.CountUpgradeCost;
    }
    
    private void DisplayToothSize()
    {
        UpgradeButton component = lineToothSize.GetComponent<UpgradeButton>();
        component.descriptionPro.text = $"{Player.Instance.ProductionLine.ToothSize.ToString("0.##")}<size=70%> m";
        component.cost.text = $"{Player.Instance.ProductionLine.ToothSizeCost.Compact()}";
        component.UpgradeCost = Player.Instance.ProductionLine.ToothSizeCost;
    }

    private void DisplayLineValue()
    {
        UpgradeButton component = lineValue.GetComponent<UpgradeButton>();
        // The value reads as a multiplier, so a ProductionValue of 1.5 shows "x1.5".
        component.descriptionPro.text = $"x{Player.Instance.ProductionLine.ProductionValue.ToString("0.##")}";
        component.cost.text = $"{Player.Instance.ProductionLine.ValueCost.Compact()}";
        component.UpgradeCost = Player.Instance.ProductionLine.ValueCost;
    }

    private void UpgradeLineSpeed()
    {
        // Arguments are evaluated first, so the cost passed is the one in force before
        // UpgradeSpeed runs; a false result leaves the button unchanged. The three other handlers
        // follow this pattern with their own cost and method.
        bool success = Player.Instance.BuyElement(Player.Instance.ProductionLine.SpeedUpgradeCost, Player.Instance.ProductionLine.UpgradeSpeed);

        if (success)
        {
            DisplayLineSpeed();
        }
    }

    private void UpgradeLineToothCount()
    {
        bool success = Player.Instance.BuyElement(Player.Instance.ProductionLine.CountUpgradeCost, Player.Instance.ProductionLine.UpgradeToothCount);

        if (success)
        {
            DisplayToothCount();
        }
    }
    
    private void UpgradeLineToothSize()
    {
        bool success = Player.Instance.BuyElement(Player.Instance.ProductionLine.ToothSizeCost, Player.Instance.ProductionLine.UpgradeToothSize);

        if (success)
        {
            DisplayToothSize();
        }
    }
    
    private void UpgradeLineValue()
    {
        bool success = Player.Instance.BuyElement(Player.Instance.ProductionLine.ValueCost, Player.Instance.ProductionLine.UpgradeValueLevel);

        if (success)
        {
            DisplayLineValue();
        }
    }
    
}
