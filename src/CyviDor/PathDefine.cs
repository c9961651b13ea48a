// Project class (written from its callers): the "no value" marker of path finding (an NPC without parameter has npcParam -1, as PathVOForNPC sets it).
namespace CyviDor
{
    public class PathDefine
    {
        public const int PATH_NONE = -1;
    }
}
