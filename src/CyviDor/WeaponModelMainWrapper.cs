/*
 * Holds the main weapon sprite and a list of slot wrappers, and gives index-based access to each
 * slot's position, availability and liner index. Every accessor checks the range first and returns
 * a fallback for a bad index instead of throwing.
 */
using UnityEngine;
using System.Collections.Generic;

namespace CyviDor
{
	public class WeaponModelMainWrapper : MonoBehaviour , global::IDispose
	{
		public MeshUIWrapper sprite;
		public GameObject slotTemplate;
		public float slotGap = 0.5f;

		public List<WeaponModelSlotWrapper> slots = new List<WeaponModelSlotWrapper>();

		public void show() {
			gameObject.SetActive(true);
		}
		
		public void hide() {
			gameObject.SetActive(false);
		}

		public void resetSlots(int total) {
			
		}
		
		public void openSlot(int slotIndex) {
			
		}

		public void closeSlot(int slotIndex) {
			
		}

		protected void createSlot() {
			
		}
		
		protected void resortSlots() {
			
		}

		public void showSlots() {
			
		}

		public void hideSlots() {
			
		}

		public void lockSlot(int slotIndex) {
			
		}
		
		public void unlockSlot(int slotIndex) {
			
		}

		/// <summary>
		/// An index outside the list returns this object's own position, so callers always get a
		/// usable point.
		/// </summary>
		public Vector3 getSlotPosition(int slotIndex) {
			if (slotIndex < 0 || slotIndex >= slots.Count) {
				return transform.position;
			}

			return slots[slotIndex].transform.position;
		}

		/// <summary>
		/// True only when the slot is both opened and unlocked; a bad index counts as unavailable.
		/// </summary>
		public bool isSlotAvailable(int slotIndex) {
			if (slotIndex < 0 || slotIndex >= slots.Count) {
				return false;
			}

			return slots[slotIndex].equipEnable();
		}

		/// <summary>
		/// -1 doubles as the result for a bad index and for a slot with no liner.
		/// </summary>
		public int getSlotLiner(int slotIndex) {
			if (slotIndex < 0 || slotIndex >= slots.Count) {
				return -1;
			}

			return slots[slotIndex].getLinerIndex();
		}

		/// <summary>
		/// A bad index is ignored without any error.
		/// </summary>
		public void setSlotLiner(int slotIndex , int index) {
			if (slotIndex < 0 || slotIndex >= slots.Count) {
				return;
			}

			slots[slotIndex].setLinerIndex(index);
		}

		/// <summary>
		/// Disposes the sprite and every slot through the helper, then drops the lists and the
		/// template.
		/// </summary>
		public void dispose(bool destroy) {
			UIWrapperHelper.instance.dispose(sprite , false , destroy , true);
			sprite = null;
			UIWrapperHelper.instance.dispose<WeaponModelSlotWrapper>(slots , false , destroy , true);
			slots = null;
			slotTemplate = null;
		}
	}
}
