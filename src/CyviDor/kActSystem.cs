// Project enum (written from its callers): the systems the "become strong" scores are given for (VO.getScoreBy and the config sys ids compared with it).
namespace CyviDor
{
    public enum kActSystem
    {
        FLY = 1,
        FLY_TALANT = 2,
        FLY_RANK = 3,
        PET_RANK = 4,
        SKILL = 5,
        WEAPON = 6,
        WEAPON_QUALITY = 7,
        WEAPON_STUDY = 8,
        GANG_SKILL = 9,
        EQUIP = 10,
        EQUIP_RANK = 11,
        HOME = 12,
        AVATAR_BOAT = 13,
        AVATAR_VEHICLE = 14,
        AVATAR_FLIGHT = 15,
    }
}
