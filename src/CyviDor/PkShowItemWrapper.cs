/*
 * Shows one activity entry built from a HuoDongConfigData: its name, description, not-open text,
 * icon and a remaining-count label. setDetails stores the config as the item's param, which lets
 * updateShow run it again later with the same config to refresh the count and the open state.
 */
using UnityEngine;

namespace CyviDor
{
	public class PkShowItemWrapper : UIImageButtonWrapper {
		public TextFieldWrapper m_titleTxt;
		public TextFieldWrapper m_countTxt;
		public UISpriteWrapper m_bgSP;
		public UISpriteWrapper m_iconSP;
		protected override void onDispose(bool destroy) {
			base.onDispose(destroy);
			UIWrapperHelper.instance.dispose(m_titleTxt, false, destroy, true);
			m_titleTxt = null;
			UIWrapperHelper.instance.dispose(m_countTxt, false, destroy, true);
			m_countTxt = null;
			UIWrapperHelper.instance.dispose(m_iconSP, false, destroy, true);
			m_iconSP = null;
			UIWrapperHelper.instance.dispose(m_bgSP, false, destroy, true);
			m_bgSP = null;
		}


		/// <summary>
		/// when the wrapper has been setted param, do the init work with param
		/// </summary>
		protected override void onInitWrapper()
		{
			base.onInitWrapper();
		}
		

		public void reset() {
			
		}
		//刷新通知
		public void updateShow()
		{
			var config = (HuoDongConfigData)this.getParam();
			setDetails(config);
		}
		public void setDetails(HuoDongConfigData config)
		{
			reset();
			setParam(config);
			//显示
			m_titleTxt.m_label.text = config.getName();
			m_titleTxt.m_content.text = config.getDesc();
			m_titleTxt.m_content2.text = config.getNotOpenDesc();
			m_iconSP.spriteName = config.getIcon();
			m_iconSP.snap();
			int isLeft = 0;
			// The remaining count for the config's system comes back through the ref argument.
			TopView.setSystemLeftCount(config.getSys(), ref isLeft);
			m_countTxt.m_label.text = isLeft.ToString();



			bool isOpen = AppCC.instance.myPlayerController.isSysOpen(config.getSys());
			// An entry that is closed, either in its config or for the player, shows its not-open
			// text, stops taking clicks and hides the count; an open entry shows the count only
			// when it is above zero.
			if (!config.isOpen() || !isOpen) {//未开放出现开启讯息
				m_titleTxt.m_content2.show();
				isCollideEnabled = false;
				m_countTxt.hide();
			}
			else {//开放隐藏
				m_titleTxt.m_content2.hide();
				isCollideEnabled = true;
				if (isLeft <= 0) {

					m_countTxt.hide();
				}
				else {
					m_countTxt.show();
				}
			}
		}
	}
}
