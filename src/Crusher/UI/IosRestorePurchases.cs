#if UNITY_PURCHASING
using Crusher.Core;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

namespace Crusher.UI
{
	public class IosRestorePurchases : MonoBehaviour
	{
		public Text restoreLabel;
		public Button restoreButton;
		
		void Start () {
			restoreLabel.gameObject.SetActive(Application.platform == RuntimePlatform.IPhonePlayer);
			restoreButton.gameObject.SetActive(Application.platform == RuntimePlatform.IPhonePlayer);
			
			restoreButton.onClick.AddListener(RestoreAction);
		}
		
		private void RestoreAction()
		{
			if (Application.platform == RuntimePlatform.IPhonePlayer)
			{
				var apple = Player.Instance.InAppManager.ExtensionProvider.GetExtension<IAppleExtensions>();
				apple.RestoreTransactions(RestorationFinished);
			}
		}

		private void RestorationFinished(bool success)
		{
			Debug.Log("Restoration success : " + success);
		}
	}
}
#endif
