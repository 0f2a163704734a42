// Stand-in for the Unity engine's immediate-mode GUI and the UnityEngine.UI components. Not Unity
// itself: nothing is rendered. Label, Box, Button and DrawTexture record what was drawn, and a
// click or a held mouse from the host is hit-tested through GUI.matrix.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ScaleMode
    {
        StretchToFill
    }

    public class Texture : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class GUIStyle
    {
        public int fontSize;
    }

    public class GUISkin : Object
    {
        public GUIStyle label = new GUIStyle();
        public GUIStyle button = new GUIStyle();

        public GUIStyle GetStyle(string styleName) => styleName == "label" ? label : button;
    }

    public static class GUI
    {
        static readonly GUISkin defaultSkin = new GUISkin();
        static GUISkin currentSkin;
        internal static Vector2? click, hold;
        public static Matrix4x4 matrix = Matrix4x4.identity;

        // What the last frame's OnGUI drew, one line each, in screen points.
        public static readonly List<string> drawn = new List<string>();

        public static GUISkin skin { get => currentSkin ?? defaultSkin; set => currentSkin = value; }

        static Rect Record(string kind, Rect position, string text)
        {
            var min = matrix.MultiplyPoint(new Vector3(position.x, position.y, 0));
            var max = matrix.MultiplyPoint(new Vector3(position.x + position.width, position.y + position.height, 0));
            var onScreen = new Rect(min.x, min.y, max.x - min.x, max.y - min.y);
            drawn.Add($"{kind} {onScreen}" + (string.IsNullOrEmpty(text) ? "" : $" \"{text}\""));
            return onScreen;
        }

        // A click is used by the first button it falls inside, as Unity's event is.
        public static bool Button(Rect position, string text, GUIStyle style = null)
        {
            var onScreen = Record("Button", position, text);
            bool hit = click.HasValue && onScreen.Contains(click.Value);
            if (hit)
                click = null;
            return hit;
        }

        public static bool RepeatButton(Rect position, string text, GUIStyle style = null) =>
            Record("RepeatButton", position, text) is var onScreen && hold.HasValue && onScreen.Contains(hold.Value);

        public static void Label(Rect position, string text, GUIStyle style = null) => Record("Label", position, text);

        public static void Box(Rect position, string text, GUIStyle style = null) => Record("Box", position, text);

        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode = ScaleMode.StretchToFill, bool alphaBlend = true, float imageAspect = 0) =>
            Record("Texture", position, image?.name);
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Image : Component
    {
        public Sprite sprite;
    }

    public class Button : Component
    {
    }
}
