// A plain stand-in for TextMeshPro: a text that is drawn while it and its object are shown.
using UnityEngine;

namespace TMPro
{
    public class TextMeshProUGUI : Behaviour
    {
        public string text { get; set; } = "";
    }
}
