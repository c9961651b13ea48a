/*
 * Called with the finished number and its ImageNumberWrapper when a number animation ends.
 */
namespace CyviDor
{
    public interface IImageNumberFinishEventListener
    {
        void onNumAnimationFinish(int finishNum, ImageNumberWrapper wrapper);
    }
}
