// A stand-in for TextMeshPro: a UI text is the string it shows.
using UnityEngine;

namespace TMPro
{
    public class TextMeshProUGUI : Component
    {
        public string text = "";
    }
}
