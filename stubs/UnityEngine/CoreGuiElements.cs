// Part of the engine stand-in (UnityEngine): the legacy screen-space GUI components reached through Component.guiText/guiTexture (holders; nothing is drawn).
namespace UnityEngine
{
    public class GUIElement : Behaviour
    {
    }

    public sealed class GUITexture : GUIElement
    {
        public Color color { get; set; } = new Color(0.5f, 0.5f, 0.5f, 0.5f);
    }

    public sealed class GUIText : GUIElement
    {
    }
}
