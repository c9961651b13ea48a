/*
 * Each frame copies the main camera's world rotation onto this object, skipping frames when no
 * main camera exists.
 */
using UnityEngine;
using System. Collections;

[ExecuteInEditMode]
public class LookAtCamera360 : MonoBehaviour
{
	public LookAtCamera360 ()
	{
	}

	private void Update ()
	{
		if (Camera.main == null){
			return;
		}

		transform.eulerAngles = Camera.main.transform.eulerAngles;
	}
}
