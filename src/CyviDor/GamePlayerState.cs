// Project class (written from its caller SGamePlayer): the turn directions a fighter reports with its position.
namespace CyviDor
{
    /// <summary>
    /// Sent as the keycode of a position message; SPlayerSyncController turns right on 1001 and
    /// left on 1002.
    /// </summary>
    public class GamePlayerState
    {
        public const int TURN_RIGHT = 1001;
        public const int TURN_LEFT = 1002;
    }
}
