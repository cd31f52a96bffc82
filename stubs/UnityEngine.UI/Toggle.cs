// Stand-in for UnityEngine.UI.Toggle: isOn, whose change fires onValueChanged with the new value.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        public ToggleEvent onValueChanged = new ToggleEvent();
        private bool on;

        public bool isOn
        {
            get { return on; }
            set
            {
                if (on == value) return;
                on = value;
                onValueChanged.Invoke(value);
            }
        }

        internal override Component CloneFor(GameObject go)
        {
            Toggle copy = (Toggle)base.CloneFor(go);
            copy.onValueChanged = new ToggleEvent();
            return copy;
        }
    }
}
