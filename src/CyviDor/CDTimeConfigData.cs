/*
 * Reads one cooldown row from an XML element and exposes its total, added, unit and cost figures
 * and CD type through getters, next to constants naming each cooldown kind. initData overrides the
 * base class hook and parses six integer attributes into fields. CD_TYPE_LIST gathers the server
 * and client cooldown ids so callers can iterate them.
 */
using System.Security;
using UnityEngine;
/** 时间CD配置 */
namespace CyviDor {
	public class CDTimeConfigData : BaseXmlConfigData {
		/**
		 * cd类型
		 */
		//-----------------------------------------------------------服务端
		public const int CD_AOYI = 1; //奥义
		public const int CD_DAY_COPY_EXP = 2; //扫荡经验副本
		public const int CD_DAY_COPY_GOLD = 3; //扫荡金币副本
		
		public const int CD_ENERGY = 5; //体力CD
		public const int CD_NOMAL_BUY_COIN = 6; //普通买币
		
		public const int CD_ROB = 8; //抢夺CD
		
		public const int CD_DAY1 = 56; //日程任务1时间表
		public const int CD_DAY2 = 57; //日程任务2时间表
		public const int CD_DAY3 = 58; //日程任务3时间表
		public const int CD_DOLL = 100; //自走棋
		public const int CD_PET_COPY = 101; // 宠物副本
		public const int CD_TIAN_TI = 102; // 穹苍之巅
		public const int CD_SINGLE_TI = 103; // 一剑凌霄
		//-----------------------------------------------------------

		//-----------------------------------------------------------客户端自定义
		public const int CLIENT_CHAT_CD = 999; // 聊天cd

		/// <summary>
		/// Client-defined ids (999 and up) sit above the server ids (1 to 103), so the two ranges
		/// never overlap in CD_TYPE_LIST.
		/// </summary>
		public const int CLIENT_NEAR_REFHRESH_CD = 1000; // 附近玩家刷新CD
		public const int CLIENT_CARGO_APPLY_REFHRESH_CD = 1001; // 商品列表刷新CD
		public const int ONLINE_AWARD = 1002; //在线600秒奖励
		public const int ANSWER_CD = 1003;  //答题CD
		public const int PET_NOR_CD = 1004;  //宠物普通召唤CD
		public const int PET_HIG_CD = 1005;  //宠物高级召唤CD
		public const int SINGLE_SCORE_CD = 1006; //一剑凌霄请求积分间隔
		public const int VOICE_CD = 1007;//语音播放等级
		public const int CLIENT_STONE_CD = 9999; // 点击石头cd
		//-----------------------------------------------------------

		public static readonly int[] CD_TYPE_LIST = { 
			CD_AOYI, 
			CD_DAY_COPY_EXP, 
			CD_DAY_COPY_GOLD, 
			CD_ROB,
			CD_ENERGY,
			CD_NOMAL_BUY_COIN, 
			CLIENT_CHAT_CD,
			
			CLIENT_NEAR_REFHRESH_CD, 
			CLIENT_CARGO_APPLY_REFHRESH_CD,
			ONLINE_AWARD,
			ANSWER_CD,
			PET_NOR_CD,
			PET_HIG_CD,
			VOICE_CD,
			
			CLIENT_STONE_CD,

			CD_DAY1, 
			CD_DAY2, 
			CD_DAY3,
			
			CD_DOLL, 
			CD_PET_COPY, 
			CD_TIAN_TI, 
			CD_SINGLE_TI, 
			SINGLE_SCORE_CD, 
		};

		/// <summary>
		/// These fields are filled only by initData, each from one XML attribute: total, acc, unit,
		/// cost and cdtype, in that order.
		/// </summary>
		private int m_totleSecs;
		private int m_addSces;
		private int m_costUnitSecs;
		private int m_UnitGold;
		private int m_CDType;
		public CDTimeConfigData(SecurityElement xmlObj) : base(xmlObj) {
		}
		
		/// <summary>
		/// int.Parse throws on a non-numeric attribute and on the null that
		/// SecurityElement.Attribute returns for a missing one, so every row must carry all six
		/// attributes. m_id is the inherited id field.
		/// </summary>
		public override void initData(SecurityElement xmlObj) {
			m_id = int.Parse(xmlObj.Attribute("id"));
			m_totleSecs = int.Parse(xmlObj.Attribute("total"));
			m_addSces = int.Parse(xmlObj.Attribute("acc"));
			m_costUnitSecs = int.Parse(xmlObj.Attribute("unit"));
			m_UnitGold = int.Parse(xmlObj.Attribute("cost"));
			m_CDType = int.Parse(xmlObj.Attribute("cdtype"));
		}
		/// <summary>
		/// The getters return the parsed values unchanged, and each is 0 until initData has run.
		/// </summary>
		public int getTotleSces() {
			return m_totleSecs;
		}
		public int getAddSecs() {
			return m_addSces;
		}
		public int getCostUnitSecs() {
			return m_costUnitSecs;
		}
		public int getUnitGold() {
			return m_UnitGold;
		}
		public int getCDType() {
			return m_CDType;
		}
	}
}
