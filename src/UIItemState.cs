/*
 * Shows or hides its GameObject from two flags; it can be active only when activated and useful
 * are both true. hideUnuseful decides whether clearing useful hides it.
 */
using UnityEngine;

public class UIItemState : MonoBehaviour
{
	public bool activated = true;
	public bool useful = true;
	public bool hideUnuseful = true;

	public void setUseFul(bool value) {
		useful = value;
		if (hideUnuseful) {
			if (useful) {
				show();
			}
			else {
				hide();
			}
		}
		else {
			show();
		}
	}

	public void activeItem() {
		activated = true;
		if (useful) {
			show();
		}
	}
	public void deactiveItem() {
		activated = false;
		hide();
	}
	/// <summary>
	/// Does nothing unless both flags hold; an object that is already active is left as it is.
	/// </summary>
	public void show() {
		if (gameObject.activeSelf) {
			return;
		}
		if (!activated) {
			return;
		}
		if (!useful) {
			return;
		}
		gameObject.SetActive(true);
	}
	public void hide() {
		if (!gameObject.activeSelf) {
			return;
		}
		gameObject.SetActive(false);
	}
}
