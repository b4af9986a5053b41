/*
 * Every half second, finds the ore that comes after the player's last unlocked one and shows the
 * new-ore mark once enough has been crushed to unlock it.
 */
using System.Collections;
using UnityEngine;

namespace Crusher.UI
{
    public class NewOreMark : MonoBehaviour
    {
        public GameObject newOreMark;

        void Start()
        {
            StartCoroutine(CheckNewOre());
        }

        private IEnumerator CheckNewOre()
        {
            while (true)
            {
                Core.Player player = Core.Player.Instance;
                Ore lastUnlocked = player.LastUnlockedOre;
                int lastIndex = player.AllAvailableOres.IndexOf(lastUnlocked);

                // Once the last ore is unlocked nothing is left to flag: the mark hides and polling
                // stops for good.
                if (lastIndex == player.AllAvailableOres.Count - 1)
                {
                    newOreMark.SetActive(false);
                    break;
                }

                // The break above ensures lastIndex + 1 is still inside the list here.
                Ore nextOre = player.AllAvailableOres[lastIndex + 1];

                // The requirement is in tons times 1000, so requiredTons 3 needs a crushedAmount
                // of at least 3000.
                newOreMark.SetActive(player.crushedAmount >= nextOre.requiredTons * 1000L);

                yield return new WaitForSeconds(.5f);
            }
        }
    }
}
