// Stand-in for the Unity engine's built-in components the scripts use: Animator, Camera, CanvasGroup,
// audio, and the uGUI Image, Text and Button. There is no renderer: what would be drawn or heard is
// kept in fields, and a played clip prints its name.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        public float normalizedTime;
        public bool IsName(string name) => name == "Grounded";
        public bool IsTag(string tag) => tag == "Base";
    }

    /// <summary>Keeps its parameters; its only state is "Grounded", tagged "Base". The host can give a
    /// parameter an animation event: setting it to a new non-zero value (or triggering it) sends the
    /// named method to this object, as the clip's event would.</summary>
    public class Animator : Behaviour
    {
        public float speed = 1f;
        public bool applyRootMotion;
        public Dictionary<string, string> events = new Dictionary<string, string>();
        Dictionary<string, float> values = new Dictionary<string, float>();

        void Set(string name, float value, bool trigger = false)
        {
            values.TryGetValue(name, out float old);
            values[name] = value;
            if (enabled && value != 0 && (trigger || value != old) && events.TryGetValue(name, out string method))
                gameObject.SendMessage(method);
        }

        public void SetTrigger(string name) => Set(name, 1f, true);
        public void SetBool(string name, bool value) => Set(name, value ? 1f : 0f);
        public void SetInteger(string name, int value) => Set(name, value);
        public void SetFloat(string name, float value) => Set(name, value);
        public void SetFloat(string name, float value, float dampTime, float deltaTime)
            => Set(name, dampTime > 0 ? Mathf.Lerp(GetFloat(name), value, deltaTime / dampTime) : value);
        public float GetFloat(string name) => values.TryGetValue(name, out float v) ? v : 0f;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { normalizedTime = Time.time };
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public static Camera main => GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>();
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1f;
        public bool interactable = true, blocksRaycasts = true;
    }

    public class Sprite : Object { }
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public bool mute;
        public void PlayOneShot(AudioClip c)
        {
            if (!mute && c) Console.WriteLine("[sound] " + c.name);
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    /// <summary>A call wired in the editor: a method of an object, with an optional argument.</summary>
    [Serializable]
    public class PersistentCall
    {
        public Object target;
        public string methodName;
        public object argument;
    }

    [Serializable]
    public class UnityEvent
    {
        public List<PersistentCall> persistentCalls = new List<PersistentCall>();
        public List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);
        public void AddPersistentListener(Object target, string methodName, object argument = null)
            => persistentCalls.Add(new PersistentCall { target = target, methodName = methodName, argument = argument });

        public void Invoke()
        {
            foreach (PersistentCall c in persistentCalls)
                if (c.target) Host.Call(c.target, c.methodName, c.argument);
            foreach (UnityAction a in listeners.ToArray()) a();
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        [SerializeField] float fill = 1f;
        public Sprite sprite;
        /// <summary>Clamped to 0..1.</summary>
        public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Button : Behaviour
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        public bool interactable = true;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }
}
