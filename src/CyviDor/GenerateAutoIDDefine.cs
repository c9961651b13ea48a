/*
 * Static counters for generated ids, each set back to a fixed negative start by one of three reset
 * methods that differ in which counters they touch.
 */
namespace CyviDor
{
    /// <summary>
    /// 自动生成id的标志定义
    /// </summary>
    public class GenerateAutoIDDefine
    {
        //自动生成的角色id
        public static int ms_autoRoleID;
        //自动生成的飞行道具id
        public static int ms_autoMissileID;
        //自动生成的掉落id
        public static int ms_autoDropID;
        //自动生成的宠物id
        public static int ms_autoPet;

		public GenerateAutoIDDefine()
		{
			
		}

		/// <summary>
		/// Until a reset method first runs, every counter holds the static default of 0.
		/// </summary>
		public static void reset()
        {
            ms_autoRoleID = -100000000;
            ms_autoMissileID = -1000000000;
            ms_autoDropID = -10000000;
            ms_autoPet = -100000;
		}

        //改变地图的时候，只重置宠物
		public static void resetOnChangeScene()
		{
            ms_autoPet = -100000;
		}
        //战斗结束，需要重置玩家，怪物，掉落，宠物
        public static void resetOnBattle()
        {
            // Unlike reset, this leaves ms_autoMissileID unchanged.
            ms_autoRoleID = -100000000;
            ms_autoDropID = -10000000;
            ms_autoPet = -100000;
        }
    }
}
