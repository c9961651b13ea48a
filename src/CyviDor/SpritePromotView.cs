/*
 * Holds the tip, title, pet and system-open widgets used to present a promotion or unlock notice.
 * reset hides every tip widget. The setter methods fill text, icons and the hook from config data.
 * setOpenSys leaves the widgets untouched when no config entry exists for the id. onInitWrapper
 * and the number-animation callback do nothing.
 */
using com.bridano.v2.character;

namespace CyviDor
{
	internal class SpritePromotView : UIWrapper, INumberFinishEventListener
	{
		public UISpriteWrapper m_background;

		public NPetTipsWrapper m_petTips;
		public AwardNPetTipsWrapper m_award_petTips;
		public TextFieldWrapper m_sysOpenTxt;
		public UIWrapper m_petFirstGet;
		public ButtonHookWrapper m_hook;

		public NPetDetailsTipsWrapper m_petWrapper;

		public TitleTipsWrapper m_titleWrapper;
		
		protected override void onDispose( bool destroy )
		{
			base.onDispose( destroy );
			UIWrapperHelper.instance.dispose( m_background, false, destroy, true );
			m_background = null;

			UIWrapperHelper.instance.dispose( m_titleWrapper, false, destroy, true );
			m_titleWrapper = null;

			UIWrapperHelper.instance.dispose( m_petWrapper, false, destroy, true );
			m_petWrapper = null;

			UIWrapperHelper.instance.dispose( m_award_petTips, false, destroy, true );
			m_award_petTips = null;

			UIWrapperHelper.instance.dispose( m_petTips, false, destroy, true );
			m_petTips = null;

			UIWrapperHelper.instance.dispose( m_sysOpenTxt, false, destroy, true );
			m_sysOpenTxt = null;

			UIWrapperHelper.instance.dispose( m_hook, false, destroy, true );
			m_hook = null;

			UIWrapperHelper.instance.dispose( m_petFirstGet, false, destroy, true );
			m_petFirstGet = null;
		}

		protected override void onInitWrapper()
		{

		}

		/// <summary>
		/// Hides every tip widget except the background and the hook.
		/// </summary>
		public void reset()
		{
			m_petTips.hide();
			m_award_petTips.hide();
			m_sysOpenTxt.hide();
			m_petFirstGet.hide();

			m_petWrapper.hide();

			m_titleWrapper.hide();
		}

		/// <summary>
		/// The hook text comes from the key's display name. UIUtility then links the hook to the
		/// key and the value given as a string.
		/// </summary>
		public void setPetFirstGet( AttrKeyValue kv )
		{
			m_hook.m_Txt.text = ConfigDataManagerCenter.getKeyHtmName( kv.key );
			UIUtility.hookLazyObjectWithWords( kv.key, kv.value.ToString(), m_hook );
		}

		/// <summary>
		/// Fills the name, description, opening text and icon from the open-system config. An
		/// unknown id returns early, leaving the previous contents.
		/// </summary>
		public void setOpenSys( int sysid )
		{
			OpenSysConfigData openSysConfigData = CDMC.instance.getData( ConfigDataType.OPEN_SYS, sysid ) as OpenSysConfigData;
			if ( openSysConfigData == null )
			{
				return;
			}

			m_sysOpenTxt.m_label.text = openSysConfigData.getSysName();
			m_sysOpenTxt.m_content.text = openSysConfigData.getDesc();
			m_sysOpenTxt.m_content2.text = openSysConfigData.getOpenDesc();
			m_sysOpenTxt.m_SP.spriteName = openSysConfigData.getIcon();
		}

		public void onNumAnimationFinish( int finishNum, AnimationNumberWrapper wrapper )
		{

		}
	}
}
