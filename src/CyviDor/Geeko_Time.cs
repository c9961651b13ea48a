// Project class (written from its callers): attribute keys of the grow-attribute list used when building a simulated player's public info.
namespace CyviDor
{
    public static class Geeko_Time
    {
        public static class Role
        {
            public const int GROWATTRI_ATT = (int)com.bridano.v2.enm.kPKAttr.enmPKAttr_Off;
            public const int GROWATTRI_ATT_MAX = (int)com.bridano.v2.enm.kPKAttr.enmPKAttr_MaxID;
        }
    }
}
