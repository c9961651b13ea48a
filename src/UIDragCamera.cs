using UnityEngine;

/// <summary>
/// Add this script to an object if you want to be able to drag the camera contents around.
/// Press, drag and scroll events are forwarded to the draggable camera.
/// </summary>

[ExecuteInEditMode]
[AddComponentMenu("NGUI/Interaction/Drag Camera")]
public class UIDragCamera : MonoBehaviour
{
	/// <summary>
	/// Target camera to affect.
	/// </summary>

	public UIDraggableCamera draggableCamera;

	void Awake ()
	{
		// The parents are searched only when no camera was assigned. With ExecuteInEditMode, this
		// also runs in the editor.
		if (draggableCamera == null)
			draggableCamera = NGUITools.FindInParents<UIDraggableCamera>(gameObject);
	}

	void OnPress (bool isPressed)
	{
		// With no camera found, input is dropped rather than forwarded.
		if (enabled && NGUITools.GetActive(gameObject) && draggableCamera != null)
			draggableCamera.Press(isPressed);
	}

	void OnDrag (Vector2 delta)
	{
		if (enabled && NGUITools.GetActive(gameObject) && draggableCamera != null)
			draggableCamera.Drag(delta);
	}

	void OnScroll (float delta)
	{
		if (enabled && NGUITools.GetActive(gameObject) && draggableCamera != null)
			draggableCamera.Scroll(delta);
	}
}
