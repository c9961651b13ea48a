/*
 * Shows one buff as an icon plus a "+value" label read from config by buff id. The buff atlas is
 * loaded on the first setBuffID and kept in a static field shared by all instances.
 */
using UnityEngine;


namespace CyviDor{
	public class BuffUIWrapper : UIWrapper
	{
		public UISpriteWrapper m_icon;
		public UILabelWrapper m_value;
		
		public static UIAtlas buffAtlas = null;
		
		public BuffUIWrapper()
		{
			
		}
		
		protected override void onDispose(bool destroy)
		{
			base.onDispose (destroy);
			UIWrapperHelper.instance.dispose (m_icon, false, destroy, true);
			m_icon = null;
			UIWrapperHelper.instance.dispose (m_value, false, destroy, true);
			m_value = null;
		}
		
		public override int width
		{
			get
			{
				// Reported width is the icon's width plus the label's width; setting it goes to
				// the base.
				return m_icon.width + m_value.width;
			}
			set{
				base.width = value;
			}
		}
		
		
		public override int height
		{
			get
			{
				return m_icon.width;
			}
			set{
				base.height = value;
			}
		}
		
		
			
		public void setBuffID(int id)
		{
			if (null == buffAtlas)
			{
				string path = ResourcePath.BUFF_ICON_SAMLL_ATLAS;
				buffAtlas = ApplicationControllerCenter.getInstance().loadApplicationController().startLoadNow<UIAtlas>(LoadApplicationController.LoadAssetType.Atlas, path, path, false, false, false);
			}
			
			// If table 117 has no entry for the id, the icon is left unchanged and the label shows
			// "+??".
			BuffConfigData data = ConfigDataManagerCenter.getInstance().getData(117, id) as BuffConfigData;
			if(data != null)
			{
				KeyValueVO addParam = data.getAddParamVO();
				// The atlas is assigned only when it differs; the sprite is then named by the icon
				// id and snapped to size.
				if(m_icon.atlas != buffAtlas)
				{
					m_icon.atlas = buffAtlas;
				}
				m_icon.spriteName = string.Format("{0}", data.getIconID());
				m_icon.snap();
				m_value.setText(StringUtils.combine("+", data.getAddParamValueStr()));
			}else
			{
				m_value.setText("+??");
			}
		}
	}
}
