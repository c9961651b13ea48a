/*
 * Static helpers for acting on another player and for role numbers. Social actions (view info,
 * friend, blacklist, flower, private chat, PK invite, gang and band actions, GM bans) mostly send
 * a named notification through ApplicationFacade carrying the target char id, and
 * processClickNickName maps a popup button subtype to one of them. Other methods pick the battle
 * config for the current landing point or scene, order weapons for sorting, compute growth
 * attributes from a level or energy rate, and total a skill's attack bonus from the role's offence
 * and the skill's level and rank configs.
 */
using System.Collections.Generic;
using com.bridano.v2.item;
using com.bridano.v2.social;
using com.bridano.v2.skill;
using com.bridano.v2.enm;
using com.bridano.v2.gm;

namespace CyviDor
{
	public class RoleUtility 
	{
		public const string MULTI_VALUE_SPLIT = ",";//在一个Key的时候使用
		public const string MULTI_KEY_SPLIT = "|";//在多个key的时候使用
		public const string MULTI_SECTION_SPLIT = "*";//把多个key分成多段
		public const string KEY_VALUE_SPLIT = ":";//key:value

		/// <summary>
		/// Sort comparison: status decides first, then configured quality, then advanced and
		/// enhance levels, then config id, giving 0 only when all are equal. Each step delegates to
		/// UtilityFunction.compareInt, so the direction follows that helper. Both weapon ids need a
		/// config under key 48, because the quality step reads both results directly.
		/// </summary>
		public static int CompareWeapon(ClientWeapon weapX,ClientWeapon weapY)
	    {
			if(weapX.status != weapY.status)
				return UtilityFunction.compareInt(weapX.status,weapY.status);
			
			WeaponConfigData wDataX = ConfigDataManagerCenter.getInstance().getData(48,weapX.weaponid) as WeaponConfigData;
			WeaponConfigData wDataY = ConfigDataManagerCenter.getInstance().getData(48,weapY.weaponid) as WeaponConfigData;

			if(wDataX.getQuality() != wDataY.getQuality())
				return UtilityFunction.compareInt(wDataX.getQuality(),wDataY.getQuality());
			
			if(weapX.advanced != weapY.advanced)
			{
				return UtilityFunction.compareInt(weapX.advanced,weapY.advanced);
			}
			
			if(weapX.enhance != weapY.enhance)
			{
				return UtilityFunction.compareInt(weapX.enhance,weapY.enhance);
			}
			if(wDataX.getId() != wDataY.getId())
			{
				return UtilityFunction.compareInt(wDataX.getId(),wDataY.getId());
			}
			return 0;
	    }

		/// <summary>
		/// compare selects the comparison notification instead of the plain info view; both carry
		/// only charid.
		/// </summary>
		public static void lookInfo(int charid,bool compare = false)
		{
			if(!compare)
				ApplicationFacade.getInstance().SendNotification("TRY_CHECK_ROLE_INFO",charid);
			else
				ApplicationFacade.getInstance().SendNotification("TRY_CHECK_ROLE_COMPARE",charid);
		}
		public static void deleteFriend(int charid)
		{
			ApplicationFacade.getInstance ().SendNotification ("DELETE_FRIEND_DO", charid);
		}
		/// <summary>
		/// Friend and blacklist requests share ADD_FRIEND_DO and differ only by targetstatus: 1
		/// here, 2 in addBlackList, the same statuses getNameIconSpriteName reads back from friend
		/// info.
		/// </summary>
		public static void addFriend(int charid)
		{
			ClientAddFriendInfo info = new ClientAddFriendInfo();
			info.friendid = charid;
			info.targetstatus = 1;
			ApplicationFacade.getInstance ().SendNotification ("ADD_FRIEND_DO", info);
		}
		public static void addBlackList(int charid)
		{
			ClientAddFriendInfo info = new ClientAddFriendInfo();
			info.friendid = charid;
			info.targetstatus = 2;
			ApplicationFacade.getInstance ().SendNotification ("ADD_FRIEND_DO", info);

		}
		/// <summary>
		/// Returns the first config under key 82 whose scene id matches; a sceneid of 0 or below
		/// never matches, so the result is null.
		/// </summary>
		public static BattleConfigData getConfigBySceneID(int sceneid)
		{
			Dictionary<int,BaseConfigData> dic = ConfigDataManagerCenter.getInstance().getDataArray(82);
			foreach(BattleConfigData t in dic.Values)
			{	
				if(t.getSceneID() == sceneid && sceneid > 0)
				{
					return t;
				}
			}
			return null;
		}
		
		/// <summary>
		/// Same scan by landing id; a landing id of 0 or below gives null.
		/// </summary>
		public static BattleConfigData getConfigByLandingID(int landingid)
		{
			Dictionary<int,BaseConfigData> dic = ConfigDataManagerCenter.getInstance().getDataArray(82);
			foreach(BattleConfigData t in dic.Values)
			{
				if(t.getLandingID() == landingid && landingid > 0)
				{
					return t;
				}
			}
			return null;
		}
		
		//取得此时的场景的配置表    
		public static BattleConfigData getPkBattleConfigData()
		{
			// Prefers the config for the player's landing id and falls back to the current
			// scene's; null when neither matches.
			int sceneId = AppCC.instance.terrainApplicationController ().getCurrentScene ();
			int landingId = AppCC.instance.myPlayerController.getMyLandingId ();
			BattleConfigData fromBattle = getConfigByLandingID (landingId);
			if (fromBattle == null)
			{
				fromBattle = getConfigBySceneID (sceneId);
			}
			return fromBattle;
		}

		/// <summary>
		/// Sends INVITE_PK_DO with a KeyValueVO of (target char id, battle config id). When the
		/// current place has no config, a prompt built from common string 837 is shown and nothing
		/// is sent.
		/// </summary>
		public static void invitePk(int charid)
		{
			BattleConfigData battleConfigData = getPkBattleConfigData ();//取得此时的场景的配置表
			if (battleConfigData == null)
			{
				string tipStr = LanguageConfig.instance.getCommonString(837);
				AppCC.instance.promptController.showPromptGuideBox (tipStr,true, PromptDefine.AudioStyle.Common);
				return;
			}
			
			KeyValueVO vo = new KeyValueVO (0,0);
			vo.m_key = charid;
			vo.m_value = battleConfigData.getId();
			ApplicationFacade.getInstance ().SendNotification ("INVITE_PK_DO",vo);
		}
		
		//对方向的私聊操作
		public static void	privateChat(int charid)
		{
			// An existing recent-talk entry is re-sent with lasttalktime reset to 0; otherwise
			// only the char id goes out with ADD_ONE_RECENT_TALK_CHAR_DO.
			ClientRecentTalkInfo recentTalkInfo = AppCC.instance.friendController.getTalkInfo (charid);
			if (recentTalkInfo != null)
			{
				recentTalkInfo.lasttalktime = 0 ;
				ApplicationFacade.getInstance ().SendNotification ("ADD_ONE_RECENT_TALK_CHAR_NOTI", recentTalkInfo);		
			}
			else
			{
				ApplicationFacade.getInstance ().SendNotification ("ADD_ONE_RECENT_TALK_CHAR_DO", charid);		
			}
		}
		
		//get nametip sprite.
		public static string getNameIconSpriteName(int charid)
		{
			// The local player gets no icon. Gang membership is checked before friend status, so a
			// gang member who is also blacklisted still shows the gang icon; friend status 1 and 2
			// select the friend and blacklist icons.
			if(charid == GameCommonInfo.MY_UID)
			{
				return string.Empty;
			}
			ClientFriendInfo friendInfo = ApplicationControllerCenter.getInstance ().friendController.getFriend (charid);

			com.bridano.v2.gang.ClientGangMemberInfo memberInfo = AppCC.instance.gangController.getGangMember (charid);
			if(memberInfo != null)
			{
				return "sgangmember";
			}
			else if(friendInfo != null && friendInfo.status == 1 )
			{
				return "sfri";
			}
			else if (friendInfo != null && friendInfo.status == 2)
			{
				return "sblack";
			}
			return string.Empty;
		}
		
		//赠送鲜花
		public static void sendFlower(int charid)
		{
			ApplicationFacade.getInstance ().SendNotification ("OPEN_FLOWER", charid);		
		}
		
		/// <summary>
		/// info.obj must hold a numeric char id as text, since int.Parse throws otherwise. Subtypes
		/// 1 to 9 map to social or gang actions; any other subtype falls to the GM ban branch,
		/// which runs only when the server list object reports white-list membership.
		/// </summary>
		public static void processClickNickName(PopbtnInfo info)
		{
			string charIdStr = info.obj.ToString();
			int charid = int.Parse(charIdStr);

			if(info.m_subtype == 1)//查看资料
			{
				lookInfo(charid);
			}
			else if(info.m_subtype == 3)
			{
				addFriend(charid);
			}
			else if(info.m_subtype == 2)
			{
				addBlackList(charid);
			}
			else if(info.m_subtype == 4)
			{
				sendFlower(charid);
			}
			else if(info.m_subtype == 5)
			{
				privateChat(charid);
			}
			else if(info.m_subtype == 7)
			{
				invitePk(charid);
			}
			else if(info.m_subtype == 6)
			{
				ApplicationFacade.getInstance ().SendNotification ("KICK_GANG_MEMBER_DO", charid);		
			}
			else if(info.m_subtype == 9)//传位
			{
				ApplicationFacade.getInstance ().SendNotification ("TRY_TRANS_GANG_CAPTAIN", charid);		
			}
			else if(info.m_subtype == 8)//踢出战队
			{
				ApplicationFacade.getInstance ().SendNotification ("TRY_KICK_BAND_MEMBER", charid);		
			}
			else
			{
				ServerListData serverData = updater.GetInstance().getServerListObject();
				if(serverData.isInWhilteList())
				{
					MessageSetGmBan msg = new MessageSetGmBan();
					msg.char_id = charid;
					if(info.m_subtype == 100)//禁言
					{
						msg.ban_type = 2;//0解禁，1禁止登陆，2禁止发言
						msg.ban_secs = 99999;
					}
					else if(info.m_subtype == 101)
					{
						msg.ban_type = 1;//0解禁，1禁止登陆，2禁止发言
						msg.ban_secs = 99999;
					}
					else if(info.m_subtype == 102)
					{
						msg.ban_type = 0;//0解禁，1禁止登陆，2禁止发言
						msg.ban_secs = 0;
					}
					ApplicationFacade.getInstance ().SendNotification ("GM_DO_SOMETHINE_DO",msg);
				}
			}
		}

		//这个key是属性表的形式存储的
		public static Dictionary<int, int> getGrowAttriList(int roleLevel, int growid) 
		{
			// Attribute ids 1 to 38 each get const + round(grow * levelRate), where levelRate is
			// the level config's ability level and rounding adds 0.5 then truncates, which rounds
			// half up for non-negative products. Example: const 20, grow 1.25, rate 10 gives 12.5
			// + 0.5 = 13, total 33. A missing level or grow config returns an empty dictionary.
			Dictionary<int, int> retAttrKeyVo = new Dictionary<int, int>();

			RoleLevelConfigData levelConfig = ConfigDataManagerCenter.getInstance().getData(25, roleLevel) as RoleLevelConfigData;
			GrowAttriConfigData growConfig = ConfigDataManagerCenter.getInstance().getData(42, growid) as GrowAttriConfigData;
			if(levelConfig == null || growConfig == null)
			{
				return retAttrKeyVo;
			}
			float levelRate = levelConfig.getAbiltyLevel();
			for(int i =1;i < 39;++i)
			{
				int initOne = growConfig.getConstValueBy(i);
				float growOne = growConfig.getGrowValueBy(i);
				float tmpValue = growOne * levelRate + 0.5f;
				int keyV = (int)tmpValue;
				int originV = 0;
				if(retAttrKeyVo.ContainsKey(i)==true)
					originV = retAttrKeyVo[i];
				retAttrKeyVo[i] = originV+keyV+initOne;
			}
			return retAttrKeyVo;
		}

		/// <summary>
		/// Same formula as getGrowAttriList, but the caller supplies the rate instead of it being
		/// read from a role level config; only a missing grow config gives an empty result.
		/// </summary>
		public static Dictionary<int,int> getGrowAttriListByEnergyLevel(float energyLevel,int growid)
		{
			Dictionary<int, int> retAttrKeyVo = new Dictionary<int, int>();
			
			GrowAttriConfigData growConfig = ConfigDataManagerCenter.getInstance().getData(42, growid) as GrowAttriConfigData;
			if(growConfig == null)
			{
				return retAttrKeyVo;
			}
			float levelRate = energyLevel;
			for(int i =1;i < 39;++i)
			{
				int initOne = growConfig.getConstValueBy(i);
				float growOne = growConfig.getGrowValueBy(i);
				float tmpValue = growOne * levelRate + 0.5f;
				int keyV = (int)tmpValue;
				int originV = 0;
				if(retAttrKeyVo.ContainsKey(i)==true)
					originV = retAttrKeyVo[i];
				retAttrKeyVo[i] = originV+keyV+initOne;
			}
			return retAttrKeyVo;
		}
		
		/// <summary>
		/// Builds a new ClientWeapon from equipWeapon's unique id, status, config id and enhance
		/// values, adding its buff ids one by one instead of sharing the list reference.
		/// </summary>
		public static ClientWeapon createFateWeaponBy(ClientWeapon equipWeapon,ClientWeapon eatWeapon)
		{
			ClientWeapon addonItem = new ClientWeapon ();
			addonItem.uniqueid = equipWeapon.uniqueid;
			addonItem.status = equipWeapon.status;
			addonItem.weaponid = equipWeapon.weaponid;
			addonItem.enhance = equipWeapon.enhance;
			addonItem.enhance_level = equipWeapon.enhance_level;
			foreach(int buffid in equipWeapon.buffs)
			{
				addonItem.buffs.Add(buffid);
			}
			return addonItem;
		}

		public static int computeEquipPower(ClientEquip equipInfo)
		{
			int power = 0;
			
			return power;
		}

		
		/// <summary>
		/// The rank config's percent, in units of 1/10000, is applied to the role's real offence
		/// and truncated, then the level config's flat addon is added. Example: offence 2000,
		/// percent 1500, addon 50 gives 2000 * 0.15 = 300, plus 50 = 350. A missing level config
		/// returns 0; a missing rank config drops only the percent part.
		/// </summary>
		public static int getSkillTotleAttact(ClientLingShouSkillInfo curSkillInfo, RoleData roleData)
		{
			ShouSkillLevelConfigData addonConfigData = ConfigDataManagerCenter.getShouSkillLevelConfig(curSkillInfo.skill_id, curSkillInfo.level);
			ShouSkillRankConfigData addonRankData = ConfigDataManagerCenter.getShouSkillRankConfig(curSkillInfo.skill_id, curSkillInfo.ranklevel);
			if(addonConfigData == null)
			{
				return 0;
			}
			int roleAtt = roleData.getRealPkAttr(kPKAttr.enmPKAttr_Off);//角色攻击
			int addonValue = addonConfigData.getAddonValue();//附加值
			int addonPer =0;
			if(addonRankData!=null)
			{
				addonPer = addonRankData.getAddonPercent();
			}
			float addonPercentValue = addonPer / 10000f;
			addonPercentValue = roleAtt * addonPercentValue ;
			int retAttact = (int)addonPercentValue + addonValue;
			return retAttact;
		}
		/// <summary>
		/// The percent of offence comes from the skill level config here, and the flat addon is
		/// added only when the skill config's type is 1 or 4. Without a level config the percent is
		/// 0 and no addon applies, so the result is 0.
		/// </summary>
		public static int getSkillTotleAttact(ClientSkillInfo curSkillInfo, RoleData roleData)
		{
			CharSkillConfigData skillConfig = ConfigDataManagerCenter.getInstance ().getData (45, curSkillInfo.id) as CharSkillConfigData;
			CharSkillLevelConfigData addonConfigData = ConfigDataManagerCenter.getSkillLevelConfig (curSkillInfo.id, curSkillInfo.level);
			
			int retAttact = 0;
			int roleAtt = roleData.getRealPkAttr(kPKAttr.enmPKAttr_Off);//角色攻击		
			int addonPer = 0;
			if(addonConfigData!=null)
			{
				addonPer = addonConfigData.getAddonPercent();
			}
			float addonPercentValue = addonPer / 10000f;
			addonPercentValue = roleAtt * addonPercentValue ;

			retAttact = (int)addonPercentValue;
					
			if(skillConfig != null && addonConfigData != null && skillConfig.getType() == 1 )//1是主动
			{
				int addonValue = addonConfigData.getAddonValue();//附加值
				retAttact += addonValue;	
			}	
			else if(skillConfig != null && addonConfigData != null && skillConfig.getType() == 4 )//4是被动
			{
				int addonValue = addonConfigData.getAddonValue();//附加值
				retAttact += addonValue;	
			}
			return retAttact;
		}
	}
}
