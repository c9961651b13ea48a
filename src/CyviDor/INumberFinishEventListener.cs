/*
 * Called with the finished number and its AnimationNumberWrapper when a number animation ends.
 */
namespace CyviDor
{
    public interface INumberFinishEventListener
    {
        void onNumAnimationFinish(int finishNum, AnimationNumberWrapper wrapper);
    }
}
