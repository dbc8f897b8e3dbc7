// A stand-in for Unity's events and UI, TextMeshPro and the Input System: plain data and
// listeners, with no drawing.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
    public class SerializeField : Attribute
    {
    }

    public class HideInInspector : Attribute
    {
    }

    public class TextAreaAttribute : Attribute
    {
    }

    public class CreateAssetMenuAttribute : Attribute
    {
        public string fileName;
        public string menuName;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        protected List<Delegate> listeners = new List<Delegate>();

        internal UnityEventBase Copy()
        {
            UnityEventBase copy = (UnityEventBase)MemberwiseClone();
            copy.listeners = new List<Delegate>(listeners);
            return copy;
        }
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray()) call();
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call)
        {
            listeners.Add(call);
        }

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in listeners.ToArray()) call(arg0);
        }
    }
}

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }
}

namespace UnityEngine.UIElements
{
    // Named by PlayerMovment, which uses nothing from it.
    internal static class Unused
    {
    }
}

namespace UnityEngine.InputSystem
{
    public class InputValue
    {
        private readonly object value;

        public InputValue(object value)
        {
            this.value = value;
        }

        public TValue Get<TValue>() where TValue : struct
        {
            return (TValue)value;
        }
    }
}

namespace TMPro
{
    public class TMP_Text : UnityEngine.MonoBehaviour
    {
        public string text = "";
    }

    public class TMP_InputField : UnityEngine.MonoBehaviour
    {
        public string text = "";
        public UnityEvent<string> onSubmit = new UnityEvent<string>();

        /// <summary>
        /// Does nothing in this stub; in TextMeshPro it gives the field keyboard focus.
        /// </summary>
        public void ActivateInputField()
        {
        }
    }
}
