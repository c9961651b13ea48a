// Project class (written from its caller FightPlayerManager): fighter states that PlayerStateDefine does not name.
namespace CyviDor
{
    /// <summary>
    /// Compared with getState()/getSubState() like the PlayerStateDefine flags, so they use the
    /// bits PlayerStateDefine leaves free (20 to 23).
    /// </summary>
    public class PlayerState
    {
        public const uint INVINCIBLE   = 0x00100000;
        public const uint SUPER_ARMOR  = 0x00200000;
        public const uint NEXT_ATTACK  = 0x00400000;
        public const uint HURT_SPECIAL = 0x00800000;
    }
}
