// Project class (written from its caller SGamePlayer): move types a fighter reports that EntityMove_MoveType does not name.
namespace CyviDor
{
    public class ProtoCommandDef
    {
        /// <summary>
        /// A plain report of the current position (the value DaTiMediator sends as 0x18).
        /// </summary>
        public const int Player_Move_Directly = 24;
    }
}
