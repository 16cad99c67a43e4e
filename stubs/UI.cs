// Stand-in for Unity's UI, events and event system: labels, buttons, images, text effects and
// pointer callbacks. Nothing is drawn; the host reads the labels.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        List<Action> calls = new List<Action>();
        public void AddListener(Action call) { calls.Add(call); }
        public void Invoke() { foreach (Action call in calls.ToArray()) call(); }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
        public int fontSize = 14;
        public Color color = new Color(0, 0, 0);
    }

    public class Button : MonoBehaviour
    {
        public bool interactable = true;
        public UnityEngine.Events.UnityEvent onClick = new UnityEngine.Events.UnityEvent();
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
    }

    public class Shadow : MonoBehaviour
    {
        public Color effectColor;
        public Vector2 effectDistance;
    }

    public class Outline : MonoBehaviour
    {
        public Color effectColor;
        public Vector2 effectDistance;
    }
}

namespace UnityEngine.EventSystems
{
    public class EventTrigger : MonoBehaviour
    {
        /// <summary>
        /// Two fixed UnityEvent fields stand for pointer callbacks; Unity's EventTrigger keeps a
        /// triggers list of entries keyed by event type.
        /// </summary>
        public UnityEngine.Events.UnityEvent pointerDown = new UnityEngine.Events.UnityEvent();
        public UnityEngine.Events.UnityEvent pointerUp = new UnityEngine.Events.UnityEvent();
    }
}
