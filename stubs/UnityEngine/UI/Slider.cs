// Stand-in for UnityEngine.UI.Slider: a value from 0 to 1, heard on change.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Slider : Behaviour
    {
        private float current;

        public UnityEvent<float> onValueChanged { get; } = new UnityEvent<float>();

        public float value
        {
            get { return current; }
            set
            {
                // The range is fixed at 0 to 1 here, while Unity clamps to minValue and maxValue.
                float clamped = System.Math.Clamp(value, 0f, 1f);
                if (clamped != current)
                {
                    current = clamped;
                    onValueChanged.Invoke(clamped);
                }
            }
        }

        internal override string Describe()
        {
            return $"Slider {value:0.00}";
        }
    }
}
