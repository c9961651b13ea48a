// Part of the project's config-table store (ConfigDataManagerCenter): the static lookups callers use, each computed from the rows of its table.
using System;
using System.Collections.Generic;
using System.Text;
using com.bridano.v2.enm;
using com.bridano.v2.shop;

namespace CyviDor
{
	public partial class ConfigDataManagerCenter
	{
		// Language-table rows (table 13) the name and condition texts below are read from.
		public const int LAN_OPEN_CONDITION_BASE = 9000;   // + condition type, formatted with the value
		public const int LAN_COPY_TYPE_BASE = 9100;        // + copy type
		public const int LAN_PET_TYPE_BASE = 9200;         // + pet attribute type
		public const int LAN_PET_TAP_BASE = 9250;          // + pet list tab
		public const int LAN_BOAT_ATTR_BASE = 9300;        // + boat special attribute type
		public const int LAN_RANK_PATH_BASE = 9400;        // + pet rank type
		public const int LAN_KEY_VALUE_FORMAT = 9500;      // "{0}x{1}"

		// Const-table rows (table 43) the plain numbers below are read from.
		public const int CONST_AUDIO_LISTENER_DISTANCE = 152;
		public const int CONST_CAREER_UI_ROTATION = 153;    // one value per career, career 1 first
		public const int CONST_CAREER_MESH_ROTATION = 154;  // one value per career, career 1 first
		public const int CONST_STRONG_NEED_VIP = 155;

		// Tables the lookups below read that InfoConfigInitializer does not register (yet): until a
		// registration with these ids is added, the lookups find no row and give null.
		public const int TABLE_EQUIP_ENHANCE = 282;
		public const int TABLE_EQUIP_RANK = 283;
		public const int TABLE_EQUIP_STAR = 284;
		// The luck run's rewards: the gang file's "zhuanyun" table that InfoConfigInitializer registers.
		public const int TABLE_GANG_FLY = 260;

		private static Dictionary<int, Dictionary<int, MultiRoleConfigData>> s_multiRoleDict;

		private static T findRow<T>(int tableId, Predicate<T> match) where T : BaseConfigData
		{
			Dictionary<int, BaseConfigData> table = getInstance().getDataArray(tableId);
			if (table == null)
			{
				return null;
			}
			foreach (BaseConfigData data in table.Values)
			{
				T row = data as T;
				if (row != null && match(row))
				{
					return row;
				}
			}
			return null;
		}

		private static List<T> findRows<T>(int tableId, Predicate<T> match) where T : BaseConfigData
		{
			List<T> list = new List<T>();
			Dictionary<int, BaseConfigData> table = getInstance().getDataArray(tableId);
			if (table == null)
			{
				return list;
			}
			foreach (BaseConfigData data in table.Values)
			{
				T row = data as T;
				if (row != null && (match == null || match(row)))
				{
					list.Add(row);
				}
			}
			return list;
		}

		private static bool inRange(KeyValueVO range, long value)
		{
			return range != null && value >= range.m_key && value <= range.m_value;
		}

		private static string lan(int id, params object[] args)
		{
			return LanguageConfig.instance.getCommonString(id, args);
		}

		// ---------------------------------------------------------------- single rows by id

		public static ItemConfigData getItemConfig(int itemId)
		{
			return getInstance().getData(32, itemId) as ItemConfigData;
		}

		public static ConstConfigData getConstConfig(int constId)
		{
			return getInstance().getData(43, constId) as ConstConfigData;
		}

		public static ConstConfigData getConstConfig(Enum constId)
		{
			return getConstConfig(Convert.ToInt32(constId));
		}

		public static BuffConfigData getBuffConfig(int buffId)
		{
			return getInstance().getData(117, buffId) as BuffConfigData;
		}

		public static BoatModelConfigData getBoatModelConfg(int boatId)
		{
			return getInstance().getData(133, boatId) as BoatModelConfigData;
		}

		public static WeaponConfigData getWeaponConfig(int weaponId)
		{
			return getInstance().getData(48, weaponId) as WeaponConfigData;
		}

		public static RoleClothConfigData getRoleClothConfig(int avatarId)
		{
			return getInstance().getData(57, avatarId) as RoleClothConfigData;
		}

		public static OpenSysConfigData getOpenSysConfig(int sysId)
		{
			return getInstance().getData(88, sysId) as OpenSysConfigData;
		}

		public static XiuXingInfoConfigData getXiuXingConfig(int fieldId)
		{
			return getInstance().getData(250, fieldId) as XiuXingInfoConfigData;
		}

		public static MagicShopConfigData getMgShopConfig(kShopType shopType)
		{
			return getInstance().getData(75, (int)shopType) as MagicShopConfigData;
		}

		public static LanguageNoticeConfigData hasNoticeLanConfigData(int msgType)
		{
			return getInstance().getData(92, msgType) as LanguageNoticeConfigData;
		}

		// ---------------------------------------------------------------- rows found by their fields

		/// <summary>
		/// The elite floor that the copy belongs to (its entry copy or one of its copies).
		/// </summary>
		public static EliteFloorConfigData getConfig(int copyId)
		{
			return findRow<EliteFloorConfigData>(166, c => c.getClientEnterCopyID() == copyId
				|| (c.getCopyList() != null && c.getCopyList().Contains(copyId)));
		}

		/// <summary>
		/// The price row of the count-th purchase of a kind (wanted-task resets, extra tries, ...).
		/// </summary>
		public static WantedComsumeConfigData getConfig(int buyCount, int consumeType)
		{
			return findRow<WantedComsumeConfigData>(142, c => c.getConsumeType() == consumeType && inRange(c.getRange(), buyCount));
		}

		public static BoatActiveConfigData getBoatActiveConfigBy(int exp, int boatId)
		{
			return findRow<BoatActiveConfigData>(244, c => c.getBoatID() == boatId && inRange(c.getExpRange(), exp));
		}

		public static BoatActiveConfigData getBoatActiveConfigByLevel(int level, int boatId)
		{
			return findRow<BoatActiveConfigData>(244, c => c.getBoatID() == boatId && c.getLevel() == level);
		}

		public static BoatTalantConfigData getBoatTalantConfigByLevel(int level, int talantType)
		{
			return findRow<BoatTalantConfigData>(245, c => c.getType() == talantType && c.getLevel() == level);
		}

		/// <summary>
		/// The boat level (row id of the boat level table) whose experience range holds the gang's
		/// experience; 0 when none does.
		/// </summary>
		public static int getBoatLevel(long gangExp)
		{
			BoatLvConfigData config = findRow<BoatLvConfigData>(132, c => inRange(c.getExpRange(), gangExp));
			return config != null ? config.getId() : 0;
		}

		public static CampusComsumeConfigData getCampusConfig(int count, int consumeType)
		{
			return findRow<CampusComsumeConfigData>(160, c => c.getConsumeType() == consumeType && inRange(c.getRange(), count));
		}

		public static NPetEnhanceConfigData getConfigByExp(int enhanceTemplete, long exp)
		{
			return findRow<NPetEnhanceConfigData>(195, c => c.getTemplete() == enhanceTemplete && exp >= c.getMinExp() && exp <= c.getMaxExp());
		}

		public static NPetEnhanceConfigData getConfigByLevel(int enhanceTemplete, int level)
		{
			return findRow<NPetEnhanceConfigData>(195, c => c.getTemplete() == enhanceTemplete && c.getLevel() == level);
		}

		public static NPetRankConfigData getNpetConfigBy(int rankTemplete, int rank)
		{
			return findRow<NPetRankConfigData>(196, c => c.getTemplete() == rankTemplete && c.getRank() == rank);
		}

		/// <summary>
		/// The first (lowest id) rank-name row of a rank type.
		/// </summary>
		public static NPetRankNameConfigData getNPetRankMinConfig(int rankType)
		{
			NPetRankNameConfigData min = null;
			foreach (NPetRankNameConfigData c in findRows<NPetRankNameConfigData>(232, r => r.getRankType() == rankType))
			{
				if (min == null || c.getId() < min.getId())
				{
					min = c;
				}
			}
			return min;
		}

		public static string getNPetRankName(int rankType)
		{
			NPetRankNameConfigData config = getNPetRankMinConfig(rankType);
			return config != null ? config.getTitle() : string.Empty;
		}

		public static DigConfigData getDigConfig(int count, int itemId)
		{
			return findRow<DigConfigData>(231, c => c.getItemID() == itemId && c.getCount() == count);
		}

		public static ExpeditionConfigData getExpeditionConfigDataByGate(int gate)
		{
			return findRow<ExpeditionConfigData>(91, c => c.getShowID() == gate);
		}

		public static GangHouseLvConfigData getGangHouseConfig(int houseType, int level)
		{
			return findRow<GangHouseLvConfigData>(213, c => c.getHouseType() == houseType && c.getLevel() == level);
		}

		public static GangRoleSkillLvConfigData getGangRoleSkillConfig(int skillId, int level)
		{
			return findRow<GangRoleSkillLvConfigData>(149, c => c.getSkillID() == skillId && c.getLevel() == level);
		}

		public static LingQLvConfigData getLQLvConfigBy(int exp)
		{
			return findRow<LingQLvConfigData>(236, c => inRange(c.getExpRange(), exp));
		}

		public static LingShouLvConfigData getLSLvConfigBy(int lingShouId, int level)
		{
			return findRow<LingShouLvConfigData>(238, c => c.getLingShouID() == lingShouId && c.getLevel() == level);
		}

		public static LingShouRankConfigData getLSRankConfigBy(int lingShouId, int rank)
		{
			return findRow<LingShouRankConfigData>(239, c => c.getLingShouID() == lingShouId && c.getRank() == rank);
		}

		public static MagicCostConfigData getMagicCostConfig(int magicId, int useCount)
		{
			return findRow<MagicCostConfigData>(116, c => c.getMgType() == magicId && inRange(c.getRange(), useCount));
		}

		public static KeyValueVO getMgRefreshConsume(int refreshCount, int shopType)
		{
			MagicShopRefreshConfigData config = findRow<MagicShopRefreshConfigData>(76,
				c => c.getType() == shopType && refreshCount >= c.getMin() && refreshCount <= c.getMax());
			return config != null ? config.getConsume() : null;
		}

		public static KeyValueVO getPkBuyConsume(int buyCount)
		{
			PkMatchBuyConfigData config = findRow<PkMatchBuyConfigData>(73, c => inRange(c.getCountRange(), buyCount));
			return config != null ? config.getConsume() : null;
		}

		public static PkMatchGapConfigData getPkGapConfig(int rank)
		{
			return findRow<PkMatchGapConfigData>(70, c => inRange(c.getRankRange(), rank));
		}

		public static PkMatchRankConfigData getPkRankConfig(int rank)
		{
			return findRow<PkMatchRankConfigData>(71, c => inRange(c.getRange(), rank));
		}

		/// <summary>
		/// The 1-based room number of the rank's PK room; 0 when no room covers the rank.
		/// </summary>
		public static int getPKRoomSeqByRank(int rank)
		{
			PkMatchRoomConfigData config = findRow<PkMatchRoomConfigData>(118, c => c.isInRankRange(rank));
			return config != null ? config.getRoomSeq() : 0;
		}

		public static PkScoreLvConfigData getPkScoreLvConfig(int score)
		{
			return findRow<PkScoreLvConfigData>(264, c => inRange(c.getScoreRange(), score));
		}

		public static PkScoreRefreshConfigData getPkScoreRefreshConfig(int refreshCount)
		{
			return findRow<PkScoreRefreshConfigData>(265, c => inRange(c.getRange(), refreshCount));
		}

		public static PkScoreRankConfigData getPkScoreRankConfig(int rank)
		{
			return findRow<PkScoreRankConfigData>(266, c => inRange(c.getRankRange(), rank));
		}

		public static PkScoreBuyConfigData getPkScoreBuyConfig(int buyCount)
		{
			return findRow<PkScoreBuyConfigData>(269, c => inRange(c.getRange(), buyCount));
		}

		public static SingleScoreLvConfigData getSingleScoreLvConfig(int score)
		{
			return findRow<SingleScoreLvConfigData>(270, c => inRange(c.getScoreRange(), score));
		}

		public static SingleScoreRankConfigData getSingleScoreRankConfig(int rank)
		{
			return findRow<SingleScoreRankConfigData>(271, c => inRange(c.getRankRange(), rank));
		}

		public static RoleTalantLvConfigData getRoleTalantLvConfig(int talantId, int level)
		{
			return findRow<RoleTalantLvConfigData>(28, c => c.getTalantID() == talantId && c.getLevel() == level);
		}

		public static CharSkillLevelConfigData getSkillLevelConfig(int skillId, int level)
		{
			return findRow<CharSkillLevelConfigData>(46, c => c.getSkillID() == skillId && c.getLevel() == level);
		}

		public static CharSkillRankConfigData getSkillRankConfig(int skillId, int rankLevel)
		{
			return findRow<CharSkillRankConfigData>(47, c => c.getSkillID() == skillId && c.getRankLevel() == rankLevel);
		}

		public static ShouSkillLevelConfigData getShouSkillLevelConfig(int skillId, int level)
		{
			return findRow<ShouSkillLevelConfigData>(243, c => c.getSkillID() == skillId && c.getLevel() == level);
		}

		public static ShouSkillRankConfigData getShouSkillRankConfig(int skillId, int rank)
		{
			return findRow<ShouSkillRankConfigData>(254, c => c.getSkillID() == skillId && c.getLevel() == rank);
		}

		public static TowerCopyConfigData getTowerCopyConfigDataByLayer(int layer)
		{
			return findRow<TowerCopyConfigData>(66, c => c.getLayer() == layer);
		}

		public static WantedTaskCopyConfigData getWantedTaskConfig(int serverCopyId, int rank)
		{
			return findRow<WantedTaskCopyConfigData>(143, c => c.getServerToldCopy() == serverCopyId && c.getRank() == rank);
		}

		public static WeaponDuanZaoConfigData getWeaponDuanConfigBy(int templete, int level)
		{
			return findRow<WeaponDuanZaoConfigData>(247, c => c.getTemplete() == templete && c.getLevel() == level);
		}

		public static WeaponRefineConfigData getWeaponRefConfigBy(int templete, int level)
		{
			return findRow<WeaponRefineConfigData>(248, c => c.getTemplete() == templete && c.getLevel() == level);
		}

		public static EquipEnhanceConfigData getEquipEnhanceConfig(int equipType, int level)
		{
			return findRow<EquipEnhanceConfigData>(TABLE_EQUIP_ENHANCE, c => c.getType() == equipType && c.getLv() == level);
		}

		public static EquipRankConfigData getEquipRankConfig(int equipType, int rank)
		{
			return findRow<EquipRankConfigData>(TABLE_EQUIP_RANK, c => c.getType() == equipType && c.getRank() == rank);
		}

		public static EquipStarConfigData getEquipStarConfig(int equipType, int star)
		{
			return findRow<EquipStarConfigData>(TABLE_EQUIP_STAR, c => c.getType() == equipType && c.getStar() == star);
		}

		/// <summary>
		/// The gang fly row for a fly count (its row id).
		/// </summary>
		public static GangFlyConfigData getFlyConfig(int count)
		{
			return findRow<GangFlyConfigData>(TABLE_GANG_FLY, c => c.getCount() == count);
		}

		/// <summary>
		/// The team battle of a secret-copy floor.
		/// </summary>
		public static BattleConfigData getSecretTeamConfigBy(int floor)
		{
			return findRow<BattleConfigData>(82, c => c.getBattleType() == BattleConfigData.BATTLE_TYPE_TEAM_SECRET && c.getFloor() == floor);
		}

		/// <summary>
		/// The team battle of the highest secret-copy floor.
		/// </summary>
		public static BattleConfigData getLastSecretConfig()
		{
			BattleConfigData last = null;
			foreach (BattleConfigData c in findRows<BattleConfigData>(82, r => r.getBattleType() == BattleConfigData.BATTLE_TYPE_TEAM_SECRET))
			{
				if (last == null || c.getFloor() > last.getFloor())
				{
					last = c;
				}
			}
			return last;
		}

		/// <summary>
		/// The secret copy of the highest floor.
		/// </summary>
		public static SecretCopyConfigData getLastConfig()
		{
			SecretCopyConfigData last = null;
			foreach (SecretCopyConfigData c in findRows<SecretCopyConfigData>(127, null))
			{
				if (last == null || c.getFloor() > last.getFloor())
				{
					last = c;
				}
			}
			return last;
		}

		public static TaskNpcConfigData getTaskNpcConfigByNPC(int npcId)
		{
			return findRow<TaskNpcConfigData>(123, c => c.getNpcID() == npcId);
		}

		/// <summary>
		/// The simulated NPC of a key: type 0 reads the PK-match NPCs, 1 the expedition NPCs,
		/// 2 the PK-score NPCs.
		/// </summary>
		public static SimulateNPCConfigData getSimNpcConfig(int key, int type)
		{
			int tableId = 119;
			if (type == 1)
			{
				tableId = 120;
			}
			else if (type == 2)
			{
				tableId = 267;
			}
			return getInstance().getData(tableId, key) as SimulateNPCConfigData;
		}

		/// <summary>
		/// The path of the first path row that leads to the copy bag (path param1); 0 when none.
		/// </summary>
		public static int getPathIDBy(int copyBagId)
		{
			PathConfigData config = findRow<PathConfigData>(103, c => c.getType() == PathConfigData.TYPE_COPY_BAG && c.getParam1() == copyBagId);
			return config != null ? config.getId() : 0;
		}

		/// <summary>
		/// The HP and MP a pet of this quality gives its owner at the owner's level; false when no
		/// row covers them.
		/// </summary>
		public static bool getPetAssistValues(int quality, int roleLevel, ref int hpValue, ref int mpValue)
		{
			PetAssistConfigData config = findRow<PetAssistConfigData>(90, c => c.getQuality() == quality && c.containsRoleLv(roleLevel));
			if (config == null)
			{
				return false;
			}
			hpValue = config.getHPAssist();
			mpValue = config.getMPAssist();
			return true;
		}

		/// <summary>
		/// The price of the count-th purchase of an attribute (row id = purchase count); null past
		/// the last row.
		/// </summary>
		public static KeyValueVO getBuyConsumeBy(kValueType type, int buyCount)
		{
			BuyAttriConfigData config = getInstance().getData(55, buyCount) as BuyAttriConfigData;
			return config != null ? config.getConsumeBy(type) : null;
		}

		/// <summary>
		/// The campus grade (row id) whose score range holds the score; 0 below the first grade.
		/// </summary>
		public static int getGradeId(int campusScore)
		{
			CampusGradeConfigData config = findRow<CampusGradeConfigData>(93, c => campusScore >= c.getOpenScoreMin() && campusScore <= c.getOpenScoreMax());
			return config != null ? config.getId() : 0;
		}

		public static int getMaxGradeId()
		{
			int max = 0;
			foreach (CampusGradeConfigData c in findRows<CampusGradeConfigData>(93, null))
			{
				max = Math.Max(max, c.getId());
			}
			return max;
		}

		public static List<ReplaceSkillConfigData> getRoleSkillList(int career)
		{
			return findRows<ReplaceSkillConfigData>(137, c => c.getCareer() == career);
		}

		public static List<CharSkillConfigData> getRoleSkillSlotList()
		{
			return findRows<CharSkillConfigData>(45, null);
		}

		/// <summary>
		/// Multi-role rows by role id, then by section.
		/// </summary>
		public static Dictionary<int, Dictionary<int, MultiRoleConfigData>> dictMultiRoleConfigHelper()
		{
			if (s_multiRoleDict == null)
			{
				s_multiRoleDict = new Dictionary<int, Dictionary<int, MultiRoleConfigData>>();
				foreach (MultiRoleConfigData c in findRows<MultiRoleConfigData>(139, null))
				{
					Dictionary<int, MultiRoleConfigData> sections;
					if (!s_multiRoleDict.TryGetValue(c.targetRoleID, out sections))
					{
						sections = new Dictionary<int, MultiRoleConfigData>();
						s_multiRoleDict.Add(c.targetRoleID, sections);
					}
					sections[c.section] = c;
				}
			}
			return s_multiRoleDict;
		}

		/// <summary>
		/// True when the role id is a suit model: an avatar (clothes) row exists for it.
		/// </summary>
		public static bool isRoleSuitModel(int roleId)
		{
			return getRoleClothConfig(roleId) != null;
		}

		public static bool isWeaponItemRange(int itemId)
		{
			return getWeaponConfig(itemId) != null;
		}

		public static int getWeaponCareer(int weaponId)
		{
			WeaponConfigData config = getWeaponConfig(weaponId);
			return config != null ? config.getCareer() : 0;
		}

		public static bool isSystemMail(int mailType)
		{
			LanguageMailConfigData config = getInstance().getData(80, mailType) as LanguageMailConfigData;
			return config != null && config.getIsSystemMail();
		}

		/// <summary>
		/// A task in progress whose every target has reached its needed count is finished;
		/// otherwise the state stays as the server sent it.
		/// </summary>
		public static int getTaskInfoState(com.bridano.v2.quest.QuestInfoBase info)
		{
			if (info.status != TaskConfigData.STATE_DOING || info.progress == null || info.progress.Count == 0)
			{
				return info.status;
			}
			for (int i = 0; i < info.progress.Count; i++)
			{
				TaskTargetConfigData target = getInstance().getData(54, info.progress[i].id) as TaskTargetConfigData;
				if (target == null || info.progress[i].count < target.getTargetNeedCount())
				{
					return info.status;
				}
			}
			return TaskConfigData.STATE_FINISH;
		}

		// ---------------------------------------------------------------- numbers from the const table

		public static float getAudioListenerDistance()
		{
			ConstConfigData config = getConstConfig(CONST_AUDIO_LISTENER_DISTANCE);
			return config != null ? config.getFirstIntValue() / 100f : 0f;
		}

		public static int getCareerDefaultUIRotation(int career)
		{
			ConstConfigData config = getConstConfig(CONST_CAREER_UI_ROTATION);
			return config != null ? config.getValueBy(Math.Max(0, career - 1)) : 0;
		}

		public static int getCareerDefaultMeshRotation(int career)
		{
			ConstConfigData config = getConstConfig(CONST_CAREER_MESH_ROTATION);
			return config != null ? config.getValueBy(Math.Max(0, career - 1)) : 0;
		}

		public static int getStrongNeedVip()
		{
			ConstConfigData config = getConstConfig(CONST_STRONG_NEED_VIP);
			return config != null ? config.getFirstIntValue() : 0;
		}
	}
}
