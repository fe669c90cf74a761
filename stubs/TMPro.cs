// Stand-in for TextMeshPro (namespace TMPro): text, dropdown and input field components that hold
// their values. Nothing is drawn.
using UnityEngine;

namespace TMPro
{
    public class TextMeshProUGUI : Component
    {
        public string text = "";
        public Color color = Color.white;
    }

    // -1 while a placeholder shows and nothing is chosen.
    public class TMP_Dropdown : Component
    {
        public int value;
    }

    public class TMP_InputField : Component
    {
        public string text = "";
    }
}
