// Stand-in for the Unity engine's UI (not Unity's code): texts, images, buttons and input fields as
// plain data; nothing is laid out or drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        readonly List<Action> listeners = new List<Action>();
        public void AddListener(Action call) { listeners.Add(call); }
        public void RemoveAllListeners() { listeners.Clear(); }
        public void Invoke() { foreach (Action a in listeners.ToArray()) a(); }
    }
}

namespace UnityEngine.EventSystems { }

namespace UnityEngine.SocialPlatforms.GameCenter { }

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        public RectTransform rectTransform { get { return (RectTransform)transform; } }
    }

    public class Text : Graphic { public string text = ""; }

    public class Image : Graphic { public Sprite sprite, overrideSprite; }

    public class Button : MonoBehaviour { public Events.UnityEvent onClick = new Events.UnityEvent(); }

    public class InputField : MonoBehaviour
    {
        public string text = "";
        public bool isFocused;
    }
}
