// Stand-in for the Unity engine: Input (fed by the host, taken once a frame) and KeyCode.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Keys and the pointer change only through SetPointer and PressKey, which are not part of
    /// Unity's Input.
    /// </summary>
    public static class Input
    {
        static bool pressed, down, up, pendingPressed, pendingDown, pendingUp, overUI, pendingOverUI;
        static Vector3 position, pendingPosition;
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), pendingKeys = new HashSet<KeyCode>();

        public static bool multiTouchEnabled { get; set; } = true;

        public static bool PointerOverUI
        {
            get { return overUI; }
        }

        public static Vector3 mousePosition
        {
            get { return position; }
        }

        /// <summary>
        /// A key counts only in the frame it was pressed, because End clears keys, while Unity's
        /// anyKey stays true as long as a key is held.
        /// </summary>
        public static bool anyKey
        {
            get { return pressed || down || keys.Count > 0; }
        }

        public static void SetPointer(bool pressed, Vector3 position, bool overUI)
        {
            if (pressed != pendingPressed)
            {
                pendingDown |= pressed;
                pendingUp |= !pressed;
            }
            pendingPressed = pressed;
            pendingPosition = position;
            pendingOverUI = overUI;
        }

        public static void PressKey(KeyCode key)
        {
            pendingKeys.Add(key);
        }

        /// <summary>
        /// Only button 0 is ever reported here, while Unity also reports buttons 1 and 2.
        /// </summary>
        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && down;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && up;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return keys.Contains(key);
        }

        internal static void Begin()
        {
            pressed = pendingPressed;
            down = pendingDown;
            up = pendingUp;
            position = pendingPosition;
            overUI = pendingOverUI;
            keys.UnionWith(pendingKeys);
            pendingDown = pendingUp = false;
            pendingKeys.Clear();
        }

        internal static void End()
        {
            down = up = false;
            keys.Clear();
        }

        internal static void Reset()
        {
            End();
            pressed = pendingPressed = pendingDown = pendingUp = overUI = pendingOverUI = false;
            position = pendingPosition = Vector3.zero;
            pendingKeys.Clear();
            multiTouchEnabled = true;
        }
    }

    public enum KeyCode
    {
        Return = 13,
        Escape = 27,
        Space = 32
    }
}
