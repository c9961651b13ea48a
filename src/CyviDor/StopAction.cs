/*
 * Carries a stop position as integer coordinates, each -1 when not given.
 */
namespace CyviDor
{
	/**
	 * 停止action数据类
	 */
	public class StopAction:BaseFightAction
	{
		public int m_destX;
		public int m_destY;
		public int m_destZ;
		
		public StopAction(int x=-1, int y=-1, int z=-1)
		{
			m_destX = x;
			m_destY = y;
			m_destZ = z;
		}
	}
}
