using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Crusher.UI
{
    /// <summary>
    /// Asks the player to confirm. It sits on an object that stays active, so Instance is set before
    /// anyone calls it; only its window opens and closes.
    /// </summary>
    public class ConfirmationDialog : MonoBehaviour
    {
        public static ConfirmationDialog Instance;

        public GameObject window;
        public TextMeshProUGUI titleText;
        public TextMeshProUGUI messageText;
        public TextMeshProUGUI confirmText;
        public TextMeshProUGUI cancelText;
        public Button confirmButton;
        public Button cancelButton;

        private Action onConfirm;
        private Action onCancel;

        private void Awake()
        {
            Instance = this;
        }

        void Start()
        {
            confirmButton.onClick.AddListener(() => Close(onConfirm));
            cancelButton.onClick.AddListener(() => Close(onCancel));
        }

        public void ShowDialog(string title, string message, Action onConfirm, Action onCancel, string confirm, string cancel)
        {
            titleText.text = title;
            messageText.text = message;
            confirmText.text = confirm;
            cancelText.text = cancel;
            this.onConfirm = onConfirm;
            this.onCancel = onCancel;
            window.SetActive(true);
        }

        private void Close(Action action)
        {
            window.SetActive(false);
            action?.Invoke();
        }
    }
}
