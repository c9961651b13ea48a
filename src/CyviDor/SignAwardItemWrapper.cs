/*
 * One day cell in a sign-in award grid. onInitWrapper loads the sign config, entry 1 of table 207.
 * setDetails(day) stores the day as the param, hooks the first entry of that day's drop bag and
 * shows or hides a VIP line. setState(day) shows the signed look, or the unsigned look with a
 * marker on the current day or the resign day. resetWrapper clears the cell.
 */
namespace CyviDor
{
	using UnityEngine;
	public class SignAwardItemWrapper : ButtonHookWrapper
	{
		public UILabelWrapper	vipLabel;
		public UIWrapper m_curDaySP;

		private int m_countIndex;
		private SignConfigData m_config;

        protected override void onDispose(bool destroy)
		{
			base.onDispose(destroy);
			UIWrapperHelper.instance.dispose(m_curDaySP,false,destroy);
			m_curDaySP = null;
			UIWrapperHelper.instance.dispose(vipLabel,false,destroy);
			vipLabel = null;
		}


		protected override void onInitWrapper()
		{
			m_config = CDMC.instance.getData(207, 1) as SignConfigData;
		}

		protected override void onWrapperInitialized()
		{
			base.onWrapperInitialized();
		}

		public void setDetails(int day)
		{
			// The param is set before the config check, so the day is stored even when the config
			// is missing.
			setParam(day);

			if(m_config == null)
				return;

			// day is 1-based here: day 1 reads drop bag index 0, while getVipDate gets day
			// unchanged.
			int dropItemId = m_config.getDropBag(day - 1);

			// Only the first entry of the drop list is shown, with its value as the text.
			KeyValueVO vo = ConsumeUtility.getDropList(dropItemId)[0];

            UIUtility.hookLazyObjectWithWords(vo.m_key, vo.m_value.ToString(), this);

			KeyValueVO vipVo = m_config.getVipDate(day);
			if(vipVo!=null)
			{
				m_userWrapper.show();
				vipLabel.setText( LanguageConfig.instance.getCommonString(1811,vipVo.m_value));
			}
			else
			{
				m_userWrapper.hide();
			}

		}

		public void setState(int day)
		{
			// Hidden first so that only the current day or the resign day ends up marked.
			m_curDaySP.hide();
			bool isSigned = AppCC.instance.friendController.isDaySign(day);
			if(isSigned)
			{
				m_SP.show();
				m_dragHookWrapper.hide();
				m_labelTxt.hide();
			}
			else
			{
				m_dragHookWrapper.show();
                m_labelTxt.show();

                int curDay = AppCC.instance.friendController.getCurDay();
                int resignDay = AppCC.instance.friendController.getResignDay();
                // The resign-day marker appears only when the current day is already signed.
                bool canResign = AppCC.instance.friendController.isDaySign(curDay);
				//当前日金或者补签
				if(day == curDay)
				{
					m_curDaySP.show();
				}
				else if(day == resignDay && canResign)
				{
					m_curDaySP.show();
				}
				m_SP.hide();
			}

		}

		public void resetWrapper()
		{
			reset();
			
			m_SP.hide();
			m_userWrapper.hide();

		}
	}
}
