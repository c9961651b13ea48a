/*
 * Defines the value objects passed between the game's controllers and windows, three of which
 * build their own content from live game state. JianCeVO turns the player's progress in one system
 * into a score and up to four text labels. It reads role data, controllers reached through AppCC,
 * and configuration rows from ConfigDataManagerCenter selected by role level. CarlogInfo turns a
 * server cargo or robbery log record into display fields and one formatted sentence held in
 * m_finalStr. LimitInfo fills a per-key usage ceiling from VIP, role-level, gang, shop or constant
 * configuration, while the caller supplies the count already used. Most other classes only carry
 * fields set by whoever creates them, with at most a constructor or a single lookup helper.
 */
using UnityEngine;
using System.Collections.Generic;
using com.bridano.v2.item;
using com.bridano.v2.character;
using com.bridano.v2.scene;
using System.Linq;
using System;
using com.bridano.v2.shop;
using com.bridano.v2.skill;
using com.bridano.v2.enm;
using com.bridano.v2.social;

//--------------------------------------------------------------------------------
namespace CyviDor
{
    /// <summary>
    /// Pairs a JianCe configuration row with a score and up to four display labels that
    /// computeScore fills for the system that row names.
    /// </summary>
    public class JianCeVO{
		/// <summary>
		/// Must be assigned before computeScore runs, since every branch test there calls
		/// config.getSysID().
		/// </summary>
		public JianCeConfigData config;
		/// <summary>
		/// Holds the last score from computeScore, or 0 when that call found no compute row or no
		/// matching system.
		/// </summary>
		public int score = 0;
		public string label1;
		public string label2;
		public string label3;
		public string label4;
		public JianCeVO(){
		}

		/// <summary>
		/// Averages the sub-scores for one system id using integer division, so fractions are
		/// dropped. For example, FLY with a talent score of 85 and a rank score of 70 gives (85 +
		/// 70) / 2 = 77, and PET_RANK with 60, 70 and 81 gives 211 / 3 = 70. GANG_SKILL passes its
		/// single score through unchanged. Any other id returns 0. The ids tested here (FLY,
		/// PET_RANK, WEAPON, GANG_SKILL) are not the same set computeScore tests, apart from SKILL.
		/// </summary>
		public static int getScoreBy(int sysid)
		{
			int score = 0;
			// Each test compares the raw int against an enum value cast to int, so callers pass
			// the numeric system id.
			if (sysid == (int)kActSystem.FLY)
			{
				int jcTalant= AppCC.instance.uiController.getTalantScore();//天赋的评分   
				int jcRank = AppCC.instance.uiController.getRankScore();//角色的等阶评分
				score = (jcTalant + jcRank)/2;
			}
			else if(sysid == (int)kActSystem.PET_RANK)
			{
				int petLvScore = AppCC.instance.uiController.getNPetLvScore();
				int petRankScore = AppCC.instance.uiController.getNPetRankScore();
				int petStarScore = AppCC.instance.uiController.getNPetStarScore();
				score = (petLvScore+petRankScore+petStarScore)/3;
			}
			else if(sysid == (int)kActSystem.SKILL)
			{
				int skillLvScore = AppCC.instance.uiController.getSkillLvScore();//技能等级的评分   
				int skillRankScore = AppCC.instance.uiController.getSkillRankScore();
				score = (skillLvScore + skillRankScore)/2;
			}
			else if (sysid == (int)kActSystem.WEAPON)      
			{
				int weaponEquipLvScore = AppCC.instance.uiController.getWeaponEquipLvScore();
				int weaponEquipRankScore = AppCC.instance.uiController.getWeaponEquipRankScore();
				score = (weaponEquipLvScore + weaponEquipRankScore)/2;
			}
			else if(sysid == (int)kActSystem.GANG_SKILL)
			{
				int GangSkillLevelScore = AppCC.instance.uiController.getGangSkillLevelScore();
				score = GangSkillLevelScore;
			}
			return score;
		}

		/// <summary>
		/// Rebuilds score and the labels from scratch for the system named by config. Every field
		/// is cleared first, so an early return or a system id that matches no branch leaves score
		/// at 0 and all labels empty. Each branch takes the current value from a controller, takes
		/// the required value from the compute row for the role's level, and formats both through
		/// numbered common strings.
		/// </summary>
		public void computeScore()
		{
			label1 = string.Empty;
			label2 = string.Empty;
			label3 = string.Empty;
			label4 = string.Empty;
			score = 0;
			RoleData roleData = AppCC.instance.myPlayerController.getRoleData();
			int level = roleData.getLevel();
			// Looks up the requirement row by the role's current level, so the "needed" values
			// shown change as the player levels.
			JianCeComputeConfigData data = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.JIANCE_COMPUTE,level) as JianCeComputeConfigData;
			// Without a row for this level nothing can be compared, and the cleared fields are
			// kept as they are.
			if(data == null)
			{
				return;
			}
			// The branches form one if-else chain on the same id, so at most one branch runs per
			// call.
			if (config.getSysID() == (int)kActSystem.FLY_TALANT)
			{
				score = AppCC.instance.uiController.getTalantScore();//天赋的评分   
				// The current total talent level goes into label1 and the table requirement into
				// label2.
				int totleTalentLevel = AppCC.instance.uiController.getTotleTalantLevel();
				int needTotleTalentLevel = data.getRoleGift();
				label1 = LanguageConfig.instance.getCommonString(887, new object[]{totleTalentLevel});
				label2 = LanguageConfig.instance.getCommonString(888, new object[]{needTotleTalentLevel});
			}
			else if (config.getSysID() == (int)kActSystem.FLY_RANK)//角色的等阶
			{
				score = AppCC.instance.uiController.getRankScore();//角色的等阶评分
				// Both the current and the needed values are role-rank ids, and each is resolved
				// to a ROLE_RANK row before display.
				int nowRankID = roleData.getRoleRankLevel();
				int neededRankID = data.getRoleRank();
				RoleRankConfigData nowRankData = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.ROLE_RANK,nowRankID) as RoleRankConfigData;
				RoleRankConfigData neededRankData = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.ROLE_RANK,neededRankID) as RoleRankConfigData;
				
				// The rank and inner level are shown one lower than stored. For example, a row
				// with rank 3 and inner level 2 is passed to string 13 as 2 and 1.
				int nowRank = nowRankData.getRank()-1;
				int nowRankInner = nowRankData.getInnerLevel()-1;
				string nowRankStr = LanguageConfig.instance.getCommonString(13, new object[]{nowRank, nowRankInner});
				
				
				int neededRank = neededRankData.getRank()-1;
				int neededRankInner = neededRankData.getInnerLevel()-1;
				string neededRankStr = LanguageConfig.instance.getCommonString(13, new object[]{neededRank, neededRankInner});
				label1 = LanguageConfig.instance.getCommonString(889, new object[]{nowRankStr});
				label2 = LanguageConfig.instance.getCommonString(890, new object[]{neededRankStr});
			}
			else if (config.getSysID() == (int)kActSystem.SKILL)
			{
				score = AppCC.instance.uiController.getSkillLvScore();//技能等级的评分   
				// Two different columns are used here: getSkillLv feeds the label1 text, while
				// getSkillLvRequire is the threshold each learnt skill is checked against.
				int neededSkillLv = data.getSkillLv();		
				int neededSkillLevel = data.getSkillLvRequire();
				string lowSkillStr = string.Empty;
				bool hasLowerSkill = false;
				Dictionary<int,BaseConfigData> skillTable = ConfigDataManagerCenter.getInstance().getDataArray((int)ConfigDataType.CONFIG_DATA_SKILL );
				// The foreach casts every value of the skill table to CharSkillConfigData as it
				// iterates.
				foreach(CharSkillConfigData skilldata in skillTable.Values)
				{
					// Only skills whose config type is 1 are checked, and all other skill types
					// are skipped.
					if (skilldata.getType() != 1)
					{
						continue;			
					}
					// Skills the role has not learnt return null and are skipped, so they never
					// count as too low.
					ClientSkillInfo skillinfo  = roleData.getSkillBy(skilldata.getId());
					if(skillinfo == null)
					{
						continue;
					}
					if (skillinfo.level < neededSkillLevel)
					{
						// Builds a space-separated list of the names of each learnt type-1 skill
						// below the threshold.
						lowSkillStr = StringUtils.combine(lowSkillStr,skilldata.getName()," ");	
						hasLowerSkill = true;
					}
				}
				label1 = LanguageConfig.instance.getCommonString(891, new object[]{neededSkillLv});
				// label2 and label3 are set only when some skill fell short. Otherwise they keep
				// the empty values from the reset at the top.
				if (hasLowerSkill == true)
				{
					label2 = LanguageConfig.instance.getCommonString(892);
					// The list of low skills is wrapped in the colour tag given here before being
					// shown.
					label3 = ConfigDataUtility.getColorText(lowSkillStr,"[03f52e]");
				}
			}
			else if (config.getSysID() == (int)kActSystem.WEAPON_QUALITY)			
			{
				// The score is set before the weapon check, so with no equipped weapon the score
				// is kept but all labels stay empty.
				score = AppCC.instance.uiController.getWeaponEquipQualityScore();
			
				ClientWeapon weapon = AppCC.instance.itemController.getCurEquipWeapon();
				if(weapon == null)
				{
					return;
				}
				WeaponConfigData cfg = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.WEAPON,weapon.weaponid) as WeaponConfigData;
				string nowQualityName = QualityDefine.getColorChineseNameHtml(cfg.getQuality());
				// The target quality is the fixed QUALITY_4, not a value from the compute row.
				string neededQualityName = QualityDefine.getColorChineseNameHtml(QualityDefine.QUALITY_4);
				label1 = LanguageConfig.instance.getCommonString(895, new object[]{nowQualityName});
				label2 = LanguageConfig.instance.getCommonString(896, new object[]{neededQualityName});
			}
			else if (config.getSysID() == (int)kActSystem.WEAPON_STUDY)
			{
				score = AppCC.instance.uiController.getWeaponEquipLvScore();
				
				ClientWeapon weapon = AppCC.instance.itemController.getCurEquipWeapon();
				if(weapon == null)
				{
					return;
				}
				
				int neededWeaponStudy = data.getSkillRank();  //表技能修炼 对应到 武器强化等级                        

				// The current weapon's enhance_level is shown against the requirement read from
				// the row.
				label1 = LanguageConfig.instance.getCommonString(897, new object[]{weapon.enhance_level});
				label2 = LanguageConfig.instance.getCommonString(898, new object[]{neededWeaponStudy});

			}
			else if (config.getSysID() == (int)kActSystem.EQUIP)
			{
				#region Equip
				// This equipment branch takes its score and both thresholds from pet-named
				// getters: getPetLv feeds the label, and getPetLvRequire is the threshold each
				// piece is checked against.
				score = AppCC.instance.uiController.getPetFosterScore();
				int neededEquipLv = data.getPetLv();
				
				int neededEquipEnhanceLv = data.getPetLvRequire();
				string lowEquipStr = string.Empty;
				bool hasLowerEquip = false;
				
				Dictionary<int,BaseConfigData> equipdic = ConfigDataManagerCenter.getInstance().getDataArray((int)ConfigDataType.EQUIP);
				foreach(EquipConfigData configdata in equipdic.Values)
				{
					// Each EQUIP row id is cast to kEquipType to fetch the piece worn in that
					// slot. Empty slots return null and are skipped.
					ClientEquip clientequip = AppCC.instance.itemController.getEquip((kEquipType)configdata.getId());
					if(clientequip==null)
					{
						continue;
					}
					// A worn piece whose client_enhanelv is below the requirement adds its
					// configured name to the list.
					if(clientequip.client_enhanelv < neededEquipEnhanceLv)
					{
						lowEquipStr = StringUtils.combine(lowEquipStr,configdata.getName()," ");
						hasLowerEquip = true;
					}
				}
						
				label1 = LanguageConfig.instance.getCommonString(902, new object[]{neededEquipLv});
				if (hasLowerEquip == true)
				{
					label2 = LanguageConfig.instance.getCommonString(903);
					label3 = ConfigDataUtility.getColorText(lowEquipStr,"[03f52e]");					
					
				}
				#endregion
			}
			else if (config.getSysID() == (int)kActSystem.EQUIP_RANK)
			{				
				#region Equip study
				// Works like the branch above but compares each worn piece's rank against
				// getPetRankRequire, and uses getPetRank to pick the rank row described in label1.
				score = AppCC.instance.uiController.getPetRankScore();
				int neededEquipRank = data.getPetRank();
				int neededEquipRankRequire = data.getPetRankRequire();
				string lowEquipStr = string.Empty;
				bool hasLowerEquip = false;
				
				Dictionary<int,BaseConfigData> equipdic = ConfigDataManagerCenter.getInstance().getDataArray((int)ConfigDataType.EQUIP);
				foreach(EquipConfigData configdata in equipdic.Values)
				{
					ClientEquip clientequip = AppCC.instance.itemController.getEquip((kEquipType)configdata.getId());
					if(clientequip==null)
					{
						continue;
					}
					if(clientequip.rank< neededEquipRankRequire)
					{
						lowEquipStr = StringUtils.combine(lowEquipStr,configdata.getName()," ");
						hasLowerEquip = true;
					}
				}

				// Looks up the rank row with a first argument of 1 and the needed rank. If no row
				// is found, label1 stays empty while the low-equipment labels are still set.
				EquipRankConfigData rankCfg = ConfigDataManagerCenter.getEquipRankConfig(1, neededEquipRank);
				if(rankCfg != null)
				{
					string nameStr = string.Empty;
					
					int qualityId = rankCfg.getQuailty();
					string colorTap = QualityDefine.getQualityColorTap(qualityId);
					string qualityStr = QualityDefine.getColorChineseName(qualityId);
					// The quality name gets a "+N" suffix only when the row's plus value is
					// positive. For example, plus 2 shows the quality name followed by "+2", and
					// plus 0 shows the name alone, in both cases wrapped in the quality's colour
					// tag.
					if (rankCfg.getPlus() > 0)
					{
						nameStr = ConfigDataUtility.getColorText( StringUtils.combine(qualityStr,"+",rankCfg.getPlus()),colorTap);
					}
					else
					{
						nameStr = ConfigDataUtility.getColorText( StringUtils.combine(qualityStr,string.Empty),colorTap);;
					}
					label1 = LanguageConfig.instance.getCommonString(904, new object[]{nameStr});
				}

				
				if (hasLowerEquip == true)
				{
					label2 = LanguageConfig.instance.getCommonString(905);
					label3 = ConfigDataUtility.getColorText(lowEquipStr,"[03f52e]");					
					
				}			
				
				#endregion
			}
			else if (config.getSysID() == (int)kActSystem.HOME )
			{
				// In each avatar branch the score comes from the avatar score for one avatar type,
				// and the current value is the number of owned avatars of that type, not a score.
				score = AppCC.instance.uiController.getAvatarScore((int)global::com.bridano.v2.character.kAvatarType.enmAvatar_Suit);
				int needAvatarHomeScore = data.getAvatar();
				int nowScore = AppCC.instance.itemController.getAvatarListBy((int)global::com.bridano.v2.character.kAvatarType.enmAvatar_Suit).Count;
				// This branch puts the requirement in label1 and the owned count in label2. The
				// three avatar branches below put the count in label1 and the requirement in
				// label2.
				label1 = LanguageConfig.instance.getCommonString(906, new object[]{needAvatarHomeScore});
				label2 = LanguageConfig.instance.getCommonString(907, new object[]{nowScore});
			}
			else if (config.getSysID() == (int)kActSystem.AVATAR_BOAT)
			{
				score = AppCC.instance.uiController.getAvatarScore((int)global::com.bridano.v2.character.kAvatarType.enmAvatar_Boat);
				int needAvatarBoatScore = data.getBoat();
				int nowScore = AppCC.instance.itemController.getAvatarListBy((int)global::com.bridano.v2.character.kAvatarType.enmAvatar_Boat).Count;
				label1 = LanguageConfig.instance.getCommonString(909, new object[]{nowScore});
				label2 = LanguageConfig.instance.getCommonString(908, new object[]{needAvatarBoatScore});
			}
			else if (config.getSysID() == (int)kActSystem.AVATAR_VEHICLE)
			{
				score = AppCC.instance.uiController.getAvatarScore((int)global::com.bridano.v2.character.kAvatarType.enmAvatar_Car);
				int needAvatarVehicleScore = data.getCar();
				int nowScore = AppCC.instance.itemController.getAvatarListBy((int)global::com.bridano.v2.character.kAvatarType.enmAvatar_Car).Count;
				label1 = LanguageConfig.instance.getCommonString(911, new object[]{nowScore});
				label2 = LanguageConfig.instance.getCommonString(910, new object[]{needAvatarVehicleScore});
			}
			else if (config.getSysID() == (int)kActSystem.AVATAR_FLIGHT)
			{
				score = AppCC.instance.uiController.getAvatarScore((int)global::com.bridano.v2.character.kAvatarType.enmAvatar_Fly);
				int needAvatarFlyScore = data.getFly();
				int nowScore = AppCC.instance.itemController.getAvatarListBy((int)global::com.bridano.v2.character.kAvatarType.enmAvatar_Fly).Count;				
				label1 = LanguageConfig.instance.getCommonString(913, new object[]{nowScore});
				label2 = LanguageConfig.instance.getCommonString(912, new object[]{needAvatarFlyScore});
			}
		}


    }

    /// <summary>
    /// Holds one cargo or robbery log entry, copied from a server record, together with m_finalStr,
    /// the sentence shown for it.
    /// </summary>
    public class CarlogInfo
    {
        /// <summary>
        /// These type codes are static but not readonly, so any code can change them for every
        /// instance.
        /// </summary>
        public static int LOG_TYPE_CARGO = 1;
        public static int LOG_TYPE_ROB = 2;
        public static int LOG_TYPE_ASSIT = 3;

        /// <summary>
        /// This static field is shared by all instances, unlike the per-entry rob_index.
        /// </summary>
        public static int robIndex;

        public int log_type;
        public int time;
        public bool isStart;
        public int rob_index;
        public int cargo_id;
        public int cargo_charid;
        public string cargo_charname;
        public int cargo_type;
        public int shipo_id;
        public int assit_charid;
        public string assit_charname;
        public int cargo_state;
        public List<AttrKeyValue> awards;
        public int gang_gold = 0;

        public int rob_charid;
        public string rob_charname;
        public int rob_result;
        public List<AttrKeyValue> rob_awards;

        /// <summary>
        /// Set by setCargoInfo only for LOG_TYPE_CARGO entries, and set by setRobInfo on every
        /// call.
        /// </summary>
        public string m_finalStr = string.Empty;

        public CarlogInfo(){
		}
		
        /// <summary>
        /// Copies the cargo record's ids, names, type, state and awards into this entry. The
        /// display time and sentence are built only when logtype equals LOG_TYPE_CARGO. For any
        /// other logtype, time, isStart and m_finalStr keep their previous values.
        /// </summary>
        public void setCargoInfo(ClientCargoLog cargo, bool isStart, int logtype)
        {
            log_type = logtype;
            cargo_id = cargo.cargoid;
            cargo_charid = cargo.charid;
            cargo_charname = cargo.charname;
            cargo_type = cargo.foodstype;

            // A new list is created on each call, so entries added from vgain never pile up across
            // repeated calls.
            awards = new List<AttrKeyValue>();
            awards.AddRange(cargo.vgain);
            string awardStr = string.Empty;
            // Joins each award as its value followed by the unit name for its key, each with a
            // leading space. For example, a pair with value 500 gives " 500" followed by that
            // key's unit name.
            foreach (AttrKeyValue kv in awards)
            {
                string unit = ConfigDataManagerCenter.getNumAttriName(kv.key);
                string value = kv.value.ToString();
                string valueStr = StringUtils.combine(value, unit);
                awardStr = StringUtils.combine(awardStr, " ", valueStr);

            }
			gang_gold = cargo.gang_gold;
			// Gang gold is added as one more award phrase only when it is positive.
			if (gang_gold > 0)
			{
				string gangGodlAwardStr = LanguageConfig.instance.getCommonString(1708, new object[]{gang_gold});
				awardStr = StringUtils.combine(awardStr,  " ", gangGodlAwardStr);
			}
            assit_charid = cargo.xz_charid;
            assit_charname = cargo.xz_charname;
            cargo_state = cargo.state;
            if (log_type == LOG_TYPE_CARGO)
            {
                this.isStart = isStart;
                // An end entry is dated by endtime and a start entry by starttime, and the same
                // flag later picks string 765 or 764.
                if (!isStart)
                {
                    time = cargo.endtime;
                }
                else
                {
                    time = cargo.starttime;
                }

                string dataStr = GameFunction.getDateFromNowOn(time);
                string nameStr = string.Empty;
                string assitNameStr = string.Empty;
                if (this.isStart)
                {
                    if (cargo.xz_charid > 0)
                    {
                        assitNameStr = GameFunction.getServerMergeName( cargo.xz_charname, cargo.xz_charid );
                    }
                    // When the cargo belongs to the logged-in character, a fixed common string
                    // replaces the name. Otherwise the name is combined with the character id
                    // through getServerMergeName.
                    if (cargo_charid == GameCommonInfo.MY_UID)
                    {
                        nameStr = LanguageConfig.instance.getCommonString(766);
                    }
                    else
                    {
                        nameStr = GameFunction.getServerMergeName( cargo_charname , cargo_charid);
                    }
                    m_finalStr = LanguageConfig.instance.getCommonString(764, new object[] {dataStr, nameStr});
                }
                else
                {
                    if (cargo_charid == GameCommonInfo.MY_UID)
                    {
                        nameStr = LanguageConfig.instance.getCommonString( 766 );
                    }
                    else
                    {
                        nameStr = GameFunction.getServerMergeName( cargo_charname, cargo_charid );
                    }
                    m_finalStr = LanguageConfig.instance.getCommonString(765, new object[] { dataStr, nameStr});
                }
            }
        }

        /// <summary>
        /// Fills this entry from one robbery of the given cargo. cargo_id is set to -1 and awards
        /// to an empty list, while the robber's gains go into rob_awards. m_finalStr always ends as
        /// one of strings 758 to 761, chosen by whether the cargo owner is the logged-in character
        /// and whether the result equals 1.
        /// </summary>
        public void setRobInfo(ClientRobLog robber, ClientCargoLog cargo)
        {
            log_type = LOG_TYPE_ROB;
            cargo_id = -1;
            time = robber.robtime;

            cargo_charid = cargo.charid;
            cargo_charname = cargo.charname;
            cargo_type = cargo.foodstype;

            assit_charid = cargo.xz_charid;
            assit_charname = cargo.xz_charname;
            cargo_state = cargo.state;



            awards = new List<AttrKeyValue>();


            rob_charid = robber.charid;
            rob_charname = robber.charname;
            rob_result = robber.result;
            rob_awards = new List<AttrKeyValue>();
            rob_awards.AddRange(robber.vgain);
            // This date-only text is always overwritten by the branches at the end of the method.
            m_finalStr = GameFunction.getDateFromNowOn(time);

            string dataStr = GameFunction.getDateFromNowOn(time);
            string rawardStr = string.Empty;
            foreach (AttrKeyValue kv in rob_awards)
            {
                string unit = ConfigDataManagerCenter.getNumAttriName(kv.key);
                string value = kv.value.ToString();
                string valueStr = StringUtils.combine(value, unit);
                rawardStr = StringUtils.combine(rawardStr, " ", valueStr);
            }

			gang_gold = robber.gang_gold;
			if (gang_gold > 0)
			{
				string gangGodlAwardStr = LanguageConfig.instance.getCommonString(1708, new object[]{gang_gold});
				rawardStr = StringUtils.combine(rawardStr,  " ", gangGodlAwardStr);
			}

			string nameStr = string.Empty;
			// If the logged-in character owns the cargo, the sentence names the robber. If not, it
			// names the cargo owner.
			if (cargo_charid == GameCommonInfo.MY_UID)
			{
                nameStr = GameFunction.getServerMergeName(rob_charname,rob_charid);
				// A result of exactly 1 picks 761 (or 759 below). Every other value, including 0
				// and negatives, picks 760 (or 758).
				if (rob_result == 1)
				{
					m_finalStr = LanguageConfig .instance.getCommonString(761, new object[] {dataStr, nameStr});
				}
				else
				{
					m_finalStr = LanguageConfig .instance.getCommonString(760, new object[] {dataStr, nameStr});
				}
			}
			else
			{
                nameStr = GameFunction.getServerMergeName(cargo_charname,cargo_charid);
				if (rob_result == 1)
				{
					m_finalStr = LanguageConfig .instance.getCommonString(759, new object[] {dataStr, nameStr});
				}
				else
				{
					m_finalStr = LanguageConfig .instance.getCommonString(758, new object[] {dataStr, nameStr});
				}
			}
        }
        
    }

    /// <summary>
    /// Links a character's info to the GameObject created for it.
    /// </summary>
    public class CharCreateVO
    {
        public CharInfo charInfo;

        public GameObject go;
    }

    /// <summary>
    /// Describes a scene entry request. It carries either a scene id or a notification name and
    /// progress label, depending on the constructor used.
    /// </summary>
    public class PreEnterSceneVO
    {
        public PreEnterSceneVO(){}
        
        /// <summary>
        /// sceneId is not assigned here, so it keeps its field initializer of -1, which also holds
        /// for the parameterless constructor.
        /// </summary>
        public PreEnterSceneVO(string notify, string name)
        {
            notificationName = notify;
            progressShowName = name;
            firstEnter = false;
        }

        /// <summary>
        /// firstEnter defaults to false when callers pass only the scene id.
        /// </summary>
        public PreEnterSceneVO(int vSceneId, bool vFirstEnter = false)
        {
            sceneId = vSceneId;
            firstEnter = vFirstEnter;
        }

        /// <summary>
        /// Field initializers run before any constructor body, so -1 is the value whenever a
        /// constructor does not assign sceneId.
        /// </summary>
        public int sceneId = -1;
        public string notificationName;
        public string progressShowName;
        public bool firstEnter;
        public bool firstPreload;
        //是否为预加载时加载的，加载进度显示有关
        public int firstPreloadIndex;
        //预加载每场景的加载进度索引，场景切换时用
    }

    //限定信息
    public class LimitInfo
    {
        /// <summary>
        /// Period codes for limit_type. Neither field is readonly, and limit_type itself is never
        /// set by the code here.
        /// </summary>
        public static int DAY = 1;
        public static int WEEK = 2;

        public int limit_type;
        public int type;
        /// <summary>
        /// Ceiling for this limit, starting at 0. It keeps its previous value whenever an init
        /// method finds no matching key or its config lookup returns null.
        /// </summary>
        public int totleCount;
        public int doneCount;
        /// <summary>
        /// Sets the type and zeroes both counts, so a limit that is never initialised reads as 0 of
        /// 0.
        /// </summary>
        public LimitInfo(int typeNow)
        {
            type = typeNow;
            totleCount = 0;
            doneCount = 0;
        }
        
        /// <summary>
        /// Uses its own key numbering, separate from initData: here key 1 is a VIP secret-reset
        /// ceiling and key 2 a gang boss-reset ceiling. Any other key changes only doneCount.
        /// </summary>
        public void initWeekData(int key, int doneCount)
        {
            // The VIP level and role level are read from the player's live role data on every
            // call, so the ceiling follows the player's current VIP level.
            int viplv = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData().getVipLevel();
            int level = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData().getLevel();
            VipConfigData vipcfg = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.VIP,viplv) as VipConfigData;
            RoleLevelConfigData rolelevelcfg = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.ROLE_LEVEL, level) as RoleLevelConfigData;
            // doneCount is stored before the key is matched, so it is updated even when no branch
            // applies.
            this.doneCount = doneCount;	
			
            if (key == 1)//逆鳞秘境重置
                {
                totleCount = vipcfg.getSecretReset();
            }
            else if(key == 2)
            {
				GangConstConfigData bossData = (CDMC.instance.getData((int)ConfigDataType.GANG_CONST , GangConstConfigData.BOSS_RESET) as GangConstConfigData);
				
				// Without the gang constant row, totleCount is left unchanged instead of being
				// reset.
				if(bossData != null)
					totleCount = bossData.getFirstIntValue();
			}
        }
        /// <summary>
        /// Sets doneCount, then picks the ceiling for a day-limit key through one if-else chain, so
        /// the first matching test wins. Most keys read the VIP row for the current VIP level. Keys
        /// 20, 47 and 29 read the role-level row, and others read gang constants, constant rows, a
        /// shop row or a copy-fight row. Keys read from the VIP or role-level row rely on that row
        /// existing, because it is used without a null check. An unmatched key leaves totleCount as
        /// it was.
        /// </summary>
        public void initData(int key, int doneCount)
        {			
            int viplv = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData().getVipLevel();

            int level = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData().getLevel();

            VipConfigData vipcfg = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.VIP,viplv) as VipConfigData;
            RoleLevelConfigData rolelevelcfg = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.ROLE_LEVEL, level) as RoleLevelConfigData;


            this.doneCount = doneCount;	
			

            if (key == 11)//活动购买次数
            {
                totleCount = vipcfg.getAoYiBuyTimes();
            }
            else if (key == 42)//瓶子
            {
                totleCount = vipcfg.getBottleCount();
            }
            else if (key == 80)//剿匪奖励
            {
                // Keys 80 and 81 read the same NORMAL_LIMIT gang constant, at value index 1 and
                // index 0 respectively.
                GangConstConfigData normalLimit = (CDMC.instance.getData((int)ConfigDataType.GANG_CONST , GangConstConfigData.NORMAL_LIMIT) as GangConstConfigData);

                totleCount = normalLimit.getValueBy(1);
            }
			else if (key == 81)//剿匪次数
            {
				GangConstConfigData normalLimit = (CDMC.instance.getData((int)ConfigDataType.GANG_CONST , GangConstConfigData.NORMAL_LIMIT) as GangConstConfigData);
				totleCount = normalLimit.getValueBy(0);
			}
            else if (key == 79)//增加帮战buff
            {
                // Reads constant row 115 and uses its first integer as the ceiling.
                ConstConfigData constData = ConfigDataManagerCenter.getConstConfig(115);
                totleCount = constData.getFirstIntValue();
            }
            else if (key == 48)//组队pve次数
            {
                totleCount = vipcfg.getTeamPveBuyCount();
            }
            else if (key == 43)//捡瓶子次数
            {
                totleCount = vipcfg.getPickBottleCount();
            }
            else if (key == 62)//铜钱抽次数
            {
                totleCount = vipcfg.getStrongBuyCoinCount();
            }
            else if (key == 68)//航海 发船
            {
                totleCount = vipcfg.getShipCount();
            }
            else if (key == 76)//抢劫购买次数
            {
                totleCount = vipcfg.getRobBuyCount();
            }
            else if (key == 69)//航海 抢劫
            {
                totleCount = vipcfg.getRobShipCount();
            }
            else if (key == 46)//航海 协助
            {
                totleCount = vipcfg.getAssitShipCount();
            }
            else if (key == 41)//购买魔法精华次数
            {
                totleCount = vipcfg.getMagicBuyCount();
            }
            else if (key == 1)//活力
            {
                totleCount = vipcfg.getMaxBuyEnergy();
            }
            else if (key == 16)//经验副本
            {
                totleCount = vipcfg.getExpCopyCount();
            }
            else if (key == 17)//铜钱副本
            {
                totleCount = vipcfg.getGoldCopyCount();
            }
            else if (key == 40)//精英副本
            {
                totleCount = vipcfg.getEliteResetCount();
            }
            else if (key == 3)//铜
            {
                totleCount = vipcfg.getMaxBuyCoin();
            }
            else if (key == 12)//聊天
            {
                totleCount = vipcfg.getMaxChatTimes();
            }
            else if (key == 14)//pk 购买次数
            {
                totleCount = vipcfg.getPkMatchBuyCount();
            }
            else if (key == 93)//pk分购买次数
            {
                totleCount = vipcfg.getPkScoreBuyCount();
            }
            else if (key == 96)//别墅砸金蛋
            {
                totleCount = vipcfg.getSingleScoreBuyCount();
            }
            else if (key == 13)//pk 挑战次数
            {
                totleCount = vipcfg.getPkMatchCount();
            }
            else if (key == 15)//魔法次数
            {
                // Keys 15 and 52 read the maximum refresh count of shop types 1 and 9. A missing
                // shop row leaves the ceiling unchanged.
                MagicShopConfigData shopdata = ConfigDataManagerCenter.getMgShopConfig((kShopType)1);
                if (shopdata != null)
                {
                    totleCount = shopdata.getMaxRefreshCount();
                }
            }
            else if (key == 52)//声望商城刷新次数
            {
                MagicShopConfigData shopdata = ConfigDataManagerCenter.getMgShopConfig((kShopType)9);
                if (shopdata != null)
                {
                    totleCount = shopdata.getMaxRefreshCount();
                }
            }
            else if (key == 10)//送花
            {
                totleCount = vipcfg.getFlowerCount();
            }
            else if (key == 20)//精英副本
            {
                // Unlike the VIP-based branches, this ceiling comes from the role-level row, so it
                // changes with character level.
                totleCount = rolelevelcfg.getEliteTotleCount();
            }
            else if (key == 47)//组队pve
            {
                totleCount = rolelevelcfg.getTeamPveCount();
            }
            else if (key == 21)//精英副本
            {
                totleCount = vipcfg.getEliteBuyCount();
            }
            else if (key == 19)//逐梦校区
            {
                totleCount = vipcfg.getCampusDayTotalCount();
            }
            else if (key == 22)//宠物喂养
            {
                totleCount = vipcfg.getPetFullDegree();
            }
            else if (key == 28)//通缉刷新
            {
                totleCount = vipcfg.getWantedResetCount();
            }
            else if (key == 30)//通缉购买
            {
                totleCount = vipcfg.getWantedBuyCount();
            }
            else if (key == 29)//通缉
            {
                totleCount = rolelevelcfg.getWantedTotleCount();
            }
            else if (key == (int)com.bridano.v2.enm.kDayLimitType.enmDayLimitType_GangDonateTotle)//捐献
                totleCount = vipcfg.getMaxDonate();
            else if (key == (int)com.bridano.v2.enm.kDayLimitType.enmDayLimitType_GangDonate1)//帮捐
                totleCount = vipcfg.getGangDnoateMaxCountBy(1);
            else if (key == (int)com.bridano.v2.enm.kDayLimitType.enmDayLimitType_GangDonate2)//帮捐
                totleCount = vipcfg.getGangDnoateMaxCountBy(1);
            else if (key == (int)com.bridano.v2.enm.kDayLimitType.enmDayLimitType_GangDonate3)//帮捐
            {
                totleCount = vipcfg.getGangDnoateMaxCountBy(1);
            }
            else if (key == EnmStrengthenType.RiskMax.GetHashCode())//帮冒险
            {
                totleCount = vipcfg.getRiskDayCount();
            }
            else if (key == (int)com.bridano.v2.enm.kDayLimitType.enmDayLimitType_GangTaskCount)//帮贡献
            {
                totleCount = vipcfg.getGangTaskCount();
            }
            else if (key == (int)com.bridano.v2.enm.kDayLimitType.enmDayLimitType_ResetSecretCopyCount)//秘境重置
            {
                totleCount = vipcfg.getSecretReset();
            }
            else if (key == (int)com.bridano.v2.enm.kDayLimitType.enmDayLimitType_OneKeyFinisSecretCopyCount)//秘境扫荡
            {
                totleCount = vipcfg.getSecretOneKey();
            }
            else if (key == EnmStrengthenType.RiskReset.GetHashCode())//冒险重置
            {
                totleCount = vipcfg.getRiskResetCount();
            }
            else if (key == (int)com.bridano.v2.enm.kDayLimitType.enmDayLimitType_BuyCampusGameCount)//校园购买
            {
                totleCount = vipcfg.getCampusDayTotalBuy();
            }
            else if (key == (int)com.bridano.v2.enm.kDayLimitType.enmDayLimitType_DayCopy1)//英雄副本次数
            {
                totleCount = vipcfg.getDayCopy1();
            }
            else if (key == (int)com.bridano.v2.enm.kDayLimitType.enmDayLimitType_DayCopy2)//英雄副本次数
            {
                totleCount = vipcfg.getDayCopy2();
            }
            else if (key == (int)com.bridano.v2.enm.kDayLimitType.enmDayLimitType_DayCopy3)//英雄副本次数
            {
                totleCount = vipcfg.getDayCopy3();
            }
            else if (key == (int)com.bridano.v2.enm.kDayLimitType.enmDayLimitType_BuyDayCopy1)//秘卷次数
            {
               totleCount=vipcfg.getDayBuy1();
            }
            else if (key == (int)com.bridano.v2.enm.kDayLimitType.enmDayLimitType_BuyDayCopy2)
            {
                totleCount = vipcfg.getDayBuy2();
            }
            else if (key == (int)com.bridano.v2.enm.kDayLimitType.enmDayLimitType_BuyDayCopy3)//副本洗点
            {
                totleCount = vipcfg.getDayBuy3();
            }
            else if (key == (int)com.bridano.v2.enm.kDayLimitType.enmDayLimitType_WineBuyCount)//美酒卷轴次数
            {
                totleCount = vipcfg.getWineBuy();
            }
            else if (key == EnmStrengthenType.TIGONG.GetHashCode())//提供科力值
            {
                ConstConfigData keliValue = ConfigDataManagerCenter.getConstConfig((int)com.bridano.v2.ConstStrIndex.INDEX_KEQIVALUE);

                if (keliValue != null)
                {
                    totleCount =  keliValue.getFirstIntValue();
                }
            }
            else if (key == (int)com.bridano.v2.enm.kDayLimitType.enmDayLimitType_WeaponCopyFreeReviveCount)//勇闯阴间录重置次数
            {
                // The free-revive ceiling comes from COPY_FIGHT row 26 and is applied only when
                // that row exists.
                CopyFightConfigData copyFightData = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.COPY_FIGHT, 26) as CopyFightConfigData;
                if (copyFightData != null)
                {

                    totleCount = copyFightData.getFreeRevive();


                }
            }
            else if (key == EnmStrengthenType.TEMAIR_TASK.GetHashCode())//盛宴之主每日任务免费次数
            {
                ConstConfigData keliValue = ConfigDataManagerCenter.getConstConfig((int)com.bridano.v2.ConstStrIndex.INDEX_TEMAIR_TASK);

                if (keliValue != null)
                {
                    totleCount = keliValue.getFirstIntValue();
                }
            }
            else if (key == (int)com.bridano.v2.enm.kDayLimitType.enmDayLimitType_RefreshPetCopyCount)//宠物副本次数
            {
                totleCount = vipcfg.getPetCopyRefresh();
               
            }
            else if (key == (int)com.bridano.v2.enm.kDayLimitType.enmDayLimitType_PetCopyFightCount)//宠物副本次数
            {
                totleCount = vipcfg.getPetCopyCount();
            }
        }
    }
    
    /// <summary>
    /// Names one equipment slot position for a diamond compose request. oneKey defaults to false.
    /// </summary>
    public class ComposeDiamondVO
    {
        public int euipid;
        public int pos;
        public bool oneKey = false;
    }

    /// <summary>
    /// Carries the context for a diamond tooltip: the equipment id and position, the bag item, and
    /// two display flags that both default to false.
    /// </summary>
    public class DiamondTipsVO
    {
        public bool isCompair = false;
        public bool justTips = false;
        public int equipid;
        public int equippos;
        public ClientItem bagItem;
    }	
	
	/// <summary>
	/// A pair of 64-bit integers, used where int keys or values would be too small.
	/// </summary>
	public class LongKeyVO
	{
		public long key;
		public long value;
	}

    //本地配置
    public class ClientKv
    {
        //最大数
        public const int DF_MAX_VOLUME = 100;
        //kv类型
        //背景音乐
        public const int KV_MUSIC           = 1;
        //屏蔽玩家
        public const int KV_BLOCK_PLAYER    = 2;
        /// <summary>
        /// The setting keys run from 1 to 13 with no repeats, so each key identifies exactly one
        /// stored local setting.
        /// </summary>
        public const int KV_VOLUME          = 3;
        public const int KV_VIBER           = 4;
        //屏蔽临时系统信息
        public const int KV_REFUSE_TEMP_MSG = 5;
        //屏蔽系统信息
        public const int KV_SYSTEM_MSG      = 6;
        //屏蔽系统邀请
        public const int KV_REFUSE_INVITE   = 7;
        //不再显示公告
        public const int KV_NOT_SHOW_NOTICE = 8;
        //不显示弹出消息
        public const int KV_NOT_SHOW_POP_IMAGE = 9;
        //显示其他玩家
        public const int KV_SHOW_OTHER_PLAYER  = 10;
        //显示玩家title
        public const int KV_SHOW_TITLE      = 11;
        //显示宠物
        public const int KV_SHOW_FOLLOW_PET  = 12;
        //显示伙伴
        public const int KV_SHOW_FOLLOW_LINGSHOU  = 13;
    }

    /// <summary>
    /// A behaviour id with its repeat count and time.
    /// </summary>
    public class   BehaviorVO
    {
        public BehaviorVO(){}
        /// <summary>
        /// When no count is given, loop is 1, the same as the field initializer used by the
        /// parameterless constructor.
        /// </summary>
        public BehaviorVO(int vBehavior, int vLoop = 1)
        {
            behavior = vBehavior;
            loop     = vLoop;
        }

        public int    behavior;
        public int    loop = 1;
        public float  time;
    }

    public class PopNoticeVO
    {
        public PopNoticeVO()
        {

        }

        /// <summary>
        /// The string fields start as empty strings rather than null.
        /// </summary>
        public int     key;
        public string  name = "";
        public string  time_desc = "";
        public string  desc = "";
    }
   
    //充值娓传
    public class PayVO
    {
        /// <summary>
        /// Carries a payment id with its count, activity id and one extra integer parameter.
        /// </summary>
        public int  payid;
        public int  count;
        public int  payactid;
        public int  param;        
    }

    /// <summary>
    /// Slot usage for one package type: used, opened and total counts.
    /// </summary>
    public class PackageVolomeVO
    {
        public PackageVolomeVO(){}
        public int packageType;
        public int useCount;
        public int openCount;
        public int totleCount;
    }

    //创建角色
    public class CreateRoleVO
    {
        /// <summary>
        /// Carries the name, model and avatar chosen when a character is created.
        /// </summary>
        public CreateRoleVO(){}
        public string rolename;
        public int    roleModel;
        public int    avatarID;
    }
	#region LoginAccountWnd
	/// <summary>
	/// One server entry in the login server list. state starts as STATE_OPEN, and serverTap holds
	/// one of the TAP codes 0 to 3.
	/// </summary>
	public class ServerItemData
    {

        /// <summary>
        /// Open is 1 and closed is 0, so a freshly built entry is open until state is overwritten.
        /// </summary>
        public const int STATE_OPEN = 1;
        public const int STATE_CLOSE = 0;

        public const int TAP_MAINTAIN = 0;
        public const int TAP_GOOD = 1;
        public const int TAP_HOT = 2;
        public const int TAP_BUSY = 3;


        public int serverid;
        public string serverName = "";
        public string serverip = "";
        public string serverport = "";
        public string group = "";
        public int state = STATE_OPEN;
        public int showServerid;

        public bool showServerTitle;

        public int roleLevel;
        public int lastlogin;
        public int recommand;
        public int serverTap;
        public int groupsort;
        public int serversort;
        public int roleCount;
        public int forbitRecharge;
        /// <summary>
        /// Typed as object, so any owner can be stored here.
        /// </summary>
        public object parent;

    }

    /// <summary>
    /// The parsed server list: notices, servers and a whitelist of account ids, all starting as
    /// empty lists. checkWaiGua starts as true.
    /// </summary>
    public class ServerListData
    {
        public List<XMLNoticeVO> vos = new List<XMLNoticeVO>();
        public List<ServerItemData> servers = new List<ServerItemData>();        
        public List<string> whiteList = new List<string>();


        public string maintainMsg = "";
        public string gm_info = "";

        public bool checkWaiGua = true;

        public bool showGongGao;
        public bool showGuangGao;
        public ServerListData() { }

        /// <summary>
        /// Scans the whitelist for an entry equal to the current ACCOUNT_ID, using case-sensitive
        /// string equality. An empty list returns false, and the scan stops at the first match.
        /// </summary>
        public bool isInWhilteList()
        {
            string name = string.Empty;
			name = GameCommonInfo.ACCOUNT_ID;
            int length = whiteList.Count();
            for (int i = 0; i < length; i++)
            {
                if (whiteList[i] == name)
                {
                    return true;
                }
            }
            return false;
        }
    }

	#endregion
    //添加角色
    public class AddPlayerVO
    {
        /// <summary>
        /// Starts at Vector3.zero, with new_coming set to 0 by the constructor.
        /// </summary>
        public Vector3 position;
        public RoleData roleData;

        public int new_coming;

        public AddPlayerVO()
        {
            this.position = Vector3.zero;
            this.new_coming = 0;
        }
    }
    //删除角色
    public class RemovePlayerVO
    {
        public RemovePlayerVO()
        {
        }
        /// <summary>
        /// The id of the entity to remove, together with its entity type.
        /// </summary>
        public int id;
        public kEntityType type;
    }
    //添加npc
    public class AddNPCVO
    {
        /// <summary>
        /// The position is set to zero and the transform is left unset until the creator assigns
        /// it.
        /// </summary>
        public AddNPCVO()
        {
            this.position = Vector3.zero;
        }

        public int npcId;
        public int sceneId;
        public Vector3 position;
        public Transform transform;
    }
    //添加怪物
    public class AddMonsterVO
    {
        /// <summary>
        /// Describes a monster to spawn. attrs starts as a new empty list, and showtime starts as
        /// true.
        /// </summary>
        public int uid;
        public int configID;

        //怪物类型
        public int subType = (int)CopyItemConfig.ItemSubType.ITEM_SUBTYPE_MONSTER_COMMON;

        public int hp;

        public int copyID;
        public int enertyLevel;
        public List<AttrKeyValue> attrs = new List<AttrKeyValue>();
        public bool showtime = true;
    }
    //区域变化
    public class RegionPlayerVO
    {
        /// <summary>
        /// A character id with a region type and an operation code.
        /// </summary>
        public int charId;
        public int regionType;
        public int opt;
    }
    //背包移动物品
    public class MoveItemVO
    {
        public ItemPos src;
        public ItemPos dest;

        /// <summary>
        /// Builds two new ItemPos objects from the arguments, so each move request owns its own
        /// source and destination positions.
        /// </summary>
        public MoveItemVO(int srcPackage, int srcPos, int destPackage, int destPos)
        {
            src = new ItemPos();
            src.pack_type = srcPackage;
            src.position = srcPos;
            dest = new ItemPos();
            dest.pack_type = destPackage;
            dest.position = destPos;
        }
    }

    //掉落物品
    public class DropItemVO
    {
        /// <summary>
        /// Describes one drop and its travel from dropPosition to dropDestination over dropTime.
        /// box starts at -1, faceRight and freshPrompt start as true, and the string fields start
        /// empty.
        /// </summary>
        public bool isBattleProp = false;
        //是否为一次性道具
        public bool isItem;

        public int dropType = 0;
        public int dropCount = 0;
        public Vector3 dropPosition;
        public Vector3 dropDestination;
        public float dropTime;
        public int dropGroup;
		public bool isCustomItem = false;
		public bool faceRight = true;
        public string atlas = "";
		public string sprite = "";
		public string desc = "";
        public int box = -1;
        //是否立即刷新战斗属性
        public bool freshPrompt = true;
    }
    //读场景
    public class LoadSceneVo
    {
        public LoadSceneVo(){}
        /// <summary>
        /// Tells the loader which kind of resource this request targets: a whole level, a part of
        /// one, a building or a prefab.
        /// </summary>
        public enum LoadingType
        {
            Level,
            LevelPart,
            Building,
            Prefab,
        }


        public LoadingType  loadingType;
        public int   sceneResId;// 当前的场景ID
        public int   subSceneId;
        public int   partIndex;
        public bool  manually = false;
        public int   buildingType;
        
        /// <summary>
        /// url and urlFormat start empty rather than null. appendRes has no initializer and stays
        /// null until assigned.
        /// </summary>
        public string url = "";
        
        public string urlFormat = "";
        public List<string>  appendRes;
        public bool ignoreLoadingShow = false;
        public bool   preloadScene = false;
        public bool   additiveLoad = false;

        //原来的canvasType ，现在等同于第几张底图
        public FullScreenLoaderView.LoaderStyle loaderStyle = FullScreenLoaderView.LoaderStyle.Normal;
        /// <summary>
        /// Typed as object, so the loader must cast it to whatever it expects.
        /// </summary>
        public object config;
		
		
    }   

    public class GetCharVO
    {
        /// <summary>
        /// zoneId defaults to 0.
        /// </summary>
        public int charId;
        public int zoneId = 0;
		public int bandid;
    }

    public class PositionNotiVO
    {
        /// <summary>
        /// Both vectors start at zero.
        /// </summary>
        public Vector3 position = Vector3.zero;
        public Vector3 direction = Vector3.zero;
    }

    public class CampusGameVO
    {
        public int grade;
        public int type;
        public int entrace;
    }

    public class NPCTalkVO
    {
        /// <summary>
        /// Carries one NPC conversation step. All text and audio fields start as empty strings,
        /// both flags start as false, and endNpcId starts at 0.
        /// </summary>
        public int               npcId;
        public int               taskId;
        public string            titleStr = string.Empty;
        public string            talkStr = string.Empty;
        public string            clickBtnNotiy = string.Empty;
        public string            btnStr = string.Empty;
        public string            talkEndStr = string.Empty;
        public object            obj;
        public string            audioStr = string.Empty;
        public bool              endTalk = false;
		public int               endNpcId = 0;
        public bool              isFunction = false;
        public string            audioEndStr = string.Empty;
    }

    public class StoryTalkVO {
        /// <summary>
        /// Text fields start empty, time starts at 0, and dirty starts as false.
        /// </summary>
        public string            title = string.Empty;
        public string            text = string.Empty;
        public string            audio = string.Empty;
        public float             time = 0;
        public bool              dirty = false;
        public string            npcTalkSpID = string.Empty;
    }

    public class GuideArrowVO
    {
        /// <summary>
        /// An NPC id plus a world position that starts at zero.
        /// </summary>
        public int npcId;
        public Vector3             position = Vector3.zero;
    }

    /// <summary>
    /// Describes one hit. effectId defaults to 1, and every display flag defaults to false.
    /// </summary>
    public class HurtVO
    {
        public int effectId = 1;
        public object creator;
        public kPKAttr  attr;
        public int value;//攻击数值
        
        public float cdTime;// 属性cd
        public float cdTimeCount;// 属性cd计数
        
        public bool needAction = false;
        public bool needEffect = false;
        public bool needNumber = false;
        public bool isCriticalNumber = false;

        /// <summary>
        /// Each flag pairs with the integer of the same suffix on the next line.
        /// </summary>
        public bool needMinValue, needMaxValue;
        public int minValue, maxValue;
        
        /// <summary>
        /// The damage bonus coefficient starts at 0.
        /// </summary>
        public float copyRate = 0f;//伤害加成系数
    }

    public class AIControlVO
    {
        /// <summary>
        /// AI control flags with the fight target. Every flag except canBeAttack has an explicit
        /// false initializer, and canBeAttack is also false by default.
        /// </summary>
        public bool       canBeAttack;
        public bool       doBeAttackAction = false;
        public bool       breakTrigger = false;
        public bool       keepInvisibleInLogic = false;
        public IFightPlayer target;
    }

}

//--------------------------------------------------------------------------------
