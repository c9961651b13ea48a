// EasyTouch stand-in (touch-gesture plug-in, not served by any registry): the on-screen EasyJoystick with the game's per-stick key table, and the MovingJoystick its events carry.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The stick state handed to the EasyJoystick events.
/// </summary>
public class MovingJoystick
{
	public string joystickName;
	public EasyJoystick joystick;
	public Vector2 joystickAxis;

	/// <summary>
	/// The stick angle measured clockwise from up: up 0, right 90, left -90, down 180.
	/// </summary>
	public float Axis2Angle(bool inDegree = true)
	{
		float angle = Mathf.Atan2(joystickAxis.x, joystickAxis.y);
		return inDegree ? angle * Mathf.Rad2Deg : angle;
	}
}

/// <summary>
/// A virtual stick: holds what is set on it and draws nothing. Beside it, a static table keeps,
/// per stick index, the key bits pressed and the direction, which the game's controls write and
/// its key-state readers read.
/// </summary>
public class EasyJoystick : MonoBehaviour
{
	public delegate void JoystickMoveHandler(MovingJoystick move);
	public delegate void JoystickMoveEndHandler(MovingJoystick move);
	public delegate void JoystickTouchStartHandler(MovingJoystick move);
	public delegate void JoystickTouchUpHandler(MovingJoystick move);

	public static event JoystickMoveHandler On_JoystickMove;
	public static event JoystickMoveEndHandler On_JoystickMoveEnd;
	public static event JoystickTouchStartHandler On_JoystickTouchStart;
	public static event JoystickTouchUpHandler On_JoystickTouchUp;

	/// <summary>
	/// Set from GameCommonInfo.bCanUseKeyboard.
	/// </summary>
	public static bool bCanUseKeyboard;

	private static readonly Dictionary<int, int> s_keyPressed = new Dictionary<int, int>();
	private static readonly Dictionary<int, float> s_keyDirection = new Dictionary<int, float>();

	public bool enable = true;
	public bool isActivated = true;
	public bool showTouch = true;
	public bool showDeadZone = true;
	public bool DynamicJoystick;
	public bool DynamicMove;
	public float touchSize = 30f;
	public Vector2 joystickTouch;
	public Vector2 joystickAxis;

	private Vector2 m_staticCenter;
	private Vector2 m_dynamicCenter;

	/// <summary>
	/// Replaces the key bits held for the stick index; 0 releases all.
	/// </summary>
	public static void setKeyPressed(int key, int index = 0)
	{
		s_keyPressed[index] = key;
	}

	public static bool isKeyPressed(int key, int index = 0)
	{
		int pressed;
		return s_keyPressed.TryGetValue(index, out pressed) && (pressed & key) != 0;
	}

	/// <summary>
	/// True if any stick index holds one of the key bits.
	/// </summary>
	public static bool existKeyPressed(int key)
	{
		foreach (int pressed in s_keyPressed.Values) {
			if ((pressed & key) != 0) return true;
		}
		return false;
	}

	public static void setKeyDirection(float direction, int index = 0)
	{
		s_keyDirection[index] = direction;
	}

	public static float getKeyDirection(int index = 0)
	{
		float direction;
		return s_keyDirection.TryGetValue(index, out direction) ? direction : 0f;
	}

	/// <summary>
	/// The centre of the stick at rest, in screen pixels.
	/// </summary>
	public Vector2 getStaticJoystickCenter()
	{
		return m_staticCenter;
	}

	/// <summary>
	/// The centre a dynamic stick moved to, in screen pixels.
	/// </summary>
	public Vector2 getDynamicJoystickCenter()
	{
		return m_dynamicCenter;
	}

	public void resetTouchStates()
	{
		joystickTouch = Vector2.zero;
		joystickAxis = Vector2.zero;
		m_dynamicCenter = m_staticCenter;
	}
}
