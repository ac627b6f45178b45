// Stand-in for the Unity engine's camera, screen and input (UnityEngine): an orthographic view and the host's pointer and keys.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>Always orthographic, looking along +z; rotation is ignored.</summary>
    public class Camera : Behaviour
    {
        /// <summary>
        /// Maps screen points to world points around an orthographic camera's position, and buffers
        /// host pointer and key input so presses and releases read for one frame, between
        /// BeginFrame and EndFrame.
        /// </summary>
        public float orthographicSize = 5f;

        public float aspect => (float)Screen.width / Screen.height;

        public static Camera main =>
            Engine.Components<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.activeInHierarchy && c.CompareTag("MainCamera"));

        Vector2 HalfView => new Vector2(orthographicSize * aspect, orthographicSize);

        public Vector3 ScreenToWorldPoint(Vector3 screen)
        {
            Vector3 p = transform.position;
            Vector2 h = HalfView;
            return new Vector3(p.x + (screen.x / Screen.width * 2 - 1) * h.x, p.y + (screen.y / Screen.height * 2 - 1) * h.y, p.z + screen.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 world)
        {
            Vector3 p = transform.position;
            Vector2 h = HalfView;
            return new Vector3(((world.x - p.x) / h.x + 1) / 2 * Screen.width, ((world.y - p.y) / h.y + 1) / 2 * Screen.height, world.z - p.z);
        }

        public Ray ScreenPointToRay(Vector3 screen) => new Ray(ScreenToWorldPoint(new Vector3(screen.x, screen.y, 0)), Vector3.forward);
    }

    public static class Screen
    {
        /// <summary>Set by the host (16:9 by default).</summary>
        public static int width { get; set; } = 1920;
        public static int height { get; set; } = 1080;
    }

    public enum KeyCode
    {
        /// <summary>
        /// Members here are numbered from zero, unlike Unity's KeyCode, whose values follow
        /// character codes (A is 97), so casts between ints and keys differ.
        /// </summary>
        None, Backspace, Tab, Return, Escape, Space, Delete,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow, DownArrow, RightArrow, LeftArrow,
        LeftShift, RightShift, LeftControl, RightControl, LeftAlt, RightAlt
    }

    /// <summary>One pointer (mouse button 0 / the touch) and released keys, fed by the host between frames.</summary>
    public static class Input
    {
        static Vector2 pendingPos;
        static bool pendingPressed, pressed, down, up, pendingDown, pendingUp;
        static readonly HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; private set; }

        /// <summary>
        /// Buttons other than 0 always read false here, unlike Unity.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButton(int button) => button == 0 && (pressed || down);
        public static bool GetMouseButtonUp(int button) => button == 0 && up;
        public static bool GetKeyUp(KeyCode key) => keysUp.Contains(key);

        /// <summary>Host: the pointer for the next frame; press and release are told from the state before.</summary>
        public static void SetPointer(Vector2 screenPos, bool isPressed)
        {
            pendingPos = screenPos;
            if (isPressed && !pendingPressed) pendingDown = true;
            if (!isPressed && pendingPressed) pendingUp = true;
            pendingPressed = isPressed;
        }

        /// <summary>Host: the key reads as released during the next frame only.</summary>
        public static void QueueKeyUp(KeyCode key) => pendingKeys.Add(key);

        internal static void BeginFrame()
        {
            mousePosition = pendingPos;
            pressed = pendingPressed;
            down = pendingDown;
            up = pendingUp;
            pendingDown = pendingUp = false;
            keysUp.UnionWith(pendingKeys);
            pendingKeys.Clear();
        }

        internal static void EndFrame()
        {
            down = up = false;
            keysUp.Clear();
        }

        internal static void ResetStatics()
        {
            pendingPos = Vector2.zero;
            mousePosition = Vector3.zero;
            pendingPressed = pressed = down = up = pendingDown = pendingUp = false;
            pendingKeys.Clear();
            keysUp.Clear();
            Physics2D.ResetStatics();
        }
    }
}
