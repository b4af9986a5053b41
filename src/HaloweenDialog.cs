/*
 * Handles the event dialog's OK button: it records acceptance on the player, runs the supplied
 * ore-switch callback, then hides the dialog.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class HaloweenDialog : MonoBehaviour
{
    public Action changeToPumpkinOre;
    public Button okButton;

    void Start()
    {
        okButton.onClick.AddListener(AcceptEvent);
    }

    private void AcceptEvent()
    {
        Crusher.Core.Player.Instance.eventAccepted = true;
        changeToPumpkinOre();
        gameObject.SetActive(false);
    }
}
