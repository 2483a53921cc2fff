// Stand-in of Unity's UI Toggle and ToggleGroup (UnityEngine.UI) and of TextMeshPro's text (TMPro).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.UI
{
    public class Toggle : Component
    {
        public readonly ToggleEvent onValueChanged = new ToggleEvent();
        ToggleGroup toggleGroup;
        bool on;

        public ToggleGroup group
        {
            get { return toggleGroup; }
            set
            {
                toggleGroup = value;
                value.toggles.Add(this);
            }
        }

        /// <summary>
        /// A new value calls the listeners. Turning a toggle of a group on turns the others off,
        /// and the last one on in a group stays on.
        /// </summary>
        public bool isOn
        {
            get { return on; }
            set
            {
                if (on == value || (!value && toggleGroup != null && !toggleGroup.toggles.Any(t => t != this && t.on)))
                {
                    return;
                }
                on = value;
                if (value && toggleGroup != null)
                {
                    foreach (Toggle other in toggleGroup.toggles.Where(t => t != this))
                    {
                        other.isOn = false;
                    }
                }
                onValueChanged.Invoke(value);
            }
        }

        public class ToggleEvent
        {
            readonly List<Action<bool>> listeners = new List<Action<bool>>();

            public void AddListener(Action<bool> call)
            {
                listeners.Add(call);
            }

            public void Invoke(bool value)
            {
                foreach (Action<bool> call in listeners)
                {
                    call(value);
                }
            }
        }
    }

    public class ToggleGroup : Component
    {
        internal readonly List<Toggle> toggles = new List<Toggle>();
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Component
    {
        public string text;
    }
}
