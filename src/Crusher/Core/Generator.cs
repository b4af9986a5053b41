/*
 * Keeps the generator's and the press's values, each with the price of its next upgrade. An
 * Upgrade method moves one value a step and doubles its price without touching money, which a
 * caller such as Player.BuyElement takes first.
 */
namespace Crusher.Core
{
    /// <summary>
    /// The ore generator and the press. Each upgrade improves its value by one step and doubles its
    /// own cost.
    /// </summary>
    public class Generator
    {
        /// <summary>Seconds a spawn.</summary>
        public float Speed = 2f;
        public int MaxCount = 5;
        /// <summary>Times Earth's gravity.</summary>
        public float Gravity = 1f;
        public float PressTime = 1f;
        public float PressRegen = 0.5f;
        public float PressSpeed = 1f;

        public double SpeedUpgradeCost = 100;
        public double CountUpgradeCost = 150;
        public double GravityUpgradeCost = 200;
        public double PressTimeUpgradeCost = 500;
        public double PressRegenUpgradeCost = 500;
        public double PressSpeedUpgradeCost = 500;

        public void UpgradeSpeed()
        {
            // Seconds per spawn shrink by a tenth each time: 2, 1.8, 1.62, and never reach zero.
            Speed *= 0.9f;
            // Prices double: 100, 200, 400, so after n upgrades the price is 100 times 2 to the n.
            SpeedUpgradeCost *= 2;
        }

        public void UpgradeMaxCount()
        {
            MaxCount++;
            CountUpgradeCost *= 2;
        }

        public void UpgradeGravity()
        {
            Gravity += 0.5f;
            GravityUpgradeCost *= 2;
        }

        public void UpgradePressTime()
        {
            PressTime += 0.5f;
            PressTimeUpgradeCost *= 2;
        }

        public void UpgradePressRegen()
        {
            PressRegen += 0.1f;
            PressRegenUpgradeCost *= 2;
        }

        public void UpgradePressSpeed()
        {
            PressSpeed += 0.5f;
            PressSpeedUpgradeCost *= 2;
        }
    }
}
