// Stand-in for the TextMesh Pro asset (TMPro): a text component that keeps its text and colours;
// nothing is drawn.
using UnityEngine;

namespace TMPro
{
    public class TextMeshPro : Behaviour
    {
        public string text = string.Empty;
        public float fontSize = 36f;
        public Color color = Color.white;
        public Color32 faceColor = new Color32(255, 255, 255, 255);
    }
}
