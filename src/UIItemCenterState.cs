/*
 * Per-object flag component whose only data is canBeCenter, on by default.
 */
using UnityEngine;

public class UIItemCenterState : MonoBehaviour {
	public bool canBeCenter = true;
}
