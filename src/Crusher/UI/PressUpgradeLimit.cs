/*
 * Every two seconds, shows either the press upgrade button or its requirement text, depending on
 * whether the press is available.
 */
using System.Collections;
using Crusher.Core;
using UnityEngine;

namespace Crusher.UI
{
	public class PressUpgradeLimit : MonoBehaviour
	{
		public GameObject upgradeButton;
		public GameObject requirementDescription;

		/// <summary>
		/// Holds the running loop so that only one runs at a time. Unity calls OnEnable before
		/// Start, so Start usually finds this already set. Clearing it on disable lets OnEnable
		/// start a fresh loop.
		/// </summary>
		private Coroutine display;
		void Start () {
			StartDisplay();
		}

		private void OnEnable()
		{
			StartDisplay();
		}

		private void OnDisable()
		{
			StopDisplay();
		}

		private void OnDestroy()
		{
			StopDisplay();
		}

		private void StartDisplay()
		{
			if (display == null)
			{
				display = StartCoroutine(Display());
			}
		}

		private void StopDisplay()
		{
			if (display != null)
			{
				StopCoroutine(display);
				display = null;
			}
		}
		
		private IEnumerator Display()
		{
			while (true)
			{
				if (upgradeButton.activeInHierarchy && requirementDescription.activeInHierarchy)
					break;

				upgradeButton.SetActive(Player.Instance.PressAvailable);
				requirementDescription.SetActive(!Player.Instance.PressAvailable);
				
				yield return new WaitForSeconds(2);
			}
		}
	}
}
