// Stand-in for Unity's UI, events, event system and scene manager: UI components keep their values
// (nothing is drawn), UnityEvent runs persistent calls from view files and runtime listeners.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent : ICloneState
    {
        [NonSerialized] readonly List<UnityAction> listeners = new List<UnityAction>();
        internal readonly List<PersistentCall> calls = new List<PersistentCall>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        /// <summary>Persistent calls first, then the listeners added in code.</summary>
        public void Invoke()
        {
            foreach (PersistentCall call in calls.ToArray()) call.Invoke();
            foreach (UnityAction listener in listeners.ToArray()) listener();
        }

        /// <summary>Instantiate keeps the persistent calls, retargeted into the copy; code listeners are not copied.</summary>
        object ICloneState.CloneWith(Dictionary<Object, Object> map)
        {
            UnityEvent copy = (UnityEvent)Activator.CreateInstance(GetType());
            foreach (PersistentCall c in calls)
            {
                GameObject target = map.TryGetValue(c.target, out Object t) ? (GameObject)t : c.target;
                copy.calls.Add(new PersistentCall { target = target, comp = c.comp, method = c.method, arg = c.arg });
            }
            return copy;
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Component
    {
        public Color color { get; set; } = Color.white;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        Sprite _overrideSprite;
        float _fillAmount = 1f;

        /// <summary>Falls back to sprite when no override is set.</summary>
        public Sprite overrideSprite { get { return _overrideSprite != null ? _overrideSprite : sprite; } set { _overrideSprite = value; } }

        /// <summary>Clamped to 0..1; NaN passes through.</summary>
        public float fillAmount { get { return _fillAmount; } set { _fillAmount = Mathf.Clamp01(value); } }

        public void SetNativeSize()
        {
        }
    }

    public class Text : Graphic
    {
        public string text { get; set; } = "";
    }

    public class Selectable : Component
    {
        public bool interactable { get; set; } = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }

    public class Shadow : Component
    {
        public Color effectColor { get; set; } = new Color(0, 0, 0, 0.5f);
    }

    public class Outline : Shadow
    {
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem
    {
        public static EventSystem current { get; } = new EventSystem();

        /// <summary>Set by the caller when the touch is over UI; false by default.</summary>
        public bool PointerOverGameObject;

        public bool IsPointerOverGameObject()
        {
            return PointerOverGameObject;
        }

        public bool IsPointerOverGameObject(int pointerId)
        {
            return PointerOverGameObject;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Destroys every object and builds the scene registered under the name (at the end of the frame).</summary>
        public static void LoadScene(string sceneName)
        {
            Engine.LoadScene(sceneName);
        }
    }
}
