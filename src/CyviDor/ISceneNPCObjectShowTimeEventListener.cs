/*
 * Callback that hands back the NPC object when its show time completes.
 */
namespace CyviDor
{
    public interface ISceneNPCObjectShowTimeEventListener
    {
        void onSceneNPCObjectShowTimeComplete(ISceneNPCObject npcObj);
    }
}
