// Stand-in for TextMesh Pro (TMPro): a plain UI text, nothing drawn.
namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.UI.Graphic
    {
        public string text = "";
    }
}
