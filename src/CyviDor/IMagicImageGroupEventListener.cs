/*
 * Called with the MagicImageGroupWrapper when it finishes drawing.
 */
namespace CyviDor
{
    public interface IMagicImageGroupEventListener
    {
        void onFinishDraw(MagicImageGroupWrapper wrapper);
    }
}
