/*
 * Tracks one weapon slot's locked, opened and liner state, and mirrors each change onto its lock
 * icon, foreground and active flag. It is equippable only when it is opened and not locked.
 */
using UnityEngine;

namespace CyviDor
{
	public class WeaponModelSlotWrapper : MonoBehaviour , global::IDispose
	{
		public GameObject foreground;
		public MeshUIWrapper lockIcon;
		public MeshUIWrapper background;
		public BoxCollider boxCollider;

		private bool m_isLocked = false;
		private bool m_opened = true;
		/// <summary>
		/// -1 means no liner is linked; any index of 0 or more turns the foreground on.
		/// </summary>
		private int m_linerIndex = -1;


		
		public void setLock(bool value) {
			m_isLocked = value;

			if (m_isLocked) {
				lockIcon.show();
			}
			else {
				lockIcon.hide();
			}
		}
		
		public void setOpened(bool value) {
			m_opened = value;
			if (m_opened) {
				show();
			}
			else {
				hide();
			}
		}

		public void setLinerIndex(int value) {
			m_linerIndex = value;
			// The foreground shows exactly when a liner is linked.
			foreground.SetActive(m_linerIndex >= 0);
		}

		public int getLinerIndex() {
			return m_linerIndex;
		}

		public bool isOpened() {
			return m_opened;
		}

		public bool isLocked() {
			return m_isLocked;
		}

		/// <summary>
		/// Read by WeaponModelMainWrapper.isSlotAvailable.
		/// </summary>
		public bool equipEnable() {
			return m_opened && !m_isLocked;
		}
		
		public void show() {
			gameObject.SetActive(true);
		}
		
		public void hide() {
			gameObject.SetActive(false);
		}

		/// <summary>
		/// Disposes only the background; lockIcon and foreground are not released here.
		/// </summary>
		public void dispose(bool destroy) {
			UIWrapperHelper.instance.dispose(background , false , destroy , true);
			background = null;
			boxCollider = null;
		}
	}
}
