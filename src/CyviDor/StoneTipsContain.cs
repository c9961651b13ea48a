/*
 * Shows stone tips, either alone or next to a comparison. setDetails copies the given value object
 * into m_showVO. When its m_bool is set, only the equip tips show it. Otherwise the compare tips
 * show it, and for key 1 the equip tips also show the stone already inlaid in the matching weapon
 * slot. The layout is rebuilt with a gap of 10 after the tips are shown or hidden.
 */
using UnityEngine;

namespace CyviDor
{
	public class StoneTipsContain : UIWrapper, IUIButtonWrapperEventListener
	{
		public LayoutWrapper m_tipsLayout;
		public StoneTipsWrapper m_equipTips;
		public StoneTipsWrapper m_compareTips;
		public UISpriteWrapper m_tipsBgSP;
		/// <summary>
		/// Holds a field-by-field copy of the last vo. It is created once in onInitWrapper, so
		/// setDetails needs initialisation first.
		/// </summary>
		private KeyValueVO m_showVO;
		protected override void onDispose (bool destroy)
		{
			base.onDispose (destroy);
			UIWrapperHelper.instance.dispose (m_tipsLayout, false, destroy, true);
			m_tipsLayout = null;
			UIWrapperHelper.instance.dispose (m_equipTips, false, destroy, true);
			m_equipTips = null;
			UIWrapperHelper.instance.dispose (m_compareTips, false, destroy, true);
			m_compareTips = null;
			UIWrapperHelper.instance.dispose (m_tipsBgSP, false, destroy, true);
			m_tipsBgSP = null;
		}

		public void onUIButtonWrapperClick (IUIButtonWrapper wrapper)
		{
		}

		public void onUIButtonWrapperDoubleClick (IUIButtonWrapper wrapper)
		{
		}

		public void onUIButtonWrapperPress (IUIButtonWrapper wrapper, bool pressed)
		{
		}

		protected override void onInitWrapper ()
		{
			base.onInitWrapper ();
			this.m_showVO = new KeyValueVO (0, 0);
		}

		/// <summary>
		/// Hides both tips; setDetails then shows only the ones that apply.
		/// </summary>
		public void reset ()
		{
			this.m_equipTips.hide ();
			this.m_compareTips.hide ();
		}

		public void setDetails (KeyValueVO vo)
		{
			this.reset ();
			this.m_showVO.m_key = vo.m_key;
			this.m_showVO.m_value = vo.m_value;
			this.m_showVO.m_param = vo.m_param;
			this.m_showVO.m_param2 = vo.m_param2;
			this.m_showVO.m_value2 = vo.m_value2;
			this.m_showVO.m_bool = vo.m_bool;
			if (this.m_showVO.m_bool) {
				this.m_equipTips.setDetails (vo);
				this.m_equipTips.show ();
			} else {
				KeyValueVO keyValueVO = null;
				if (vo.m_key == 1) {
					int inlaidStoneId = 0;
					// Gets a slot index from StoneView.getWeaponSameStoneSlot for vo.m_value, with
					// the inlaid stone id returned through the ref argument. A negative slot
					// leaves the compare tips shown alone.
					int sameSlot = StoneView.getWeaponSameStoneSlot (vo.m_value, ref inlaidStoneId);
					if (sameSlot >= 0) {
						keyValueVO = new KeyValueVO (0, 0);
						keyValueVO.m_key = 1;
						keyValueVO.m_value = inlaidStoneId;
						keyValueVO.m_param = this.m_showVO.m_param;
						// Setting m_bool to true shows this vo as equipped content, and m_value2
						// carries the slot.
						keyValueVO.m_bool = true;
						keyValueVO.m_value2 = sameSlot;
					}
				}
				if (keyValueVO != null) {
					this.m_equipTips.setDetails (keyValueVO);
					this.m_equipTips.show ();
				}
				this.m_compareTips.show ();
				this.m_compareTips.setDetails (vo);
			}
			this.m_tipsLayout.relayoutByGapWidth (10f, UIWidget.Pivot.Center);
		}
	}
}
