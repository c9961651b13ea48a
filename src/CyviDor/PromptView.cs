/*
 * Groups the four ComplexPromptMessageBox slots and applies the same operation to each assigned
 * box: init gives every box the shared tween key and hides it, and hideAll, clear and
 * onScreenResize forward to the boxes. The audio id fields are only held here and are not read by
 * this class.
 */
using System.Collections.Generic;

using UnityEngine;

namespace CyviDor
{
	public class PromptView : MonoBehaviour
	{
		/// <summary>
		/// Any slot may be left unassigned. Every method checks each slot for null before using it,
		/// so an unassigned box is skipped.
		/// </summary>
		public ComplexPromptMessageBox			complexConfirm;
		public ComplexPromptMessageBox			complexClickable;
		public ComplexPromptMessageBox			complexAuto;
		public ComplexPromptMessageBox			complexCost;
		/// <summary>
		/// These audio lists and ids are not read within this class.
		/// </summary>
		public List<string>				audioIds_show = new List<string>();
		public List<string>				audioIds_hide = new List<string>();
		public List<string>				audioIds_cancel = new List<string>();
		public string					audioId_commonOpen = string.Empty;
		public string					audioId_commonClose = string.Empty;
		public string					audioId_errorOpen = string.Empty;
		public string					audioId_errorClose = string.Empty;
		public string					audioId_itemOpen = string.Empty;
		public string					audioId_itemClose = string.Empty;
		public string					audioId_confirmOpen = string.Empty;
		public string					audioId_confirmOk = string.Empty;
		public string					audioId_confirmCancel = string.Empty;

		/// <summary>
		/// Run this before showing any box, because the show and hide tweens of each box look up
		/// their queues by this key.
		/// </summary>
		public void init(string tweenKey)
		{
			if (null != complexConfirm) {
				complexConfirm.setTweenKey(tweenKey);
				complexConfirm.hide();
			}
			if (null != complexClickable) {
				complexClickable.setTweenKey(tweenKey);
				complexClickable.hide();
			}
			if (null != complexAuto) {
				complexAuto.setTweenKey(tweenKey);
				complexAuto.hide();
			}
			if (null != complexCost) {
				complexCost.setTweenKey(tweenKey);
				complexCost.hide();
			}
		}

		public void hideAll()
		{
			if (null != complexConfirm) {
				complexConfirm.hide();
			}
			if (null != complexClickable) {
				complexClickable.hide();
			}
			if (null != complexAuto) {
				complexAuto.hide();
			}
			if (null != complexCost) {
				complexCost.hide();
			}
		}

		public void clear()
		{
			if (null != complexConfirm) {
				complexConfirm.clear();
			}
			if (null != complexClickable) {
				complexClickable.clear();
			}
			if (null != complexAuto) {
				complexAuto.clear();
			}
			if (null != complexCost) {
				complexCost.clear();
			}
		}

		public void onScreenResize()
		{
			if (null != complexConfirm) {
				complexConfirm.onScreenResize();
			}
			if (null != complexClickable) {
				complexClickable.onScreenResize();
			}
			if (null != complexAuto) {
				complexAuto.onScreenResize();
			}
			if (null != complexCost) {
				complexCost.onScreenResize();
			}
		}
	}
}
