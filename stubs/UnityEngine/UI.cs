// Stand-in for Unity's UI components (Text, Button, InputField): they keep their text and draw
// nothing; host/ calls the buttons' handlers.
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text { get; set; }
    }

    public class Button : MonoBehaviour
    {
    }

    public class InputField : MonoBehaviour
    {
        public string text { get; set; }
    }
}
