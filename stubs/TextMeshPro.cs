// Stand-in for the TextMesh Pro asset's TextMeshProUGUI: a text that a player reads, as UI.cs's Text.
namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.UI.Text
    {
    }
}
