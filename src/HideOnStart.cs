/*
 * Deactivates its GameObject and disables itself in the first Start, so the object begins hidden
 * once play starts.
 */
using UnityEngine;

public class HideOnStart : MonoBehaviour 
{
	void Start()
	{
		gameObject.SetActive(false);
		enabled = false;
	}
}
