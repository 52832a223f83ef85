// Stand-in for Unity's UI Text: a behaviour whose text a player reads.
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        private string shown;

        public string text
        {
            get => shown;
            set
            {
                shown = value;
                Engine.Report($"{name} text: {value}");
            }
        }
    }
}
