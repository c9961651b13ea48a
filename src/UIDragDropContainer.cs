using UnityEngine;

/// <summary>
/// Container that dragged items can be dropped into.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Drag and Drop Container")]
public class UIDragDropContainer : MonoBehaviour
{
	/// <summary>
	/// Container that items will be reparented to when a drag&drop operation begins.
	/// Use this if you have your items wrapped by some other container, such as is the case with UIGrid.
	/// </summary>

	public Transform reparentTarget;

	protected virtual void Start ()
	{
		// This defaults to the container itself. Overrides of Start must call the base to keep
		// this default.
		if (reparentTarget == null) reparentTarget = transform;
	}
}
