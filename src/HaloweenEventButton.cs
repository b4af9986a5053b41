/*
 * Runs the event button: a once-a-second countdown to a fixed deadline, plus a click handler. Once
 * the event is accepted, a click switches the player's ore to the pumpkin ore; before that, a
 * click opens the dialog. The dialog receives ChangeToPumpkinOre as its callback, so accepting it
 * also switches the ore.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class HaloweenEventButton : MonoBehaviour
{
    public GameObject haloweenDialog;
    public Text countDownText;
    public Ore pumpkinOre;
    private DateTime finalDate = new DateTime(2018, 11, 4, 23, 59, 59);
    
    void Start()
    {
        StartCoroutine(CheckEventTime());

        var button = GetComponent<Button>();
        button.onClick.AddListener(HandleButton);
    }

    private IEnumerator CheckEventTime()
    {
        while (true)
        {
            var player = Crusher.Core.Player.Instance;
            
            // With no player yet, the label is left empty; with two or more collected event
            // wheels, "Completed" replaces the countdown.
            if (player != null)
            {
                if (player.collectedEventWheels >= 2)
                {
                    countDownText.text = "Completed";
                }
                else
                {
                    DateTime currentDate = DateTime.Now;

                    TimeSpan differenceBetweenDates = currentDate < finalDate ? finalDate - currentDate : TimeSpan.Zero;

                    // Under two days the hours, minutes and seconds are shown without padding, so
                    // 5 minutes shows ":5:". The days count as hours, so 1 day 3 h shows "27:..".
                    // After the deadline it shows "0:0:0".
                    if (differenceBetweenDates.Days < 2)
                    {
                        countDownText.text = "Left: " + (int)differenceBetweenDates.TotalHours + ":" + 
                                             differenceBetweenDates.Minutes + ":" + differenceBetweenDates.Seconds;
                    }
                    else
                    {
                        // Only whole days are shown, so 3 days 20 hours gives "Left: 3 days".
                        countDownText.text = "Left: " + differenceBetweenDates.Days + " days";
                    }
                }
            }
            else
            {
                countDownText.text = string.Empty;
            }

            yield return new WaitForSeconds(1);
        }
    }

    private void HandleButton()
    {
        // eventAccepted is set by the dialog's OK handler, so after the first acceptance, clicks
        // skip the dialog.
        if (Crusher.Core.Player.Instance.eventAccepted)
        {
            ChangeToPumpkinOre();
        }
        else
        {
            OpenEventDialog();
        }
    }

    private void ChangeToPumpkinOre()
    {
        Crusher.Core.Player.Instance.CurrentOre = pumpkinOre;
    }

    private void OpenEventDialog()
    {
        haloweenDialog.SetActive(true);
        HaloweenDialog dialog = haloweenDialog.GetComponent<HaloweenDialog>();

        if (dialog != null)
        {
            // Assigned each time the dialog opens; the dialog invokes it when OK is pressed.
            dialog.changeToPumpkinOre = ChangeToPumpkinOre;
        }
    }
}
