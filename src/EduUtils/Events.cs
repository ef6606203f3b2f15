/*
 * Components that turn engine callbacks into C# events. Mouse down, up and click on a collider
 * object are raised with a target chosen by the subclass. Trigger entries report this component
 * and the other collider. Keys watched by polling each frame are raised as pressed, with mapped
 * keys reported under their mapped code. Every raise checks for subscribers first, so an event
 * with no listeners is simply dropped.
 */
using System.Collections.Generic;
using UnityEngine;

namespace EduUtils.Events
{
    /// <summary>
    /// DOWN and MouseDown share MOUSE_DOWN's value, and UP shares MOUSE_UP's, so they compare equal
    /// to those members.
    /// </summary>
    public enum MouseEventType
    {
        MOUSE_DOWN,
        MOUSE_UP,
        CLICK,
        DOWN = MOUSE_DOWN,
        MouseDown = MOUSE_DOWN,
        UP = MOUSE_UP,
    }

    /// <summary>
    /// Says when the mouse goes down, comes up, or clicks (down and up on it) on its object.
    /// </summary>
    public abstract class GenericMouseEvent<T> : MonoBehaviour
    {
        public delegate void MouseDelegate(T target, MouseEventType type);

        public event MouseDelegate MouseEvent;

        /// <summary>
        /// The value each subclass hands listeners as the first argument: the GameObject for
        /// MouseEventSystem, or the ObjectSequence for SequenceMouseEvent.
        /// </summary>
        protected abstract T target { get; }

        void OnMouseDown()
        {
            raise(MouseEventType.MOUSE_DOWN);
        }

        void OnMouseUp()
        {
            raise(MouseEventType.MOUSE_UP);
        }

        void OnMouseUpAsButton()
        {
            raise(MouseEventType.CLICK);
        }

        void raise(MouseEventType type)
        {
            if (MouseEvent != null)
            {
                MouseEvent(target, type);
            }
        }
    }

    public class MouseEventSystem : GenericMouseEvent<GameObject>
    {
        protected override GameObject target
        {
            get { return gameObject; }
        }
    }

    /// <summary>
    /// Says when another collider begins to overlap its object's.
    /// </summary>
    public class ColliderEventSystem : MonoBehaviour
    {
        public delegate void ColliderDelegate(ColliderEventSystem eventTarget, Collider2D other);

        public event ColliderDelegate TriggerEntered;

        void OnTriggerEnter2D(Collider2D other)
        {
            if (TriggerEntered != null)
            {
                TriggerEntered(this, other);
            }
        }
    }

    public enum KeyboardEventType
    {
        PRESSED,
    }

    /// <summary>
    /// Says when a watched key goes down; a mapped key is reported as the key it maps to.
    /// </summary>
    public class KeyboardEventSystem : MonoBehaviour
    {
        public delegate void KeyboardDelegate(KeyboardEventType type, KeyCode key);

        public event KeyboardDelegate KeyBoardEvent;

        /// <summary>
        /// A list, so adding the same key twice raises it twice per press.
        /// </summary>
        readonly List<KeyCode> keys = new List<KeyCode>();
        /// <summary>
        /// Adding a map for an existing source key replaces its old target.
        /// </summary>
        readonly Dictionary<KeyCode, KeyCode> maps = new Dictionary<KeyCode, KeyCode>();

        public void addKey(KeyCode key)
        {
            keys.Add(key);
        }

        public void addMap(KeyCode from, KeyCode to)
        {
            maps[from] = to;
        }

        /// <summary>
        /// Watched keys are checked before maps. A key that is both watched and mapped raises twice
        /// in one frame: first as itself, then as its mapped key.
        /// </summary>
        void Update()
        {
            foreach (var key in keys)
            {
                if (Input.GetKeyDown(key))
                {
                    raise(key);
                }
            }
            foreach (var map in maps)
            {
                if (Input.GetKeyDown(map.Key))
                {
                    raise(map.Value);
                }
            }
        }

        void raise(KeyCode key)
        {
            if (KeyBoardEvent != null)
            {
                KeyBoardEvent(KeyboardEventType.PRESSED, key);
            }
        }
    }

    public static class GameObjectExtension
    {
        /// <summary>
        /// Reuses a component already on the object and only adds one when GetComponent finds none.
        /// </summary>
        public static T GetOrAddComponent<T>(this GameObject gameObject) where T : Component
        {
            T component = gameObject.GetComponent<T>();
            if (component == null)
            {
                component = gameObject.AddComponent<T>();
            }
            return component;
        }
    }
}

namespace EduUtils.Components
{
    using EduUtils.Events;
    using EduUtils.Visual;

    /// <summary>
    /// Mouse events whose target is the ObjectSequence on their object.
    /// </summary>
    public class SequenceMouseEvent : GenericMouseEvent<ObjectSequence>
    {
        protected override ObjectSequence target
        {
            // Looked up on every event, so it is null if the object has no ObjectSequence.
            get { return GetComponent<ObjectSequence>(); }
        }
    }
}
