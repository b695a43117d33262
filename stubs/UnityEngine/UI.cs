// Stand-in for the Unity engine's UI (UnityEngine.UI Text and Image): plain components that hold
// what the screen would show.
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text;
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
    }
}
