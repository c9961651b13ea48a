namespace CyviDor
{
	public class RelayServerAppDefine
	{
		public enum CustomState
		{
			Ping = 0
		}
		
		public enum ServerState
		{
			Unknown = 0,
			Connecting,
			Connected,
			Disconnect,
			Reconnecting, 
			Login,
			Logout
		}
		
		public enum NetworkState
		{	
			Good = 0,
			Normal,
			Poor,
		}
			
		/// <summary>
		/// 0 to 50 is Good and 51 to 100 is Normal. Anything above 100 is Poor, and so is any
		/// negative ping, since it fails the first test and is &lt;= 100.
		/// </summary>
		public static NetworkState getNetworkStateByPing (int ping)
		{	
			if (ping >= 0 && ping <= 50) {
				return NetworkState.Good;
			} else if (ping <= 100) {
				return NetworkState.Normal;
			} else {
				return NetworkState.Poor;
			}
			
		}
		
		
		

		/// <summary>
		/// 玩家输入的按键指令
		/// </summary>
		public enum PlayerInputKeycode
		{	
			/// <summary>
			/// These values are the enum's numeric codes and must stay fixed.
			/// </summary>
			UNDEFINED = 0,
			
			UP = 1,  //上
			DOWN = 2,  //下
			LEFT = 3,  //左
			RIGHT = 4,  //右	
			JUMP = 5,   //跳跃
			
			ATTACK = 6,  //普攻
			SKILL_01 = 7, //技能1
			SKILL_02 = 8, //技能2
			SKILL_03 = 9, //技能3
			SKILL_04 = 10, //技能4
			SKILL_05 = 11, //技能5
			SKILL_06 = 12, //技能6
			SKILL_07 = 13, //技能7
			SKILL_08 = 14, //技能8
			
			DO_ACTION = 15,//执行指定动作
				
			KILL_01 = 16,//秒杀1
			KILL_02 = 17,//秒杀2
			
			UNIQUE_SKILL = 18,//绝技
			BIG_SKILL_01 = 19, //大招一号
			BIG_SKILL_02 = 20, //大招二号
			BIG_SKILL_03 = 21, //大招三号
					
			CALL_SERVANT=22, //呼叫帮手	
			
			TEST_BE_ATTACK = 23, //测试被击
			TEST_BE_ATTACK_FLY = 24, //测试点飞
			TEST_BE_ATTACK_FALL = 25, //测试倒地
			MOVE=26,//移动
			MAGIC_SKILL =27, //法宝技能
			DODGE = 28,//闪避
			
		}
		
		public enum PlayerInputType
		{
			KeyDown = 0,   //按下键盘
			KeyUp = 1,   //松开键盘
			AIOn =2, //打开AI的指令
			AIOff =3,  //关闭AI的指令
			SYNC_FINISH = 4,
			APPLY_INFO = 5,
		}
		
		public enum PlayerInputSwitch
		{
			Off = 0,
			On = 1,
		}
		

	}
}
