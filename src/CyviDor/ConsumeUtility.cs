/*
 * Turns configured drop bags and consume packages into item lists, totals, display strings and
 * affordability checks for the local player. Drop lookups go through getCareerLevelDropBagConfig,
 * which returns either the bag itself or, for career-level bags, the bags chosen per entry by
 * career and level; getDropList, getDropIDsDic and getDropBagStr build on it. Consume lookups
 * fetch a ConsumeConfigData, expand it for a count with getAssetListBy, and compare each entry
 * with holdings from getMyCountBy or the item controller. Every method is static and reads the
 * config manager and player controllers through singletons.
 */
using System;
using System.Collections.Generic;

namespace CyviDor
{
	public class ConsumeUtility 
	{
		public const string MULTI_VALUE_SPLIT = ",";//在一个Key的时候使用
		public const string MULTI_KEY_SPLIT = "|";//在多个key的时候使用
		public const string MULTI_SECTION_SPLIT = "*";//把多个key分成多段
		public const string KEY_VALUE_SPLIT = ":";//key:value
		
		
		//把id 为dropbagid 的 掉落描述出来,一般是像 有a,b*b，c这样的字
		public static string getDropBagStr(int dropbagid,string spiltStr,bool bHtml = false,int career=-1,int mylevel=-1)
		{
			// Id 0 stops here before getCareerLevelDropBagConfig, which returns null for 0 and
			// would make the Count check below fail.
			if (dropbagid == 0)
			{
				return string.Empty;
			}
			
			List<DropBagConfigData> dropConfigList = getCareerLevelDropBagConfig (dropbagid, career, mylevel);
			
			if (dropConfigList.Count == 0)
			{
				return string.Empty;
			}
			
			string tmpstr = string.Empty;
			foreach (DropBagConfigData configData in dropConfigList)
			{
				List<KeyValueVO> dropList = configData.getDropList ();
				tmpstr = ConfigDataManagerCenter.getKeyValueVOListStr (dropList, spiltStr, bHtml);
			}
			
			return tmpstr;
		}
		
		/// <summary>
		/// Expands each (multiplier, bag id) pair into its drop entries and sums item counts,
		/// weighting each by the pair's key. Example: pairs (2, bag A) and (1, bag B), where A
		/// drops item 1001 x3 and B drops 1001 x1, give 1001 -&gt; 2*3 + 1 = 7.
		/// </summary>
		public static Dictionary<int,int> getDropDicBy(List<KeyValueVO> dropList)
		{
			Dictionary<int,int> dic = new Dictionary<int, int> ();
			foreach(KeyValueVO vo in dropList)
			{
				List<KeyValueVO> itemList = getDropList(vo.m_value);
				int multiple = vo.m_key;
				foreach (KeyValueVO vo1 in itemList)
				{
					int count = 0;
					if(dic.ContainsKey(vo1.m_key))
					{
						count = dic[vo1.m_key];
					}
					dic[vo1.m_key] = count + vo1.m_value * multiple;
				}
			}
			
			return dic;
		}
		
		/// <summary>
		/// Scans every config under key 167 for the first entry whose item id matches, whose career
		/// equals the given one or is 0 (any career), and whose level range m_key..m_value includes
		/// level at both ends; null when nothing matches. With several matches the winner depends
		/// on dictionary enumeration order.
		/// </summary>
		public static ItemDropCareerConfigData getItemDropConfig(int itemid,int career,int level)
		{
			Dictionary<int,BaseConfigData> t = ConfigDataManagerCenter.getInstance().getDataArray(167);
			foreach(ItemDropCareerConfigData c in t.Values)
			{
				if(c.getCareer() != career && c.getCareer()!=0)
					continue;
				if(c.getItemID() != itemid)
					continue;
				KeyValueVO vo = c.getLvRange();
				if(level < vo.m_key || level > vo.m_value)
					continue;
				
				return c;
			}
			return null;
		}
		
		/// <summary>
		/// Returns null for id 0, an empty list for an unknown id, the bag alone when it is not a
		/// career-level drop, and otherwise one config per entry that matches. For career-level
		/// bags each entry's key is used as an item id for getItemDropConfig, and that row's
		/// getDrop() names the bag to use instead.
		/// </summary>
		public static List<DropBagConfigData> getCareerLevelDropBagConfig(int dropbagid,int career = -1,int myLevel = -1)
		{
			if (dropbagid == 0)
			{
				return null;
			}
			
			List<DropBagConfigData> dropConfigList = new List<DropBagConfigData> ();
			DropBagConfigData dropConfig = ConfigDataManagerCenter.getInstance ().getData (41, dropbagid) as DropBagConfigData;
			if (dropConfig == null)
			{
				return new List<DropBagConfigData>();
			}

			if(!dropConfig.isCareerLevelDrop())
			{
				dropConfigList.Add(dropConfig);
				return dropConfigList;
			}

			List<KeyValueVO> dropList = dropConfig.getDropList();
			foreach (KeyValueVO itemKeyVo in dropList)
			{
				int myCareer = AppCC.instance.myPlayerController.getRoleData().getCareer();
				int level = AppCC.instance.myPlayerController.getRoleData().getLevel();
				// The overrides replace the local player's career and level only when both are
				// given; passing just one keeps the player's own values.
				if(career!=-1 && myLevel!=-1)
				{
					myCareer = career;
					level = myLevel;
				}
				ItemDropCareerConfigData cfg = getItemDropConfig(itemKeyVo.m_key,myCareer,level);
				if(cfg!=null)
				{
					DropBagConfigData transConfig = ConfigDataManagerCenter.getInstance ().getData (41, cfg.getDrop ()) as DropBagConfigData;
					if (transConfig == null)
					{
						if(DebugInfo.DEBUG)
						{
							string debugStr = global::StringUtils.combine("职业掉落表ID:",cfg.getDrop (),"未找到！");
							UnityEngine.Debug.LogError(debugStr);
						}
					}
					// A null lookup result is still added, which is why getDropList skips null
					// entries.
					dropConfigList.Add(transConfig);
				}
			}
			if(DebugInfo.DEBUG)
			{
				if(dropConfigList.Count == 0)
				{
					string debugStr = global::StringUtils.combine("dropbagidCareer:",dropbagid,"wrong");
					UnityEngine.Debug.LogError(debugStr);
				}
			}

			return dropConfigList;
		}
		
		//掉落物品，根据掉落表的漏斗
		public static Dictionary<int,int> getDropIDsDic(List<int> dropbagids,int career = -1,int mylevel = -1)
		{
			// Sums counts per item id over several bags; repeated ids within or across bags add
			// up. Example: bags yielding (1001:2) and (1001:3, 2002:1) give {1001:5, 2002:1}.
			Dictionary<int,int> dropbagDic = new Dictionary<int, int> ();
			foreach(int bagid in dropbagids)
			{	
				List<KeyValueVO> dropList = getDropList(bagid,career,mylevel);
				foreach (KeyValueVO keyvo in dropList)
				{
					int prevCount = 0;
					if(dropbagDic.ContainsKey(keyvo.m_key))
						prevCount=dropbagDic[keyvo.m_key];
					int newCount = prevCount+keyvo.m_value;
					dropbagDic[keyvo.m_key] = newCount;
				}
			}
			return dropbagDic;
		}
		
		//掉落物品，根据掉落表的漏斗
		public static List<KeyValueVO> getDropList(int dropbagid,int career = -1,int mylevel = -1)
		{
			// Flattens the drop lists of all resolved configs into one new list; id 0 or a bag
			// resolving to no configs gives an empty list, never null.
			if(dropbagid == 0)
			{
				return new List<KeyValueVO>();
			}
			
			List<KeyValueVO> returnList = new List<KeyValueVO> ();
			
			List<DropBagConfigData> dropConfigList = getCareerLevelDropBagConfig(dropbagid,career,mylevel);
			if (dropConfigList.Count == 0)
			{
				if(DebugInfo.DEBUG)
				{
					string debugStr = global::StringUtils.combine("Miss DropBagID:",dropbagid,"");
					UnityEngine.Debug.LogError(debugStr);
				}
				return new List<KeyValueVO>();
			}
			
			foreach (DropBagConfigData configData in dropConfigList)
			{
				if (configData == null)
					continue;
				List<KeyValueVO> dropList = configData.getDropList ();
				returnList.AddRange (dropList);
			}
			
			return returnList;
		}
		
		
		//客户端的方法
		public static KeyValueVO getComsumeListFirstVO(KeyValueVO vo)
		{
			return getComsumeListFirstVO (vo.m_key, vo.m_value);
		}
		
		//客户端的方法
		//获取消耗包的第一个条目
		public static KeyValueVO getComsumeListFirstVO(int consumeid,int count = 1)
		{
			// Expands the package for count and returns its first entry; a missing config yields
			// the placeholder (0,0) instead of null.
			ConsumeConfigData consumeConfig = ConfigDataManagerCenter.getInstance ().getData (40, consumeid) as ConsumeConfigData;
			
			if (consumeConfig == null)
			{
				if(DebugInfo.DEBUG)
				{
					string debugStr = global::StringUtils.combine("消耗包ID:",consumeid,"未找到！");
					UnityEngine.Debug.LogError(debugStr);
				}
				return new KeyValueVO(0,0);
			}
			
			List<KeyValueVO> ret = consumeConfig.getAssetListBy (count);
			
			return ret[0];
		}
		
		/// <summary>
		/// Same lookup over geSubListBy; unlike getComsumeListFirstVO it returns null when that
		/// list is empty, while a missing config still gives (0,0).
		/// </summary>
		public static KeyValueVO getComsumeListSubsFirstVO(int consumeid,int count)
		{
			ConsumeConfigData consumeConfig = ConfigDataManagerCenter.getInstance ().getData (40, consumeid) as ConsumeConfigData;
			
			if (consumeConfig == null)
			{
				if(DebugInfo.DEBUG)
				{
					string debugStr = global::StringUtils.combine("消耗包ID:",consumeid,"未找到！");
					UnityEngine.Debug.LogError(debugStr);
				}
				return new KeyValueVO(0,0);
			}
			
			List<KeyValueVO> ret = consumeConfig.geSubListBy (count);
			if(ret.Count>0)
			{
				return ret[0];
			}
			return null;
		}
		

		//客户端的方法
		public static List<KeyValueVO> getComsumeList(KeyValueVO vo)
		{
			return getComsumeList (vo.m_key, vo.m_value);
		}
		
		/// <summary>
		/// Totals the requirement per key across (consume id, count) pairs, each expanded by
		/// getComsumeList. Example: two pairs each needing key 5 x100 give {5:200}.
		/// </summary>
		public static Dictionary<int,int> getComsumeDicBy(List<KeyValueVO> consumeList )
		{
			Dictionary<int,int> dic = new Dictionary<int, int> ();
			foreach(KeyValueVO vo in consumeList)
			{
				List<KeyValueVO> itemList = getComsumeList(vo);
				foreach (KeyValueVO vo1 in itemList)
				{
					int count = 0;
					if(dic.ContainsKey(vo1.m_key))
					{
						count = dic[vo1.m_key];
					}
					dic[vo1.m_key] = count + vo1.m_value;
				}
			}
			return dic;
		}
		
		//客户端的方法
		public static List<KeyValueVO> getComsumeList(int consumeid,int count)
		{
			// Returns the package expanded for count, or an empty list when the id has no config,
			// so callers can iterate without a null check.
			ConsumeConfigData consumeConfig = ConfigDataManagerCenter.getInstance ().getData (40, consumeid) as ConsumeConfigData;
			
			if (consumeConfig == null)
			{
				if(DebugInfo.DEBUG)
				{
					string debugStr = global::StringUtils.combine("消耗包ID:",consumeid,"未找到！");
					UnityEngine.Debug.LogError(debugStr);
				}
				return new List<KeyValueVO>();
			}
			
			List<KeyValueVO> ret = consumeConfig.getAssetListBy (count);
			
			return ret;
		}
		
		//获取制定consume的类型,以及返回数量集合
		public static int getConsumeTypeWithMyCount(int comsumeid,int count,int type,ref int myCount)
		{
			// myCount is set to the player's holding of type even when the package does not list
			// it; the return is the amount of type the package needs for count, or 0 if absent.
			// Example: package needs key 3 x50, player holds 40, so myCount is 40 and 50 is
			// returned.
			myCount = getMyCountBy (type);
			List<KeyValueVO> itemList = getComsumeList (comsumeid, count);
			foreach(KeyValueVO vo in itemList)
			{
				if(vo.m_key == type)
				{
					return vo.m_value;
				}
			}
			return 0;
		}
		
		//客户端的方法
		//通过此键值，判断客户端身上所含的资源值
		public static int getMyCountBy(int key,string noneItemUID = "")
		{
			// Keys in the item range are counted from inventory; any other key is read as a
			// numeric role attribute by casting it to kValueType. Weapons use getWeaponCount,
			// pet-advance items count qualifying pets only when noneItemUID is non-empty, and
			// every other item uses getTotalItemCount.
			int myCount = 0;
			if(ItemConfigData.isItemRange(key))
			{
				ItemConfigData itemConfig = ConfigDataManagerCenter.getItemConfig(key);
				if(itemConfig == null)
				{
					UnityEngine.Debug.LogError("Miss ItemID:" + key);
					return 0;
				}
				if(ConfigDataManagerCenter.isWeaponItemRange(key))
				{
					//武器这样特殊的需要按装备实例ID来索引包裹，就在包裹那边把一个武器抽象为一个
					//虚拟的武器包出来
					myCount = ApplicationControllerCenter.getInstance ().itemController.getWeaponCount(key,false);
				}
				else if(itemConfig.getFuncType() == (int)com.bridano.v2.enm.kItemAttr.kItemAttrPetAdvance
				   &&!noneItemUID.Equals(string.Empty))
				{
					RoleData rData = AppCC.instance.myPlayerController.getRoleData();
					List<com.bridano.v2.item.ClientItem> petList = AppCC.instance.itemController.getItemListBy((com.bridano.v2.item.kPackageType)7,key);
					// A pet counts only if it is not the excluded uid, is not equipped in a pet
					// slot (slot index below 0), and its exp, rank and star are all no higher than
					// its pet config's initial values.
					foreach(com.bridano.v2.item.ClientItem mItem in petList)
					{
						NPetConfigData pCfg = CDMC.instance.getData(194,mItem.base_id) as NPetConfigData;

						if(mItem.item_id.Equals(noneItemUID))
							continue;
						int slotIndex = rData.getEquipPetSlot(mItem.item_id);
						if(slotIndex >=0)
							continue;
						if(mItem.pet_exp > pCfg.getInitEnhanceExp())
							continue;
						if(mItem.pet_rank > pCfg.getInitRank())
							continue;
						if(mItem.pet_star > pCfg.getInitStar())
							continue;
						myCount++;
					}
				}
				else
				{
					myCount = ApplicationControllerCenter.getInstance ().itemController.getTotalItemCount(key);
				}
			}
			else
			{
				myCount = ApplicationControllerCenter.getInstance ().myPlayerApplicationController ().getRoleData ().getNumAttriBy ((com.bridano.v2.enm.kValueType)key);
			}
			return myCount;
		}
		
		/// <summary>
		/// True only when every entry passes isConsumeSatisfy, which reads each entry as (consume
		/// id, count); an empty list is true.
		/// </summary>
		public static bool isConsumeListSatisfy(List<KeyValueVO> list)
		{
			foreach(KeyValueVO vo in list)
			{
				if(!isConsumeSatisfy(vo))
				{
					return false;
				}
			}
			return true;
		}

		//客户端的方法，判断此次消耗是否满足,本地验证
		public static bool isConsumeSatisfy(KeyValueVO vo)
		{
			return isConsumeSatisfy (vo.m_key, vo.m_value);
		}

		//客户端的方法，判断此次消耗是否满足,本地验证
		public static bool isConsumeSatisfyWithoutAttr(int consumeid,int count,int attrType)
		{
			// Checks every package entry except those keyed attrType, using getMyCountBy so the
			// weapon and pet rules apply; an empty or missing package gives true.
			List<KeyValueVO> list = getComsumeList(consumeid,count );
			foreach(KeyValueVO vo in list)
			{
				if(attrType == vo.m_key)
					continue;
				int myCount = getMyCountBy (vo.m_key);
				if (myCount < vo.m_value)
				{
					return false;
				}
			}
			return true;
		}
		
		//客户端的方法，判断此次消耗是否满足,本地验证
		public static bool isConsumeSatisfy(int consumeid, int count = 1)
		{
			// Ids of 0 or below need nothing and pass at once; an id with no config is also
			// treated as satisfied.
			if (consumeid <= 0)
			{
				return true;
			}
			ConsumeConfigData consumeConfig = ConfigDataManagerCenter.getInstance ().getData (40, consumeid) as ConsumeConfigData;
			if (consumeConfig == null)
			{
				if(DebugInfo.DEBUG)
				{
					string debugStr = global::StringUtils.combine("ConsumeID:",consumeid,"-Miss");
					UnityEngine.Debug.LogError(debugStr);
				}
				if(consumeConfig == null)
				{
					return true;
				}
			}
			
			List<KeyValueVO> ret = consumeConfig.getAssetListBy (count);
			KeyValueVO vo = null;
			// Unlike isConsumeSatisfyWithoutAttr, item keys are counted with getTotalItemCount
			// directly, without the weapon or pet paths of getMyCountBy; the first shortfall
			// returns false.
			for (int i = 0,maxLen = ret.Count; i < maxLen; ++i) 
			{
				vo = ret[i];
				int myCount = 0;
				if(ItemConfigData.isItemRange(vo.m_key))
				{
					myCount = ApplicationControllerCenter.getInstance ().itemController.getTotalItemCount(vo.m_key);
				}
				else
				{
					myCount = ApplicationControllerCenter.getInstance ().myPlayerApplicationController ().getRoleData ().getNumAttriBy ((com.bridano.v2.enm.kValueType)vo.m_key);
				}
				if (myCount < vo.m_value)
				{
					return false;
				}
			}
			return true;
		}
		
		/// <summary>
		/// Renders the expanded package through getKeyValueVOListStr without HTML; a missing config
		/// gives an empty string.
		/// </summary>
		public static string getComsumeStr(int consumeid,int count,string spiltStr)
		{
			ConsumeConfigData consumeConfig = ConfigDataManagerCenter.getInstance ().getData (40, consumeid) as ConsumeConfigData;
			if (consumeConfig == null)
			{
				return string.Empty;
			}
			
			List<KeyValueVO> ret = consumeConfig.getAssetListBy (count);

			string tmpstr = ConfigDataManagerCenter.getKeyValueVOListStr (ret, spiltStr,false);
			
			return tmpstr;
		}
		
		//此方法，将会返回我当前所持有的值如何，并且，不满足的，变成红色，满足的变成绿色
		public static string getComsumeStrWithMyCount(int consumeid,int count,string spiltStr,ref bool isEoungh)
		{
			// Builds key:value text for each entry and puts spiltStr between entries but not after
			// the last, because listIndex runs from 1 and reaches Count on the final entry. Each
			// value part comes from GameFunction.getKeyValueStrWithMyCount, which gets isEoungh by
			// ref on every entry; a missing config returns an empty string and leaves isEoungh
			// untouched.
			ConsumeConfigData consumeConfig = ConfigDataManagerCenter.getInstance ().getData (40, consumeid) as ConsumeConfigData;
			if (consumeConfig == null)
			{
				return string.Empty;
			}
			
			List<KeyValueVO> ret = consumeConfig.getAssetListBy (count);

			int listIndex = 1;
			string tmpstr = string.Empty;

			int haveCount = 0;
			KeyValueVO vo = null;
			for (int i = 0, maxLen = ret.Count; i < maxLen; ++i) 
			{
				vo = ret[i];
				string keyStr = ConfigDataManagerCenter.getKeyHtmName(vo.m_key);
				string equalHTMStr = GameFunction.getKeyValueStrWithMyCount(vo.m_key,vo.m_value,ref isEoungh,ref haveCount);
				
				string tmp = global::StringUtils.combine(keyStr,":",equalHTMStr);
				
				if(listIndex<ret.Count)
				{
					tmpstr = global::StringUtils.combine(tmpstr,tmp,spiltStr);
				}
				else
				{
					tmpstr = global::StringUtils.combine(tmpstr,tmp);
				}
				
				listIndex++;
			}
			
			return tmpstr;
		}
	}
}
