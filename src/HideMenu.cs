/*
 * Space toggles object_to_hide between active and inactive, and Escape asks the application to
 * quit.
 */
using UnityEngine;

[System.Serializable]
public class HideMenu : MonoBehaviour
{
		public GameObject object_to_hide;
public virtual void Update ()
		{
				if (Input.GetKeyDown (KeyCode.Space))
						if (object_to_hide.activeSelf == false)
								object_to_hide.SetActive (true);
						else
								object_to_hide.SetActive (false);
				if (Input.GetKeyDown (KeyCode.Escape))
						Application.Quit ();
		}
}
