// Project enum (written from its callers): weapon kinds whose skill slot the guide checks for a possible rank-up.
namespace CyviDor
{
    public enum kWeaponType
    {
        TYPE_WEAPON_YUMAO = 1,
        TYPE_WEAPON_YUJIAN = 2,
        TYPE_WEAPON_YUFA = 3,
        TYPE_WEAPON_YUDAO = 4
    }
}
