// Stand-in for TextMeshPro (TMPro): a label that only holds its text, rich-text tags included.
using UnityEngine;

namespace TMPro
{
    public class TextMeshProUGUI : MonoBehaviour
    {
        public string text;
    }
}
