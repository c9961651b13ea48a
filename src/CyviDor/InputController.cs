// Project class (written from its caller SGamePlayer): the control modes reported to IPlayerControlModeChangeEventListener.
namespace CyviDor
{
    /// <summary>
    /// Two-parameter control (movement driven by parameters) or the normal four-direction key
    /// control.
    /// </summary>
    public class InputController
    {
        public const int PLAYER_USE_2_PARAM_CONTROL = 2;
        public const int PLAYER_USE_4_PARAM_CONTROL = 4;
    }
}
