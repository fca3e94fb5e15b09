// Stand-in for TextMesh Pro (TMPro): the text and dropdown components, plain. Not the package's code.
using UnityEngine;

namespace TMPro
{
    public class TextMeshProUGUI : Component
    {
        public string text = "";
    }

    public class TMP_Dropdown : Component
    {
        public int value;
    }
}
