// Stand-in for the Unity engine (4.x API): immediate-mode GUI. Each call is recorded for the host
// to print; a click that the host gives goes to the first Button or Toggle whose rect holds it.
using System;

namespace UnityEngine
{
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public class GUIStyle
    {
        public int fontSize;
        public TextAnchor alignment;
    }

    public class GUISkin
    {
        public GUIStyle label = new GUIStyle();
    }

    public class GUIContent
    {
        public string text, tooltip;
        public GUIContent(string text) : this(text, "") { }
        public GUIContent(string text, string tooltip) { this.text = text; this.tooltip = tooltip; }
    }

    public static class GUI
    {
        public static bool changed;
        public static Matrix4x4 matrix = Matrix4x4.identity;
        public static GUISkin skin = new GUISkin();

        public static void DrawTexture(Rect position, Texture image)
        {
            Host.Record("texture", position, image == null ? "(none)" : image.name);
        }

        public static void Label(Rect position, string text) { Label(position, new GUIContent(text), skin.label); }
        public static void Label(Rect position, GUIContent content) { Label(position, content, skin.label); }
        public static void Label(Rect position, string text, GUIStyle style) { Label(position, new GUIContent(text), style); }
        public static void Label(Rect position, GUIContent content, GUIStyle style)
        {
            Host.Record("label", position, content.text);
        }

        public static bool Button(Rect position, GUIContent content, GUIStyle style)
        {
            Host.Record("button", position, Name(content));
            return Clicked(position);
        }

        public static bool Toggle(Rect position, bool value, GUIContent content, GUIStyle style)
        {
            if (Clicked(position)) value = !value;
            Host.Record("toggle", position, Name(content) + (value ? " on" : " off"));
            return value;
        }

        static string Name(GUIContent content)
        {
            return content.tooltip != "" ? content.tooltip : content.text;
        }

        static bool Clicked(Rect position)
        {
            // The click is tested against the rect as passed, without GUI.matrix; Unity maps the
            // mouse through GUI.matrix, so under a scaled or rotated matrix a click hits a control
            // where that control is drawn.
            if (Host.click == null || !position.Contains(Host.click.Value)) return false;
            Host.click = null;
            changed = true;
            return true;
        }
    }

    public static class GUIUtility
    {
        public static void ScaleAroundPivot(Vector2 scale, Vector2 pivot)
        {
            GUI.matrix = Around(pivot, new Matrix4x4 { m00 = scale.x, m11 = scale.y }) * GUI.matrix;
        }

        public static void RotateAroundPivot(float angle, Vector2 pivot)
        {
            float c = (float)Math.Cos(angle / Mathf.Rad2Deg), s = (float)Math.Sin(angle / Mathf.Rad2Deg);
            GUI.matrix = Around(pivot, new Matrix4x4 { m00 = c, m01 = -s, m10 = s, m11 = c }) * GUI.matrix;
        }

        static Matrix4x4 Around(Vector2 pivot, Matrix4x4 m)
        {
            var to = new Matrix4x4 { m00 = 1, m11 = 1, m03 = pivot.x, m13 = pivot.y };
            var back = new Matrix4x4 { m00 = 1, m11 = 1, m03 = -pivot.x, m13 = -pivot.y };
            return to * m * back;
        }
    }
}
