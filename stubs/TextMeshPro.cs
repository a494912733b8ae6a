// Stand-in for TextMeshPro (TMPro): a text component that holds its text and colour; drawing is
// not rebuilt.
using UnityEngine;

namespace TMPro
{
    public class TextMeshProUGUI : Behaviour
    {
        public string text { get; set; } = "";
        public Color color { get; set; } = Color.white;
    }
}
