/*
 * Holds two small data classes for the game. SummonOwnInfo records who spawned a missile or summon
 * and walks up chains of missiles and summons to the first owner's role data or skill ID.
 * StatisticsVo carries one statistics event, an event type constant plus optional values and file
 * fields, and its static helpers post it as a POST_STATISTICS_MESSAGE notification through
 * ApplicationFacade. sendOnce keeps a static list of type and value pairs so that each pair is
 * posted at most once while the program runs.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CyviDor
{
	/// <summary>
	/// Owner record of a spawned thing; ownRoleData must be set before either parent method is
	/// called, as both read it without a null check.
	/// </summary>
	public class SummonOwnInfo
	{
		public RoleData			ownRoleData;
		public PlayerDataMediator	ownDataMediator;
		public int				skillID;
		public bool				hitOwner;
		
		public SummonOwnInfo()
		{}

		/// <summary>
		/// Recurses through missile owners until it reaches a role that is not a missile, so a
		/// missile fired by a missile resolves to the one who fired the first missile.
		/// </summary>
		public RoleData parentOwnRoleData()
		{
			if (ownRoleData.getType() == RoleData.RoleType.TYPE_MISSILE)
			{
				return ownRoleData.getMissileOwnInfo().parentOwnRoleData();
			}

			return ownRoleData;
		}

		/// <summary>
		/// Unlike the other two parent methods, this one does not walk the chain; it gives this
		/// record's own mediator.
		/// </summary>
		public PlayerDataMediator parentOwnDataMediator()
		{
			return ownDataMediator;
		}
		
		/// <summary>
		/// Walks through missile owners, and through monster owners of the summon, Fire or Helper
		/// subtypes, to the skill ID stored at the end of the chain; any other owner gives this
		/// record's own skillID.
		/// </summary>
		public int parentOwnSkillID()
		{
			if (ownRoleData.getType() == RoleData.RoleType.TYPE_MISSILE)
			{
				return ownRoleData.getMissileOwnInfo().parentOwnSkillID();
			}
			else if (ownRoleData.getType() == RoleData.RoleType.TYPE_MONSTER)
			{
				if (ownRoleData.getSubType() == CopyItemConfig.ItemSubType.ITEM_SUBTYPE_CHARSKILL_SUMMON
				    || ownRoleData.getSubType() == CopyItemConfig.ItemSubType.Fire
				    || ownRoleData.getSubType() == CopyItemConfig.ItemSubType.Helper)
				{
					return ownRoleData.getSummonOwnInfo().parentOwnSkillID();
				}
			}
			return skillID;
		}
	}

	/// <summary>
	/// 统计数据类型
	/// </summary>
	public class StatisticsVo
	{
		public const int StatisticsTypeOpenGame = 1;			//游戏启动
		public const int StatisticsTypeLoginUI = 2;			//登陆
		public const int StatisticsTypeUpdate10 = 3;
		public const int StatisticsTypeUpdate30 = 4;
		public const int StatisticsTypeUpdate50 = 5;
		public const int StatisticsTypeUpdate100 = 6;
		public const int StatisticsTypeLogin = 7;				//进入游戏
		public const int StatisticsTypeCreateChar = 8;			//创建角色
		public const int StatisticsTypeTaskAccept = 9;			//任务
		public const int StatisticsTypeTaskComplete = 10;
		public const int StatisticsTypeTaskCommit = 11;
		public const int StatisticsTypeGuide = 12;
		public const int StatisticsTypeCharLevel = 13;			//角色等级
		public const int StatisticsTypeCopyStart = 14;			//副本
		public const int StatisticsTypeCopySucess = 15;
		public const int StatisticsTypeCopyFailed = 16;
		public const int StatisticsTypeCopyExit = 17;
		public const int StatisticsTypeCopyExitSelf = 18;
		public const int StatisticsTypeSystemOpen = 19;

		public const int StatisticsTypeOpenGameEveryTime = 20;
		public const int StatisticsTypeLoginUIEveryTime = 21;
		public const int StatisticsTypeLoginEveryTime = 22;
		public const int StatisticsTypeLoginFailedEveryTime = 23;
		public const int StatisticsTypeLoginSDKFailedEveryTime = 24;
		public const int StatisticsTypeCreateRoleFailed = 25;
		public const int StatisticsTypeLostConnection = 26;
		public const int StatisticsTypeResumeConnection = 27;
		public const int StatisticsTypeThreadCrash = 28;
		public const int StatisticsTypeReConnectFailed = 29;
		public const int StatisticsTypeProtoError = 30;
		public const int StatisticsTypeServerListError = 31;
		public const int StatisticsTypeServerBusy = 32;
		public const int StatisticsTypeServerBusyEnd = 33;
		public const int StatisticsTypeSocketCrash = 34;
		public const int StatisticsTypeAppQuit = 35;

		public const int StatisticsTypeCopyCheckError = 50;
		
		public int nType = 0;
		public int nValue = 0;
		public string sValue1 = string.Empty;
		public string sFileName = string.Empty;
		public int nFileIndex = 0;
		public int nFileCount = 0;
		
		public StatisticsVo() {}
		
		public StatisticsVo(int t)
		{
			nType = t;
		}
		
		public StatisticsVo(int t, int v)
		{
			nType = t;
			nValue = v;
		}
		
		public StatisticsVo(int t, string v1)
		{
			nType = t;
			sValue1 = v1;
		}

		public StatisticsVo(int t, int v, string fileName, int fileIndex, int fileCount)
		{
			nType = t;
			nValue = v;
			sFileName = fileName;
			nFileIndex = fileIndex;
			nFileCount = fileCount;
		}

		/// <summary>
		/// Pairs already sent by sendOnce; static and never cleared, so the once-only rule lasts
		/// for the whole run.
		/// </summary>
		private static List<KeyValuePair> m_onceList = new List<KeyValuePair>();
		
		/// <summary>
		/// Each send posts a fresh StatisticsVo; fields not passed keep their defaults of 0 or an
		/// empty string.
		/// </summary>
		public static void send(int t)
		{
			ApplicationFacade.getInstance().SendNotification("POST_STATISTICS_MESSAGE", new StatisticsVo(t));
		}
		
		public static void send(int t, int v)
		{
			ApplicationFacade.getInstance().SendNotification("POST_STATISTICS_MESSAGE", new StatisticsVo(t, v));
		}
		
		public static void send(int t, string v1)
		{
			ApplicationFacade.getInstance().SendNotification("POST_STATISTICS_MESSAGE", new StatisticsVo(t, v1));
		}

		/// <summary>
		/// Only the type and value form the once key; file fields do not. Example: sendOnce(14, 3)
		/// twice posts once, while a later sendOnce(14, 4) still posts. The pair is recorded before
		/// the notification is posted.
		/// </summary>
		public static void sendOnce(int t, int v = 0, string fileName = "", int fileIndex = 0, int fileCount = 0)
		{
			if (containsOnce(t, v))
			{
				return;
			}

			KeyValuePair vo = new KeyValuePair();
			vo.key = t;
			vo.value = v;
			m_onceList.Add(vo);

			ApplicationFacade.getInstance().SendNotification("POST_STATISTICS_MESSAGE", new StatisticsVo(t, v, fileName, fileIndex, fileCount));
		}

		/// <summary>
		/// Linear scan over every recorded pair, so the cost grows with the number of distinct
		/// pairs sent.
		/// </summary>
		protected static bool containsOnce(int t, int v)
		{
			if (m_onceList.Count > 0)
			{
				int count = m_onceList.Count;
				for (int i = 0; i < count; ++i)
				{
					// Entries are objects that can be null, and a null entry is skipped rather
					// than matched.
					if (m_onceList[i] == null)
					{
						continue;
					}

					if (m_onceList[i].key == t && m_onceList[i].value == v)
					{
						return true;
					}
				}
			}

			return false;
		}
	}
}
