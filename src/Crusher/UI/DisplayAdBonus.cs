/*
 * Shows the ad bonus multiplier and its remaining time in a TextMeshPro label. The label refreshes
 * every half second while the bonus is above 1 and is cleared otherwise. GetTimeText is public and
 * static, so it formats a count of seconds without needing an instance.
 */
using System.Collections;
using Crusher.Core;
using TMPro;
using UnityEngine;

namespace Crusher.UI
{
    public class DisplayAdBonus : MonoBehaviour
    {
        private TextMeshProUGUI currentText;

        void Start()
        {
            currentText = GetComponent<TextMeshProUGUI>();
            StartCoroutine(Display());
        }

        /// <summary>
        /// Picks a format by size: 3725 gives hours 1, minutes floor(125 / 60) = 2 and seconds 5,
        /// so "01:02:05"; 75 gives "01:15"; a value under one second, such as 0.5, is shown with
        /// two decimals.
        /// </summary>
        public static string GetTimeText(float time)
        {
            var hours = Mathf.Floor(time / 3600);
            var minutes = Mathf.Floor((time - hours * 3600) / 60).ToString("00");
            // Floor cuts the fraction, so 59.6 shows as "59".
            var sec = Mathf.Floor(time % 60);
            var seconds = sec.ToString("00");
            
            if (hours > 0)
            {
                return string.Format("{0}:{1}:{2}", hours.ToString("00"), minutes, seconds);
            }

            // From one second up, whole minutes such as 120 included, the mm:ss form is used.
            if (time >= 1)
            {
                return string.Format("{0}:{1}", minutes, seconds);
            }

            return string.Format("{0:N2}", time);
        }

        private IEnumerator Display()
        {
            while (true)
            {
                // A bonus of exactly 1 counts as no bonus and empties the label.
                if (Player.Instance.AdBonus > 1)
                {
                    currentText.text = string.Format("Ad Bonus\r\n<size=125%><color=\"green\"><b>x{0}</b>\r\n" +
                                                     "<color=\"white\"><size=70%>{1}", 
                                                     Player.Instance.AdBonus.ToString(), 
                                                     GetTimeText(Player.Instance.AdRemainingTime));
                    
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
