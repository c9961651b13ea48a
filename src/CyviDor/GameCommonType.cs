// Project class (written from its callers): EasyJoystick key indexes of the two joysticks, as ControlPanelView sets them (main 0, sub 1).
namespace CyviDor
{
    public class GameCommonType
    {
        public const int JOYSTICK_TYPE_Main = 0;
        public const int JOYSTICK_TYPE_Sub = 1;
    }
}
