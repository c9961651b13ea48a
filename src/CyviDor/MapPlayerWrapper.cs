/*
 * Map marker for a player. initPlayer stores the ID and target position in a MapPlayerData, while
 * moveToNewPostion moves the displayed marker separately from that stored target.
 */
using UnityEngine;


 
 namespace CyviDor
{
	/**
	 * MapPlayerWrapper
	 */
	public class MapPlayerWrapper : UIImageButtonWrapper
	{
		public UISpriteWrapper m_iconMC;
		public UISpriteWrapper m_quanSP;
		public MapPlayerData m_playerData;
		public MapPlayerWrapper()
		{
		}
		
		protected override void onInitWrapper ()
		{
			enableDefaultScale = false;
		}
		
		protected override void onDispose (bool destroy)
		{
			base.onDispose (destroy);
			UIWrapperHelper.instance.dispose(m_iconMC, false,destroy);
			m_iconMC = null;
			UIWrapperHelper.instance.dispose(m_quanSP, false,destroy);
			m_quanSP = null;
		}
		
		/// <summary>
		/// Requires initPlayer first, since m_playerData is only created there.
		/// </summary>
		public float getRealPosX()
		{
			return m_playerData.m_targetPosX;
		}
		
		public float getRealPosY()
		{
			return m_playerData.m_targetPosY;
		}
		
		
		public void updateRealPos(float x,float y)
		{
			m_playerData.m_targetPosX = x;
			m_playerData.m_targetPosY = y;
		}
		
		public void initPlayer(int charid,float x,float y)
		{
			// Reuses existing data, so repeated calls overwrite the values instead of allocating
			// new data.
			if(m_playerData == null)
			{
				m_playerData = new MapPlayerData();	
			}
			
			m_playerData.m_charid = charid;
			m_playerData.m_targetPosX = x;
			m_playerData.m_targetPosY = y;
		}
		public void moveToNewPostion(float x,float y)
		{
			this.x = x;
			this.y= y;
		}
	}
}
