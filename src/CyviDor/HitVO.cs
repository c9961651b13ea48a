using UnityEngine;

// 伤害VO
namespace CyviDor
{
	public class HitVO 
	{
		/// <summary>
		/// Shares the value 1 with HIT_TYPE_CRITICAL.
		/// </summary>
		public const int TYPE_CRITICAL 		= 1;			// 必杀技
		// 这个 负数 战斗服数值都可能下发
		public const int HIT_TYPE_HURT                  = -6;   // 超时伤害
		public const int HIT_TYPE_BEATTACK_REDUCTION 	= -5;	// 技能:减少敌方：暴击，闪避
		public const int HIT_TYPE_ATTACK_INCREASE       = -4;   // 技能:增加自己的暴击率
		public const int HIT_TYPE_BEATTACK_REBOUND 		= -3;	// 技能:反击
		public const int HIT_TYPE_RECORVER_HP      		= -2;	// 技能:恢复滋味
		public const int HIT_TYPE_MISS            		= -1;	// 闪避
		public const int HIT_TYPE_BEATTACK           	= 0;	// 被击方
		public const int HIT_TYPE_CRITICAL           	= 1;	// 暴击(下位机发送值)
		/// <summary>
		/// Values 2 and 3 are set on the client and are not among the values listed as sent by the
		/// battle server.
		/// </summary>
		public const int HIT_TYPE_CRITICAL_EX   		= 2;	// 致命一击 （上位机自定义值）
		public const int HIT_TYPE_CRITICAL_EX_DX 		= 3;	// 致命一击 + 技能暴击 （上位机自定义值）
		// ============== 命中表现 =============

		public int hit;						// 伤害值
		public float hitWithEle;			// ★ 属性-后的伤害
	
		// 或根据下位机发送的数据
		public int type;					// 0：被击方 1：暴击 2：致命一击
		
		public int extra;					// 额外显示数值

		public int reduction;				// 偷技能
		public int recover;					// 恢复技能
		public int rebound;					// 反弹技能
	}
}
