/*
 * Single persistent handler that receives NGUI UICamera events and forwards click, double-click,
 * drag, drop and press events to delegates that other code assigns. Inst creates its GameObject on
 * first access if none exists. Awake then registers that object with UICamera and keeps it across
 * scene loads. Each event is forwarded only when CanProcessEvent passes.
 */
using UnityEngine;

public class SZUITouchHandler : MonoBehaviour
{

	// start of singleton class -----------------------------------------------------
	static SZUITouchHandler _inst;

	public static SZUITouchHandler Inst
	{
		get 
		{
			// AddComponent runs Awake at once, so registration and DontDestroyOnLoad already
			// happen inside this getter.
			if (_inst == null)
			{
				GameObject go = new GameObject("SZUITouchHandler");
				_inst = go.AddComponent<SZUITouchHandler>();
			}
			return _inst;
		}
	}
	// end of singleton class ------------------------------------------------------

	GameObject thisGO;

	#region Readonly & Static Fields
    // Predefined member functions
    public delegate void VoidDelegate(GameObject go);
    public VoidDelegate onClick;
    public VoidDelegate onDoubleClick;

    public delegate void BoolDelegate(GameObject go, bool state);
    public BoolDelegate onHover;
    public BoolDelegate onPress;
    public BoolDelegate onSelect;

    public delegate void FloatDelegate(GameObject go, float delta);
    public FloatDelegate onScroll;

    public delegate void VectorDelegate(GameObject go, Vector2 delta);
    public VectorDelegate onDrag;

	public delegate void ObjectDelegate(GameObject go, GameObject draggedObject);
	public ObjectDelegate onDrop;

    public delegate void StringDelegate(GameObject go, string text);
    public StringDelegate onInput;

    public delegate void KeyCodeDelegate(GameObject go, KeyCode key);
	public KeyCodeDelegate onKey;
	#endregion

	void Awake()
	{
		// The first instance registers as UICamera.genericEventHandler, so UICamera sends it its
		// events besides the normal recipient.
		if (_inst == null || _inst == this )//which means runtime start the object or object is the singleton
		{
			_inst = this;
			thisGO = this.gameObject;
			UICamera.genericEventHandler = thisGO;

			DontDestroyOnLoad(thisGO);
		}

		//which means other object has been the singleton
		if ( _inst != null && _inst != this )
		{
			// A later duplicate destroys its whole GameObject, so the registered handler stays
			// unique.
			Destroy(this.gameObject);

			Debug.LogWarning("Just one SZUITouchHander can be existed");
		}
	}

	/// <summary>
	/// Forwards only while the dragged widget is still under the pointer.
	/// </summary>
	bool CanProcessEvent()
	{
		bool isOk = false;

		if (UICamera.hoveredObject == UICamera.currentTouch.dragged) 
		{
			isOk = true;
		}
		return isOk;
	}

	#region function for button
	//**********************************************************************************
	void OnClick ()
	{
		if ( !CanProcessEvent() ) return;

		if ( onClick != null ) 
		{
			// Callbacks receive the handler's own GameObject, not the widget that was clicked; the
			// same holds for every forwarded event below.
			onClick(thisGO);
		}
	}

	//**********************************************************************************
	void OnDoubleClick ()
	{
		if ( !CanProcessEvent() ) return;

		if ( onDoubleClick != null ) 
		{
			onDoubleClick(thisGO);
		}
	}

	//**********************************************************************************
	void OnDrag (Vector2 delta)
	{
		if ( !CanProcessEvent() ) return;

		if ( onDrag != null ) 
		{
			onDrag(thisGO, delta);
		}
    }

	//**********************************************************************************
	void OnDrop (GameObject go)
	{
		if ( !CanProcessEvent() ) return;

		if ( onDrop != null ) 
		{
			onDrop(thisGO, go);
		}
	}

	//**********************************************************************************
	void OnPress (bool isDown)
	{
		if ( !CanProcessEvent() ) return;

		if ( onPress != null ) 
		{
			onPress(thisGO, isDown);
		}
	}
	#endregion
}
