/*
 * Shows the wheel's turbo power as a multiplier in a TextMeshPro label every half second while
 * turbo is active, and empties the label when it is not.
 */
using System.Collections;
using Crusher.Core;
using TMPro;
using UnityEngine;

namespace Crusher.UI
{
    public class DisplayTurboBonus : MonoBehaviour
    {
        private TextMeshProUGUI currentText;

        void Start()
        {
            currentText = GetComponent<TextMeshProUGUI>();
            StartCoroutine(Display());
        }

        private IEnumerator Display()
        {
            while (true)
            {
                if (Player.Instance.TurboActive)
                {
                    currentText.text = string.Format("Turbo Bonus\r\n<size=125%><color=\"green\"><b>x{0}</b>\r\n" ,
                        string.Format("{0:#,0.00}",  Player.Instance.Wheel.TurboPower));
                }
                else
                {
                    currentText.text = string.Empty;
                }
                yield return new WaitForSeconds(0.5f);
            }
        }
    }
}
