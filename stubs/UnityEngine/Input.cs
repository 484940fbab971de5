// Stand-in for Unity's Input: mouse, touches and keys, set by the host before each frame; the
// down and up flags last one frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32, Menu = 319 }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    /// <summary>
    /// Only position and phase; Unity's Touch also carries fingerId, deltaPosition, deltaTime,
    /// tapCount and more.
    /// </summary>
    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        static readonly bool[] held = new bool[3];
        static readonly bool[] down = new bool[3];
        static readonly bool[] up = new bool[3];
        static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
        static readonly List<Touch> touchList = new List<Touch>();

        /// <summary>
        /// Settable here so the host can move the mouse; in Unity this property is read-only.
        /// </summary>
        public static Vector3 mousePosition { get; set; }

        public static bool GetMouseButton(int button)
        {
            return held[button];
        }

        public static bool GetMouseButtonDown(int button)
        {
            return down[button];
        }

        public static bool GetMouseButtonUp(int button)
        {
            return up[button];
        }

        public static int touchCount
        {
            get { return touchList.Count; }
        }

        public static Touch[] touches
        {
            get { return touchList.ToArray(); }
        }

        public static Touch GetTouch(int index)
        {
            return touchList[index];
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return keysUp.Contains(key);
        }

        /// <summary>Host side: presses or releases a mouse button at the current mouse position.</summary>
        public static void SetMouseButton(int button, bool pressed)
        {
            if (pressed && !held[button])
            {
                down[button] = true;
            }
            if (!pressed && held[button])
            {
                up[button] = true;
            }
            held[button] = pressed;
        }

        /// <summary>Host side: presses or releases a key.</summary>
        public static void SetKey(KeyCode key, bool pressed)
        {
            if (pressed)
            {
                keysHeld.Add(key);
            }
            else if (keysHeld.Remove(key))
            {
                keysUp.Add(key);
            }
        }

        /// <summary>Host side: the touches of the coming frame.</summary>
        public static void SetTouches(params Touch[] current)
        {
            touchList.Clear();
            touchList.AddRange(current);
        }

        internal static void EndFrame()
        {
            for (int i = 0; i < 3; i++)
            {
                down[i] = up[i] = false;
            }
            keysUp.Clear();
        }
    }
}
