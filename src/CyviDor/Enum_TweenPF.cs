// Game enum missing from the sources: tweener queue ids of the bag window (bagPF).
namespace CyviDor
{
    public enum Enum_TweenPF
    {
        BAG_SHOW_NONE = 1,
        BAG_SHOW_RIGHT = 2,
        BAG_OPEN_BOTTLE = 3,
    }
}
