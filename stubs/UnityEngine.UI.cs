// Stand-in for Unity's UI package (UnityEngine.UI): only the members that the game's scripts call.
// Nothing is drawn; the start reads the texts and sprites.
using System;

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        public bool interactable = true;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            private Action calls;

            public void AddListener(Action call) => calls += call;

            public void Invoke() => calls?.Invoke();
        }
    }

    public class Text : MonoBehaviour
    {
        public string text;
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
    }
}
