/*
 * Remembers the last scene, building and entry point; reset zeroes all four fields for reuse.
 */
namespace CyviDor
{
	public class LastSceneVO
	{
		public int sceneId;
		public int buildingType;	
		public int landingId;	//入口编号，生成出生点传送阵用
		public int landingIndex;	//入口所在节点，在最终寻路时生成节点使用


		public LastSceneVO ()
		{
		}
		
		public void reset()
		{
			sceneId = 0;
			buildingType = 0;
			landingId = 0;
			landingIndex = 0;
		}
	}
}
