using UnityEngine;

namespace Crusher.UI
{
    /// <summary>
    /// One slot of the ore list, holding its ore.
    /// </summary>
    public class OreSlotSetUp : MonoBehaviour
    {
        public Ore currentOre;
    }
}
