// Project class (written from its callers): sets the size of an NGUI widget (GuideBlack resizes its cover sprite).
namespace CyviDor
{
    public class CyviDorUtility
    {
        public static void Resize(UIWidget widget, int width, int height)
        {
            if (widget == null)
            {
                return;
            }
            widget.width = width;
            widget.height = height;
        }
    }
}
