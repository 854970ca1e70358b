// Stand-in for the TextMeshPro plug-in, which can't be had here: labels that keep their text.
using UnityEngine;

namespace TMPro
{
    public class TextMeshPro : MonoBehaviour
    {
        public string text = string.Empty;
    }

    public class TextMeshProUGUI : MonoBehaviour
    {
        public string text = string.Empty;
    }
}
