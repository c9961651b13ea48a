 /*
  * Holds one map player's character ID and target coordinates.
  */
 namespace CyviDor
{
	/**
	 * MapPlayerData
	 */
	public class MapPlayerData
	{
		public int m_charid;
		public float m_targetPosX ;
		public float m_targetPosY ;
		public MapPlayerData()
		{
		}
		
	}
}
