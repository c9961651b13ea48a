// Project enum (written from its callers): character value types whose change makes the main navigation re-check what the player can do.
namespace CyviDor
{
    public enum ATTRTYPE
    {
        PATK = 1,
        MATK = 2,
        DEF = 3,
        SPIRIT = 4,
        SPD = 5,
        STA = 6,
        KILL = 7,
        MONEY = 8
    }
}
