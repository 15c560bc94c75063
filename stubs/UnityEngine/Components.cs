// A stand-in for the Unity engine (not Unity): colliders, animator, sound, art placeholders and the UI components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider2D : Component
    {
        public bool isTrigger;
    }

    // An axis-aligned box about the object's position.
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
    }

    public class Animator : Component
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;
    }

    // The speaker's stand-in: it writes the clip's name.
    public class AudioSource : Component
    {
        public void PlayOneShot(AudioClip clip) => Console.WriteLine("sound " + clip.name);
    }

    // Named placeholders: no art, no sound.
    public class AudioClip : Object
    {
        public AudioClip(string name) => this.name = name;
    }

    public class Sprite : Object
    {
        public Sprite(string name) => this.name = name;
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Image : Component
    {
        public Color color = new Color(1, 1, 1, 1);
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class Button : Component
    {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        /// <summary>
        /// A copy made with Instantiate keeps every listener of the original here, including ones
        /// added with AddListener. In Unity, Instantiate copies only the persistent listeners set
        /// in the Inspector.
        /// </summary>
        internal override void Cloned() => onClick = new ButtonClickedEvent(onClick);

        public class ButtonClickedEvent
        {
            readonly List<Action> listeners = new List<Action>();
            public ButtonClickedEvent() { }
            internal ButtonClickedEvent(ButtonClickedEvent original) => listeners.AddRange(original.listeners);
            public void AddListener(Action call) => listeners.Add(call);
            public void Invoke() { foreach (Action call in listeners.ToArray()) call(); }
        }
    }

    public class ScrollRect : Component
    {
        public Scrollbar verticalScrollbar;
    }

    public class Scrollbar : Component
    {
        public float value;
    }

    public class GridLayoutGroup : Component
    {
        public int constraintCount;
    }
}
