using GoogleMobileAds.Api;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Crusher.UI {
    public class AdsButtonScript : MonoBehaviour {
        Button adsButton;

        // Start is called before the first frame update
        void Start() {
            adsButton = GetComponent<Button>();
            // Starts disabled; the polling coroutine enables it once an interstitial reports
            // loaded, within about 2.5 seconds.
            adsButton.interactable = false;
            adsButton.onClick.AddListener(ShowAds);
            StartCoroutine(ListenGoogleAds());
        }

        void ShowAds() {
            ConfirmationDialog.Instance.ShowDialog("Increase Income!",
                "Increase your <sprite=\"gold_coin\" index=0> income <size=150%><b>x2</b><size=100%> for <size=120%>15min<size=100%> by watching short ad\r\n<size=65%>\r\nMax 2h\r\n",
                () => {
                    // Runs only when the player confirms, and checks the load state again at that
                    // moment because the dialog can stay open across several polls.
                    if (GoogleAds.Instance.interstitial.IsLoaded()) {
                        GoogleAds.Instance.interstitial.Show();
                        // Disabled right after showing, so it stays off until a later poll finds a
                        // loaded ad.
                        adsButton.interactable = false;
                    }
                }, null, "Income x2", "Cancel");
        }

        IEnumerator ListenGoogleAds() {
            while (true) {
                // A null interstitial counts as not loaded, so the button stays off until one
                // exists.
                adsButton.interactable = (GoogleAds.Instance.interstitial?.IsLoaded() == true);
                yield return new WaitForSeconds(2.5f);
            }
        }
    }
}
