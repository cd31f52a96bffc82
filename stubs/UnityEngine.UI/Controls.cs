// Stand-in for UnityEngine.UI: Button (onClick, interactable), Text, InputField and a graphic's colour as plain
// state.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;

        /// <summary>The Image the control draws with (its own object's).</summary>
        public Image image
        {
            get { return GetComponent<Image>(); }
        }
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

        private const float LineHeight = 16f;

        /// <summary>The height the text needs: 16 units a line (Unity's default 14-point font), lines split at newlines.</summary>
        public float preferredHeight
        {
            get { return text.Split('\n').Length * LineHeight; }
        }
    }

    public class InputField : Selectable
    {
        public string text = "";
    }
}
