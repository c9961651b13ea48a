// EasyTouch stand-in (touch-gesture plug-in, not served by any registry): EasyTouch's gesture events and the Gesture they carry. No touch input exists here, so the events fire only when raised.
using UnityEngine;

/// <summary>
/// One touch gesture as handed to the EasyTouch events; position is in screen pixels.
/// </summary>
public class Gesture
{
	public int fingerIndex;
	public Vector2 position;

	/// <summary>
	/// The position as a fraction of the screen size, (0,0) bottom left to (1,1) top right.
	/// </summary>
	public Vector2 NormalizedPosition()
	{
		return new Vector2(position.x / Screen.width, position.y / Screen.height);
	}

	/// <summary>
	/// The world point under the touch on the main camera: z is the distance from the camera, or
	/// with worldZ the world z the point lies on.
	/// </summary>
	public Vector3 GetTouchToWordlPoint(float z, bool worldZ = false)
	{
		Camera camera = Camera.main;
		float depth = worldZ ? z - camera.transform.position.z : z;
		return camera.ScreenToWorldPoint(new Vector3(position.x, position.y, depth));
	}
}

/// <summary>
/// The gesture events the game listens to, and a switch that turns them off.
/// </summary>
public class EasyTouch
{
	public delegate void TouchStartHandler(Gesture gesture);
	public delegate void TouchUpHandler(Gesture gesture);
	public delegate void SwipeStartHandler(Gesture gesture);
	public delegate void SwipeHandler(Gesture gesture);
	public delegate void SwipeEndHandler(Gesture gesture);

	public static event TouchStartHandler On_TouchStart;
	public static event TouchUpHandler On_TouchUp;
	public static event SwipeStartHandler On_SwipeStart;
	public static event SwipeHandler On_Swipe;
	public static event SwipeEndHandler On_SwipeEnd;

	private static EasyTouch m_instance;

	public bool enable = true;

	public static EasyTouch instance
	{
		get
		{
			if (m_instance == null) m_instance = new EasyTouch();
			return m_instance;
		}
	}

	public static void SetEnabled(bool enable)
	{
		instance.enable = enable;
	}

	/// <summary>
	/// Forgets the touches in progress; there are none without touch input.
	/// </summary>
	public void ResetTouches()
	{
	}
}
