// Project class (written from its caller BaseMoveStateController): the directions value of a move (MoveParams.directions).
namespace CyviDor
{
    /// <summary>
    /// The files pass 2 (the default: face left or right by the destination) and 360 (turn to the
    /// real direction); 0 turns nothing. The fixed-facing values follow.
    /// </summary>
    public class DirectionConfigNumber
    {
        public const int USE_FLIP_X = 2;
        public const int USE_FLIP_X_Right = 3;
        public const int USE_FLIP_X_Left = 4;
        public const int USE_DIRECTION_360 = 360;
    }
}
