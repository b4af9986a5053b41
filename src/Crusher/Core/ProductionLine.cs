namespace Crusher.Core
{
    /// <summary>
    /// The production line. Each upgrade improves its value by one step and doubles its own cost.
    /// </summary>
    public class ProductionLine
    {
        public float Speed = 1f;
        public int ToothCount = 4;
        public float ToothSize = 0.5f;
        public int ValueLevel;

        /// <summary>Income multiplier, a quarter more for each value level.</summary>
        public float ProductionValue => 1 + 0.25f * ValueLevel;

        public double SpeedUpgradeCost = 100;
        public double CountUpgradeCost = 150;
        public double ToothSizeCost = 200;
        public double ValueCost = 1000;

        public void UpgradeSpeed()
        {
            Speed += 0.5f;
            SpeedUpgradeCost *= 2;
        }

        public void UpgradeToothCount()
        {
            ToothCount++;
            CountUpgradeCost *= 2;
        }

        public void UpgradeToothSize()
        {
            ToothSize += 0.1f;
            ToothSizeCost *= 2;
        }

        public void UpgradeValueLevel()
        {
            ValueLevel++;
            ValueCost *= 2;
        }
    }
}
