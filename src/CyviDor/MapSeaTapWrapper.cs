/*
 * Map button for one sea-tap NPC. setSeaTapState loads its config and scene, decides whether it is
 * open, and sets the open or not-open sprite, the label and the enabled state to match. A click
 * sends ON_CLICK_SEA_TAP_NPC with the config.
 */
using UnityEngine;
 namespace CyviDor
{
	/**
	 * MapSeaTapWrapper
	 */
	public class MapSeaTapWrapper : UIImageButtonWrapper , IUIButtonWrapperEventListener
	{
		public int m_mapNpcID;
		private MapNpcConfigData m_config;
		public UISpriteWrapper m_openSP;
		public UISpriteWrapper m_notOpenSP;
		public MapSeaTapWrapper()
		{
		}
		
		protected override void onInitWrapper ()
		{
			addListener(this);
		}
		
		protected override void onDispose (bool destroy)
		{
			base.onDispose (destroy);
			UIWrapperHelper.instance.dispose(m_openSP, false,destroy);
			m_openSP = null;
			UIWrapperHelper.instance.dispose(m_notOpenSP, false,destroy);
			m_notOpenSP = null;
		}
		
		public void onUIButtonWrapperClick (IUIButtonWrapper wrapper)
		{
			if(m_config == null)
			{
				return;
			}
			ApplicationFacade.instance.SendNotification("ON_CLICK_SEA_TAP_NPC",m_config);
		}
		
		public void onUIButtonWrapperDoubleClick (IUIButtonWrapper wrapper)
		{
			
		}
		
		public void onUIButtonWrapperPress (IUIButtonWrapper wrapper, bool pressed)
		{
		
		}
		
		/// <summary>
		/// Reads coordinates from the config loaded by setSeaTapState, so that call must come
		/// first.
		/// </summary>
		public float getRealPosX()
		{
			return m_config.getCodinate().x;
		}
		
		public float getRealPosY()
		{
			return m_config.getCodinate().y;
		}
		
		/// <summary>
		/// Closed, blank and disabled state that setSeaTapState starts from; scenes it cannot
		/// resolve stay like this.
		/// </summary>
		public void reset()
		{
			m_userLabel.text = string.Empty;
			
			m_openSP.hide();
			m_notOpenSP.hide();
			
			isEnabled = false;
		}
		
		public void setSeaTapState(int npcID)
		{
			reset();
			
			m_mapNpcID = npcID;
			m_config = ConfigDataManagerCenter.getInstance().getData(86 , npcID) as MapNpcConfigData;
			
			SceneConfigData sceneConfig = ConfigDataManagerCenter.getInstance().getData(10,m_config.getSceneID()) as SceneConfigData;
			// With no scene config, the button keeps the reset state.
			if(sceneConfig == null)
			{
				return;
			}
			
			// Scene type 1 is shown open at once with the scene name; scene types other than 1 and
			// 3 keep the reset state.
			if(sceneConfig.getSceneType() == 1)
			{
				m_openSP.show();
				isEnabled = true;
				m_userLabel.text = sceneConfig.getName();
			}
			else if(sceneConfig.getSceneType() == 3) 
			{
				// For scene type 3, openness comes from the island config. Island type 5 asks
				// isSysOpen(31), island type 1 needs a nonzero island state, and any other island
				// type stays closed.
				bool isOpen = false;
				IsLandBagConfigData islandBagData = ConfigDataManagerCenter.getInstance().getData(18,sceneConfig.getSceneValue()) as IsLandBagConfigData;
				//法阵
				if(islandBagData.getIslandType() == 5)
				{
					isOpen = AppCC.instance.myPlayerController.isSysOpen(31);
				}
				else if(islandBagData.getIslandType() == 1)
				{
					int islandBagID = AppCC.instance.copyController.getIslandState( islandBagData.getID() );
					if(islandBagID != 0)
					{
						isOpen = true;
					}
				}
				
				if(isOpen)
				{
					isEnabled = true;
					m_openSP.show();
					m_userLabel.text = sceneConfig.getName();
				}
				else
				{
					// A closed scene shows the not-open sprite, stays disabled and shows '?' in
					// place of its name.
					m_notOpenSP.show();
					m_userLabel.text = "?";
				}
			}
		}
		
		public void moveToPostion(float x,float y)
		{
			this.x = x;
			this.y = y;
		}
		
	}
}
