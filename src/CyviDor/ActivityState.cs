// Project class (written from its callers ActivityKeyStateObjectManager and KeyActivityController): the state of a key in the key-state history.
namespace CyviDor
{
    /// <summary>
    /// The values are those of ActivityKeyStateDefine (none, released, pressed); AS_MAX stands for
    /// "any state" in removeStateObjectBeyondTime.
    /// </summary>
    public enum ActivityState
    {
        AS_DEFAULT = ActivityKeyStateDefine.KEYSTATE_NONE,
        AS_UP = ActivityKeyStateDefine.KEYSTATE_RELEASED,
        AS_DOWM = ActivityKeyStateDefine.KEYSTATE_PRESSED,
        AS_MAX = 4,
    }
}
