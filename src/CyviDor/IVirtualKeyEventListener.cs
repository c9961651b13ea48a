/*
 * Contract for receivers of virtual key and joystick presses, where press events take a direction
 * that defaults to 0.
 */
namespace CyviDor
{
	/// <summary>
	/// 虚拟鼠标按键 listener所应该实现的接口
	/// </summary>
    public interface IVirtualKeyEventListener
    {
        void setKeyIndex(int value);

		void onKeyDownEvent(int keyCode, float dir = 0.0f, bool forced = false);

        void onKeyUpEvent(int keyCode, bool forced = false);

        /// <summary>
        /// Only the joystick press returns a bool, unlike the key events.
        /// </summary>
        bool onJoystickDownEvent(int keyCode, float dir = 0.0f);

        void onJoystickUpEvent(int keyCode);

        void notifyKeyDirectly();
    }
}
