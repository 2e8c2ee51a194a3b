// A plain stand-in for the Unity engine: UI (UnityEngine.UI, UnityEngine.Events) and IMGUI (GUI).
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public abstract class UnityEventBase
    {
        [NonSerialized] readonly List<Delegate> calls = new List<Delegate>();

        public void RemoveAllListeners() => calls.Clear();

        internal void AddCall(Delegate call) => calls.Add(call);

        /// <summary>
        /// Runs the listeners added before this call, skipping those whose target Object is destroyed, as Unity does.
        /// A listener that throws stops the others and the exception goes to the caller, as in Unity.
        /// </summary>
        internal void InvokeCalls<TDelegate>(Action<TDelegate> run) where TDelegate : Delegate
        {
            foreach (Delegate call in calls.ToArray())
            {
                if (call.Target is Object target && target == null) continue;
                run((TDelegate)call);
            }
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => AddCall(call);
        public void Invoke() => InvokeCalls<UnityAction>(call => call());
    }

    [Serializable]
    public abstract class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => AddCall(call);
        public void Invoke(T0 arg0) => InvokeCalls<UnityAction<T0>>(call => call(arg0));
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color { get; set; } = new Color(1f, 1f, 1f, 1f);
    }

    public class Text : Graphic
    {
        string textValue = "";

        public string text { get { return textValue; } set { textValue = value ?? ""; } }
        public int fontSize { get; set; } = 14;
    }

    public class Selectable : Behaviour
    {
        public bool interactable { get; set; } = true;
    }

    public class Button : Selectable
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }

    public class Toggle : Selectable
    {
        [Serializable] public class ToggleEvent : UnityEvent<bool> { }

        bool on;

        public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();

        public bool isOn
        {
            get { return on; }
            set
            {
                if (on == value) return;
                on = value;
                onValueChanged.Invoke(on);
            }
        }
    }

    public class Slider : Selectable
    {
        [Serializable] public class SliderEvent : UnityEvent<float> { }

        float current;

        public SliderEvent onValueChanged { get; set; } = new SliderEvent();

        public float value
        {
            get { return current; }
            set
            {
                if (current == value) return;
                current = value;
                onValueChanged.Invoke(current);
            }
        }
    }

    public class Dropdown : Selectable
    {
        [Serializable] public class DropdownEvent : UnityEvent<int> { }

        int current;

        public DropdownEvent onValueChanged { get; set; } = new DropdownEvent();

        public int value
        {
            get { return current; }
            set
            {
                if (current == value) return;
                current = value;
                onValueChanged.Invoke(current);
            }
        }
    }

    public class InputField : Selectable
    {
        [Serializable] public class SubmitEvent : UnityEvent<string> { }
        [Serializable] public class OnChangeEvent : UnityEvent<string> { }

        string textValue = "";
        int limit;
        [NonSerialized] bool focused;

        public Text textComponent { get; set; }
        public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();
        public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();

        public int characterLimit { get { return limit; } set { limit = Math.Max(0, value); } }

        /// <summary>Setting the text cuts it to characterLimit (when above 0), shows it in textComponent and fires onValueChanged if it changed.</summary>
        public string text
        {
            get { return textValue; }
            set
            {
                string next = value ?? "";
                if (limit > 0 && next.Length > limit) next = next.Substring(0, limit);
                if (next == textValue) return;
                textValue = next;
                if (textComponent != null) textComponent.text = textValue;
                onValueChanged.Invoke(textValue);
            }
        }

        /// <summary>Focuses the field for typing, when it is active, enabled and interactable.</summary>
        public void ActivateInputField()
        {
            if (!isActiveAndEnabled || !interactable) return;
            focused = true;
        }

        /// <summary>Ends editing of a focused field and fires onEndEdit, as Unity does; an unfocused field does nothing.</summary>
        public void DeactivateInputField()
        {
            if (!focused) return;
            focused = false;
            if (interactable) onEndEdit.Invoke(textValue);
        }
    }
}

namespace UnityEngine
{
    /// <summary>
    /// Immediate-mode GUI: records what OnGUI drew in a frame ("Label: ...", "Button: ...", "HorizontalSlider: ...").
    /// Drawn is the last completed frame's list; Click(caption) makes the first GUI.Button with that caption return
    /// true in the next frame's OnGUI, as a player's click on what the screen shows. A click that no button takes in
    /// that frame is dropped.
    /// </summary>
    public static class GUI
    {
        static readonly List<string> drawing = new List<string>();
        static IReadOnlyList<string> drawn = new string[0];
        static string click;
        static bool inOnGUI;

        static GUI() { Engine.Resetting += Clear; }

        public static IReadOnlyList<string> Drawn => drawn;

        public static void Click(string caption) { click = caption; }

        public static void Label(Rect position, string text) => Draw("Label: " + text);

        public static bool Button(Rect position, string text)
        {
            Draw("Button: " + text);
            if (click == null || click != text) return false;
            click = null;
            return true;
        }

        public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
        {
            float result = Mathf.Clamp(value, Math.Min(leftValue, rightValue), Math.Max(leftValue, rightValue));
            Draw("HorizontalSlider: " + result.ToString(CultureInfo.InvariantCulture));
            return result;
        }

        static void Draw(string item)
        {
            if (!inOnGUI) throw new ArgumentException("You can only call GUI functions from inside OnGUI.");
            drawing.Add(item);
        }

        internal static void BeginFrame()
        {
            drawing.Clear();
            inOnGUI = true;
        }

        internal static void EndFrame()
        {
            inOnGUI = false;
            drawn = drawing.ToArray();
            click = null;
        }

        static void Clear()
        {
            drawing.Clear();
            drawn = new string[0];
            click = null;
            inOnGUI = false;
        }
    }
}
