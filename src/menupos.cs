/*
 * Places a GUITexture button at pixel offsets pX, pY from the top-left in viewport coordinates and
 * highlights it on hover. On click it loads loading_scene, and the static loading_on flag makes
 * OnGUI draw Loading_Screen until loading finishes.
 */
using UnityEngine;

[System.Serializable]
[ExecuteInEditMode()]

public class menupos : MonoBehaviour
{
public 		float pX;
public 		float pY;

		Color savecolor;
		public int loading_scene;
		public static bool loading_on;
		public Texture2D Loading_Screen;
public 		float ydist=0; //pixel distance between multiple buttons
		
public 		virtual void Start ()
		{
		}
		
public 		virtual void Update ()
		{
				// pX: pixelwidth from the left
				// pY: pixelheight from the top

				float px = (pX / Screen.width);
				// Viewport y runs bottom-up, so pY 100 on a 500-pixel screen gives 0.8; ydist is
				// subtracted in these viewport units.
				float py = 1 - (pY / Screen.height);

		transform.position = new Vector3 (px, py - ydist, transform.position.z);
		}

		public virtual void OnMouseEnter ()
		{
				// Saves the current color so that OnMouseExit can restore it.
				savecolor = guiTexture.color;
				guiTexture.color = Color.red * 0.5f;
		}

		public virtual void OnMouseExit ()
		{
				guiTexture.color = savecolor;
		}

		public virtual void OnMouseUp ()
		{
				loading_on = true;
				Application.LoadLevel (loading_scene);

		}

		public virtual void Show (bool b)
		{
				enabled = b;	
				if (guiTexture)
						guiTexture.enabled = b;
				if (guiText)
						guiText.enabled = b;
		}

		public virtual void OnGUI ()
		{
				if (loading_on) {
						Camera.main.SendMessage ("fadeOut");
						GUI.depth = -10;
						if (Application.isPlaying == true)
								GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), Loading_Screen);
				}
				if (!Application.isLoadingLevel) {
						loading_on = false;
						if (Application.isPlaying == true)
								Camera.main.SendMessage ("fadeIn");
				}
		}
}
