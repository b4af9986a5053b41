using TMPro;
using UnityEngine;

namespace Crusher.UI
{
    /// <summary>
    /// An upgrade button's labels: its current value and the cost of its next upgrade, which it also
    /// keeps as a number.
    /// </summary>
    public class UpgradeButton : MonoBehaviour
    {
        public TextMeshProUGUI descriptionPro;
        public TextMeshProUGUI cost;
        public double UpgradeCost;
    }
}
