// Stand-in for UnityEngine.UI.Toggle; a ToggleGroup on the parent switches the others off.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Toggle : Behaviour
    {
        private bool on;

        public UnityEvent<bool> onValueChanged { get; } = new UnityEvent<bool>();

        public bool isOn
        {
            get { return on; }
            set
            {
                if (on == value)
                {
                    return;
                }
                on = value;
                if (value && InGroup)
                {
                    foreach (Transform sibling in transform.parent)
                    {
                        Toggle other = sibling.GetComponent<Toggle>();
                        if (other != null && other != this)
                        {
                            other.isOn = false;
                        }
                    }
                }
                onValueChanged.Invoke(value);
            }
        }

        /// <summary>
        /// A click: in a group, a toggle that is on stays on.
        /// </summary>
        internal void Click()
        {
            if (!(isOn && InGroup))
            {
                isOn = !isOn;
            }
        }

        /// <summary>
        /// Looks for the group on the parent, while in Unity a toggle joins the ToggleGroup set in
        /// its group field.
        /// </summary>
        private bool InGroup => transform.parent?.GetComponent<ToggleGroup>() != null;

        internal override string Describe()
        {
            return "Toggle " + (isOn ? "on" : "off");
        }
    }
}
