/*
 * Drives six upgrade buttons, three for the generator and three for the press, all backed by the
 * player's Generator. Each button has a Display method and an Upgrade handler. The Display method
 * writes the current value, the compact cost and the cost the button carries on its UpgradeButton.
 * The Upgrade handler asks the player to buy the upgrade and, on success, redraws only that
 * button. Awake publishes the instance statically so other code can call DisplayAll to redraw all
 * six at once.
 */
using Crusher.Core;
using UnityEngine;
using UnityEngine.UI;

namespace Crusher.UI
{
    public class GeneratorBonusPanel : MonoBehaviour
    {
        public Button generatorSpeed;
        public Button generatorCount;
        public Button generatorGravity;

        public Button pressTime;
        public Button pressRegen;
        public Button pressSpeed;

        /// <summary>
        /// Holds the most recently awakened panel; if there is more than one panel, earlier ones
        /// are no longer reachable through this field.
        /// </summary>
        public static GeneratorBonusPanel Instance;

        private void Awake()
        {
            Instance = this;
        }

        /// <summary>
        /// Listeners are added in Start, after Awake has set Instance, and the first DisplayAll
        /// fills every button before any click can arrive.
        /// </summary>
        void Start()
        {
            generatorSpeed.onClick.AddListener(UpgradeGeneratorSpeed);
            generatorCount.onClick.AddListener(UpgradeGeneratorCount);
            generatorGravity.onClick.AddListener(UpgradeGeneratorGravity);
            
            pressTime.onClick.AddListener(UpgradePressTime);
            pressRegen.onClick.AddListener(UpgradePressRegen);
            pressSpeed.onClick.AddListener(UpgradePressSpeed);
            
            DisplayAll();
        }

        public void DisplayAll()
        {
            DisplayGeneratorSpeed();
            DisplayGeneratorCount();
            DisplayGravity();
            
            DisplayPressTime();
            DisplayPressRegenTime();
            DisplayPressSpeed();
            
        }
        
        /// <summary>
        /// Converts the generator speed into a rate per minute, so a Speed of 2 shows "30 /min".
        /// The "0.##" format keeps at most two decimals and drops trailing zeros.
        /// </summary>
        private void DisplayGeneratorSpeed()
        {
            UpgradeButton component = generatorSpeed.GetComponent<UpgradeButton>();
            component.descriptionPro.text = $"{(60 / Player.Instance.Generator.Speed).ToString("0.##")}<size=70%> /min";
            component.cost.text = Player.Instance.Generator.SpeedUpgradeCost.Compact();
            // UpgradeCost is stored on the button as well as shown, but the purchase handlers read
            // the cost from Generator again.
            component.UpgradeCost = Player.Instance.Generator.SpeedUpgradeCost;
        }
        
        private void DisplayGeneratorCount()
        {
            UpgradeButton component = generatorCount.GetComponent<UpgradeButton>();
            component.descriptionPro.text = $"{Player.Instance.Generator.MaxCount.ToString()}";
            component.cost.text = Player.Instance.Generator.CountUpgradeCost.Compact();
            component.UpgradeCost = Player.Instance.Generator.CountUpgradeCost;
        }

        private void DisplayGravity()
        {
            UpgradeButton component = generatorGravity.GetComponent<UpgradeButton>();
            // Gravity is shown as a multiple of 9.81, so 2 shows "19.62", and the line break puts
            // the unit on its own line.
            component.descriptionPro.text = $"{(9.81f * Player.Instance.Generator.Gravity).ToString("0.##")}\n<size=70%> m/s2";
            component.cost.text = Player.Instance.Generator.GravityUpgradeCost.Compact();
            component.UpgradeCost = Player.Instance.Generator.GravityUpgradeCost;
        }

        private void DisplayPressTime()
        {
            UpgradeButton component = pressTime.GetComponent<UpgradeButton>();
            component.descriptionPro.text = $"{(Player.Instance.Generator.PressTime).ToString("0.##")}<size=70%>s";
            component.cost.text = Player.Instance.Generator.PressTimeUpgradeCost.Compact();
            component.UpgradeCost = Player.Instance.Generator.PressTimeUpgradeCost;
        }
        
        private void DisplayPressRegenTime()
        {
            UpgradeButton component = pressRegen.GetComponent<UpgradeButton>();
            // PressRegen is scaled by 60 to give a per-minute figure, so 0.5 shows "30"; the inner
            // "0.##" call has already produced the text that the outer format receives.
            component.descriptionPro.text = $"{string.Format("{0:#,0.00}", (Player.Instance.Generator.PressRegen * 60).ToString("0.##"))}\n<size=70%> s/min";
            component.cost.text = Player.Instance.Generator.PressRegenUpgradeCost.Compact();
            component.UpgradeCost = Player.Instance.Generator.PressRegenUpgradeCost;
        }
        
        private void DisplayPressSpeed()
        {
            UpgradeButton component = pressSpeed.GetComponent<UpgradeButton>();
            component.descriptionPro.text = $"{(Player.Instance.Generator.PressSpeed).ToString("0.##")}<size=70%>m/s";
            component.cost.text = Player.Instance.Generator.PressSpeedUpgradeCost.Compact();
            component.UpgradeCost = Player.Instance.Generator.PressSpeedUpgradeCost;
        }

        /// <summary>
        /// The cost is read when the arguments are evaluated, before BuyElement runs the upgrade
        /// delegate, so the price passed is the one in force before the upgrade. Only a true result
        /// redraws this button; a failed purchase leaves it unchanged. The other five Upgrade
        /// handlers follow the same pattern.
        /// </summary>
        private void UpgradeGeneratorSpeed()
        {
            bool success = Player.Instance.BuyElement(Player.Instance.Generator.SpeedUpgradeCost, Player.Instance.Generator.UpgradeSpeed);
            
            if (success)
            {
                DisplayGeneratorSpeed();
            }
        }
        
        private void UpgradeGeneratorCount()
        {
            bool success = Player.Instance.BuyElement(Player.Instance.Generator.CountUpgradeCost, Player.Instance.Generator.UpgradeMaxCount);
            
            if (success)
            {
                DisplayGeneratorCount();
            }
        }
        
        private void UpgradeGeneratorGravity()
        {
            bool success = Player.Instance.BuyElement(Player.Instance.Generator.GravityUpgradeCost, Player.Instance.Generator.UpgradeGravity);
            
            if (success)
            {
                DisplayGravity();
            }
        }

        private void UpgradePressTime()
        {
            bool success = Player.Instance.BuyElement(Player.Instance.Generator.PressTimeUpgradeCost, Player.Instance.Generator.UpgradePressTime);
            
            if (success)
            {
                DisplayPressTime();
            }
        }
        
        private void UpgradePressRegen()
        {
            bool success = Player.Instance.BuyElement(Player.Instance.Generator.PressRegenUpgradeCost, Player.Instance.Generator.UpgradePressRegen);
            
            if (success)
            {
                DisplayPressRegenTime();
            }
        }

        private void UpgradePressSpeed()
        {
            bool success = Player.Instance.BuyElement(Player.Instance.Generator.PressSpeedUpgradeCost, Player.Instance.Generator.UpgradePressSpeed);
            
            if (success)
            {
                DisplayPressSpeed();
            }
        }
    }
}
