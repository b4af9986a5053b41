/*
 * Polls once a second to show the event button before a fixed deadline, hiding it while the
 * player's current ore is named "Pumpkin". After the deadline it hides the button for good and
 * ends the loop.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class CheckEventAvailability : MonoBehaviour
{
    public Button eventButton;
    private DateTime finalDate = new DateTime(2018, 11, 5, 23, 59, 59);
    
    void Start()
    {
        StartCoroutine(Display());
    }

    private IEnumerator Display()
    {
        while (true)
        {
            yield return new WaitForSeconds(1);
            
            DateTime currentDate = DateTime.Now;

            if (currentDate < finalDate)
            {
                // A missing player or ore makes the ?. chain give null, which is not "Pumpkin", so
                // the button still shows.
                if (Crusher.Core.Player.Instance?.CurrentOre?.name != "Pumpkin")
                {
                    eventButton.gameObject.SetActive(true);
                    continue;
                }
            }

            eventButton.gameObject.SetActive(false);

            if (currentDate > finalDate)
            {
                eventButton.gameObject.SetActive(false);
                break;
            }
        }
    }
}
