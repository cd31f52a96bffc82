// Stand-in for UnityEngine.UI: Button (onClick, interactable), Text, InputField and a graphic's colour as plain
// state.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        internal override Component CloneFor(GameObject go)
        {
            Button copy = (Button)base.CloneFor(go);
            copy.onClick = new ButtonClickedEvent();
            return copy;
        }
    }

    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class InputField : Selectable
    {
        public string text = "";
    }
}
