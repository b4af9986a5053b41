/*
 * Builds the ore list once at Start: it creates one prefab instance per available ore, parents it
 * to this object and tells it which ore to show.
 */
using UnityEngine;

namespace Crusher.UI
{
    public class OreSlot : MonoBehaviour
    {
        public GameObject oreSlotPrefab;

        void Start()
        {
            foreach (var availableOre in Core.Player.Instance.AllAvailableOres)
            {
                GameObject go = Instantiate(oreSlotPrefab, transform);
                var oreSlotSetUp = go.GetComponent<OreSlotSetUp>();
                oreSlotSetUp.currentOre = availableOre;
            }
        }
        
    }
}
