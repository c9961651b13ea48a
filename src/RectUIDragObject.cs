using UnityEngine;
using System;



/// <summary>
/// Add this script to an object and it will be draggable.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Drag Object")]
[ExecuteInEditMode]

public class RectUIDragObject : UIDragObject
{
	
}
