// Project enum (written from its callers SingleWipeWrapper, SingleResultWipeWrapper): attribute keys of the reward lists.
namespace CyviDor
{
    /// <summary>
    /// The key numbers of the rewards shown as attr2, attr9 and attr20 (other wrappers read key 9
    /// the same way).
    /// </summary>
    public enum AttributeType
    {
        ATT_EXP = 2,
        ATT_GOLD = 9,
        ATT_MYSTICAL_COIN = 20,
    }
}
