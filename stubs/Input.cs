// A plain stand-in for the Unity engine's input, time, cursor and application: not Unity, only what
// the scripts in src/ and the start program call. The keys come from Engine.Frames.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        A, D, E, F, L, M, P, Q, S, T, W, Return, Escape, UpArrow, DownArrow, LeftArrow, RightArrow
    }

    public static class Input
    {
        private static HashSet<KeyCode> held = new HashSet<KeyCode>();
        private static HashSet<KeyCode> down = new HashSet<KeyCode>();
        private static HashSet<KeyCode> up = new HashSet<KeyCode>();

        /// <summary>
        /// On a first frame the keys given go down and the ones held before go up; after it, the
        /// same keys stay held.
        /// </summary>
        internal static void Hold(KeyCode[] keys, bool firstFrame)
        {
            up = firstFrame ? held : new HashSet<KeyCode>();
            down = firstFrame ? new HashSet<KeyCode>(keys) : new HashSet<KeyCode>();
            held = new HashSet<KeyCode>(keys);
        }

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);

        /// <summary>
        /// Full input at once, with no smoothing.
        /// </summary>
        public static float GetAxis(string axisName)
        {
            switch (axisName)
            {
                case "Vertical": return Axis(KeyCode.UpArrow, KeyCode.W, KeyCode.DownArrow, KeyCode.S);
                case "Horizontal": return Axis(KeyCode.RightArrow, KeyCode.D, KeyCode.LeftArrow, KeyCode.A);
                default: throw new ArgumentException("No input axis " + axisName);
            }
        }

        private static float Axis(KeyCode plus, KeyCode plusToo, KeyCode minus, KeyCode minusToo)
        {
            return (GetKey(plus) || GetKey(plusToo) ? 1f : 0f) - (GetKey(minus) || GetKey(minusToo) ? 1f : 0f);
        }
    }

    public static class Time
    {
        public static float deltaTime = 0.02f;
        public static float fixedDeltaTime = 0.02f;
        public static float time;
    }

    public enum CursorLockMode
    {
        None, Locked, Confined
    }

    public static class Cursor
    {
        public static bool visible = true;
        public static CursorLockMode lockState;
    }

    public static class Application
    {
        public static void Quit()
        {
            Engine.HasQuit = true;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }
}
