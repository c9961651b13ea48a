/*
 * A map button for one NPC. initNpc loads the NPC's config by ID and uses its icon for every
 * button state, and the config supplies the map coordinates. Clicks raise ON_CLICK_MAP_NPC with
 * the config.
 */
using UnityEngine;
 namespace CyviDor
{
	/**
	 * MapNpcWrapper
	 */
	public class MapNpcWrapper : UIImageButtonWrapper , IUIButtonWrapperEventListener
	{
		public int m_mapNpcID;
		private MapNpcConfigData m_config;
		
		public bool m_needClick = true;
		
		public MapNpcWrapper()
		{
		}
		
		protected override void onInitWrapper ()
		{
			addListener(this);
		}
		
		/// <summary>
		/// Ignores the click when clicking is turned off, when no config was loaded, or when the
		/// NPC type is TYPE_NORMAL.
		/// </summary>
		public void onUIButtonWrapperClick (IUIButtonWrapper wrapper)
		{
			if(!m_needClick)
				return;
			if(m_config == null)
			{
				return;
			}
			if(m_config.getMapNpcType() == MapNpcConfigData.TYPE_NORMAL)
			{
				return;
			}
			ApplicationFacade.instance.SendNotification("ON_CLICK_MAP_NPC",m_config);
		}
		
		public void onUIButtonWrapperDoubleClick (IUIButtonWrapper wrapper)
		{
			
		}
		
		public void onUIButtonWrapperPress (IUIButtonWrapper wrapper, bool pressed)
		{
		
		}
		
		/// <summary>
		/// Returns the configured x coordinate, or 0 if initNpc has not loaded a config.
		/// </summary>
		public float getRealPosX()
		{
			if(m_config != null)
			{
				return m_config.getCodinate().x;
			}
			return 0;
		}
		
		public float getRealPosY()
		{
			if(m_config != null)
			{
				return m_config.getCodinate().y;
			}
			return 0;
		}
		
		public void initNpc(int npcID)
		{
			m_mapNpcID = npcID;
			m_config = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.MAP_NPC , npcID) as MapNpcConfigData;
			if(null != m_config)
			{
				// All sprite states use the icon, so pressing or disabling the button does not
				// change its image.
				m_sprite.spriteName = m_config.getIcon().ToString();
				sprite.snap();
				this.normalSprite = m_config.getIcon().ToString();
				this.pressedSprite =  m_config.getIcon().ToString();
				this.disabledSprite = m_config.getIcon().ToString();
			}
		}
		
		public void moveToPostion(float x,float y)
		{
			this.x = x;
			this.y= y;
		}
		
	}
}
