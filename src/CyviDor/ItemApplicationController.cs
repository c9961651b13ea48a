/*
 * Keeps the client's copy of the player's bag items, equipment, weapons with their buffs and draw
 * records, pets, decorations, transports, ling shou records and rotating shop listings. Server
 * records arrive through the add methods, which mostly merge into an existing record field by
 * field, keep the per-base-id item totals and package usage counts in step, and start or stop the
 * one-second timers that count down timed items and shop refreshes. The can, has and attribute
 * getters then combine this state with static config tables to answer UI checks and to sum
 * attribute bonuses. doInitialize must run before any other call, because it creates the
 * collections and seeds the package, shop and talent keys; doResetController just runs it again.
 * Many getters return shared scratch lists or dictionaries that the next call of a related method
 * clears and refills.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using com.bridano.v2.character;
using com.bridano.v2.item;
using com.bridano.v2.shop;
using com.bridano.v2.enm;

namespace CyviDor
{
	public class ItemApplicationController
		: IApplicationController
		, IItemApplicationController
	{

		#region 背包管理相关方法 
		/// <summary>
		/// Shared scratch list returned by getItemListByFuncType, getItemListBy and
		/// getAvatarListBy. Each of those clears it first, so a caller must finish with one result
		/// before calling any of the others, including addItem, which calls getItemListBy itself.
		/// </summary>
		private System.Collections.Generic.List<ClientItem> m_tempList;
		/** 限时物品列表*/
		private System.Collections.Generic.List<ClientItem> m_timeItemList;
		/** 限时物品计时器*/
		protected STTimer m_timer;
		
		/// <summary>
		/// Running total of item count per base id. addItem rebuilds it for the affected pack and
		/// removeItem lowers it; getTotalItemCount reads it and gives 0 for unknown ids.
		/// </summary>
		private System.Collections.Generic.Dictionary<int , int> m_itemCountDic;
		
		/// <summary>
		/// Bag contents per package type. doInitialize creates one empty list for each package
		/// config entry, and addItem does not store new items whose pack type has no list here, so
		/// only configured packages ever hold items.
		/// </summary>
		private System.Collections.Generic.Dictionary<kPackageType , System.Collections.Generic.List<ClientItem>> m_itemPackList;
		
		/// <summary>
		/// Capacity record per package type. addItem raises useCount and removeItem lowers it,
		/// while openCount starts at the config's initial count and is replaced by updatePackInfo.
		/// </summary>
		private System.Collections.Generic.Dictionary<kPackageType , PackageVolomeVO> m_packVolomeList;
		
		/// <summary>
		/// Equipment records keyed by slot type. addEquip merges into an existing entry, so the
		/// object stored for a slot stays the same once it has been added.
		/// </summary>
		private System.Collections.Generic.Dictionary<kEquipType,ClientEquip> m_equipList;
		
		/// <summary>
		/// Multiplier that getNextPetModelVO uses to turn the per-piece count from the color config
		/// into a total across all pieces.
		/// </summary>
		public static int TOTLE_EQUIP_COUNT = 4;


		/// <summary>
		/// Weapons keyed by unique id string. m_curWearWeapon points at one of the objects stored
		/// here.
		/// </summary>
		private System.Collections.Generic.Dictionary<string,ClientWeapon> m_weaponList;
		
		/// <summary>
		/// Weapon buffs keyed by buff id. addWeaponBuffInfo inserts new buffs and updates level and
		/// luck in place on existing ones.
		/// </summary>
		private System.Collections.Generic.Dictionary<int,ClientWeaponBuff> m_weaponBuffDic;
		
		/// <summary>
		/// Ling shou records keyed by lingshou_id, merged by addLingShou and filtered by status in
		/// the attribute and stone totals.
		/// </summary>
		private System.Collections.Generic.Dictionary<int,ClientLingShouInfo> m_lingShouDic;
		
		/// <summary>
		/// Weapon-type avatar configs for the player's career. The first getStoneTotleAddDic call
		/// fills it, and later calls reuse it as it is.
		/// </summary>
		private List<RoleClothConfigData> m_avatarConfigList;
		
		/// <summary>
		/// Transport records keyed by transport_id, merged by addTransport and read by
		/// getTransportAddAttrDic.
		/// </summary>
		private System.Collections.Generic.Dictionary<int,ClientTransportInfo> m_transportDic;
		
		/// <summary>
		/// Highest talent level reached per talent type over all transports. doInitialize seeds
		/// keys 1 through BoatTalantConfigData.VOLUME + 1 with 0, and addTransport only ever raises
		/// these values.
		/// </summary>
		private System.Collections.Generic.Dictionary<int,int> m_transportTalantDic;
		//单个奇兽的天赋信息(数据有101是弱点被动，201是伤害被动,0 是全部)
		private System.Collections.Generic.Dictionary<int,KeyValueVO> m_transportSingleTalantDic;
		
		/// <summary>
		/// The stored weapon whose status is 1, set and cleared by addWeapon; null when no weapon
		/// is worn.
		/// </summary>
		private ClientWeapon m_curWearWeapon;
		
		/// <summary>
		/// Shared scratch list returned by getALLWeaponList, getWeaponListBy and
		/// getCanEatWeaponList. Each of them clears it first.
		/// </summary>
		private List<ClientWeapon> m_tempWeaponList;
		
		#region 神秘商店
		//商店数据，key，商店的编号（type）
		private System.Collections.Generic.Dictionary<int , List<AttrKeyValue>> m_mgItemDIc;
		//商品更新倒计时，key值表示不同商店的类型，普通，活动，和积分兑换
		private System.Collections.Generic.Dictionary<int , int> m_mgTimerDIc;
		/** 商品更新刷新索引*/
		private System.Collections.Generic.Dictionary<int , int> m_mgRefreshIndexDIc;
		//神秘商店计时器
		protected STTimer m_mgTimer;
		//神秘商店出售物品表
		private System.Collections.Generic.Dictionary<int , List<AttrKeyValue>> m_mgItemSellDic;
		#endregion

		#region 神器抽取

		/**
		 * client cd时间表，key值是1是免费抽取次数cd key值是2消耗抽取次数cd
		 * */
		private Dictionary<int , ClientWeaponDrawInfo> m_drawInfoDic;
		
		protected STTimer m_drawTimer;
        /// <summary>
        ///  key:funtype  value:packType
        /// </summary>
        private Dictionary<int, int> m_funTypePackageDic;
		
		/** 宠物列表*/
		private List<ClientItem> m_petSortList;
		/** 经验炼成道具列表*/
		private List<ClientItem> m_petExpList;
		/** 已装备奇兽列表 */
		private List<ClientItem> m_petEquipList;
		/** 未装备奇兽列表 */
		private List<ClientItem> m_peUnEquipList;
		/// <summary>
		/// Flat attribute bonuses from the latest getNPetAddOnBy call. That method assigns new
		/// instances to both dictionaries on every call.
		/// </summary>
		private Dictionary<int , int> m_petAddAttrDic;
		/// <summary>
		/// Percent modifiers keyed by the raw config key. getNPetAddOnBy folds them into the flat
		/// dictionary before returning it.
		/// </summary>
		private Dictionary<int , int> m_petPercentAddAttrDic;
		
		#endregion
		#region 奇兽改变相关属性
		/// <summary>
		/// Splits the player's pets of pet type nType into three buckets, sorts each one with
		/// comparePet, and joins them. For type 1, equipped pets (role data gives a slot index of 0
		/// or more) come before unequipped ones. For type 2 only the exp bucket is used, because
		/// every type-2 pet lands there. Any other type gives an empty list. The returned list and
		/// the three bucket fields are reused and cleared on every call.
		/// </summary>
		public List<ClientItem> getPetSortList( int nType )
		{
			List<ClientItem> petList = this.getItemListByFuncType( ItemConfigData.FUN_TYPE_PET );

			if( m_petSortList == null )
			{
				m_petSortList = new List<ClientItem>();
			}
			else
			{
				m_petSortList.Clear();
			}
			
			if( m_petExpList == null )
			{
				m_petExpList = new List<ClientItem>();
			}
			else
			{
				m_petExpList.Clear();
			}
			
			if( m_petEquipList == null )
			{
				m_petEquipList = new List<ClientItem>();
			}
			else
			{
				m_petEquipList.Clear();
			}
			
			if( m_peUnEquipList == null )
			{
				m_peUnEquipList = new List<ClientItem>();
			}
			else
			{
				m_peUnEquipList.Clear();
			}
			
			RoleData roleData = AppCC.instance.myPlayerController.getRoleData();
			
			foreach( ClientItem itemInfo in petList )
			{
				// The config is read without a null check, so every pet item in the bag needs an
				// NPET config entry.
				NPetConfigData tmpPetData = CDMC.instance.getData((int)ConfigDataType.NPET , itemInfo.base_id )as NPetConfigData ;
				
				if( tmpPetData.getPetType() != nType )
				{                   
					continue ;
				}
				
				int equipPos = roleData.getEquipPetSlot( itemInfo.item_id );
				
				// Pet type is tested before the slot position, so a type-2 pet goes to the exp
				// bucket even when role data reports a slot for it.
				if( tmpPetData.getPetType() == 2 )
				{
					m_petExpList.Add( itemInfo );
				}
				else if( equipPos >= 0 )
				{
					m_petEquipList.Add( itemInfo );
				}
				else
				{
					m_peUnEquipList.Add( itemInfo );
				}
			}

			// Each bucket is sorted before the buckets are joined, so the order inside each bucket
			// carries over into the final list.
			m_petExpList.Sort( this.comparePet );
			m_petEquipList.Sort( this.comparePet );
			m_peUnEquipList.Sort( this.comparePet );

			if( nType == 1 )
			{
				for (int i = 0; i < m_petEquipList.Count; i++) 
				{
					m_petSortList.Add(m_petEquipList [i]);
				}



				for (int i = 0; i < m_peUnEquipList.Count; i++) 
				{
					m_petSortList.Add(m_peUnEquipList [i]);
				}
			}

			if( nType == 2 )
			{
				for (int i = 0; i < m_petExpList.Count; i++) 
				{
					m_petSortList.Add(m_petExpList[i]);
				}
			}
			

			return m_petSortList;
		}
		
		/// <summary>
		/// Calls getPetSortList(1) only for its side effect of refilling m_peUnEquipList, then
		/// reports whether any unequipped type-1 pet has the given attribute type. Pets with no
		/// NPET config are skipped.
		/// </summary>
		public bool hasUnEquipPetByAttrType( int attrType )
		{
			this.getPetSortList( 1 );
			
			if( this.m_peUnEquipList.Count > 0 )
			{
				NPetConfigData tmpPetData = null ;
				int petListCount = this.m_peUnEquipList.Count;
				
				for( int i = 0; i < petListCount; i++ )
				{
					tmpPetData = CDMC.instance.getData((int)ConfigDataType.NPET , this.m_peUnEquipList[i].base_id ) as NPetConfigData ;
					
					if( tmpPetData == null )
					{
						continue;
					}
					
					if( tmpPetData.getAttrType() == attrType )
					{
						return true;
					}
				}
			}
			
			return false;
		}
		
		
		/// <summary>
		/// Scans every pet item for one whose config pet type is 2, whatever its slot; pets with no
		/// config are skipped.
		/// </summary>
		public bool hasExpPet()
		{
			List<ClientItem> petList = this.getItemListByFuncType( ItemConfigData.FUN_TYPE_PET );
			
			NPetConfigData tmpPetData = null ;
			
			int petListCount = petList.Count;
			
			for( int i = 0; i < petListCount; i++ )
			{
				tmpPetData = CDMC.instance.getData((int)ConfigDataType.NPET , petList[i].base_id ) as NPetConfigData ;
				
				if( tmpPetData == null )
				{
					continue;
				}
				
				if( tmpPetData.getPetType() == 2 )
				{
					return true;
				}
			}
			
			return false;
		}
		
		/// <summary>
		/// Passes the second pet's sort value to compareInt first, so the resulting order is the
		/// reverse of compareInt's order on the sort values. Both pets need an NPET config.
		/// </summary>
		private int comparePet( ClientItem xPet , ClientItem yPet )
		{
			NPetConfigData xPetData = ConfigDataManagerCenter.getInstance().getData( (int)ConfigDataType.NPET , xPet.base_id ) as NPetConfigData ;
			NPetConfigData yPetData = ConfigDataManagerCenter.getInstance().getData( (int)ConfigDataType.NPET , yPet.base_id ) as NPetConfigData ;
			
			return UtilityFunction.compareInt( yPetData.getSort() , xPetData.getSort() );
		}
		
		/// <summary>
		/// Combines the enhance attributes for the pet's accumulated exp with the rank attributes
		/// for its pet_rank. Keys for which getAttrTypeBy returns a positive value are percent
		/// modifiers and go to a separate dictionary; the other keys are flat values summed per
		/// key. Each percent total is then applied to the flat value of the key getAttrTypeBy maps
		/// it to, using integer division. With MAX_TEN_THOUSAND at 10000, flat 500 and percent 2000
		/// give 500 * 12000 / 10000 = 600. A percent whose target key has no flat value has no
		/// effect.
		/// </summary>
		public Dictionary<int , int> getNPetAddOnBy( ClientItem info )
		{
			m_petAddAttrDic = new Dictionary<int , int>();
			m_petPercentAddAttrDic = new Dictionary<int , int>();

			// A null item gives an empty flat dictionary rather than null.
			if( info == null )
			{
				return m_petAddAttrDic;
			}
			
			ItemConfigData itemConfig = ConfigDataManagerCenter.getItemConfig( info.base_id );
			NPetConfigData petConfig = ConfigDataManagerCenter.getInstance().getData( (int)ConfigDataType.NPET, info.base_id ) as NPetConfigData ;
			
			// The enhance config is chosen from the accumulated pet_exp, not from a stored level.
			NPetEnhanceConfigData enhance = ConfigDataManagerCenter.getConfigByExp( petConfig.getEnhanceID() , info.pet_exp );
			
			NPetRankConfigData npetRankConfig = ConfigDataManagerCenter.getNpetConfigBy( petConfig.getRankID() , info.pet_rank );
			
			// If either config is missing, the method returns the still-empty flat dictionary.
			if( enhance == null || npetRankConfig == null  )
			{
				return m_petAddAttrDic;
			}
			
			List<KeyValueVO> enhanceAttrList = enhance.getAttriList();
			foreach( KeyValueVO keyValueVO in enhanceAttrList )
			{
				int attrType = ConfigDataUtility.getAttrTypeBy( keyValueVO.m_key );
				
				if( attrType > 0 )
				{
					int tmpTotleAddOn = 0;
					
					if( m_petPercentAddAttrDic.ContainsKey( keyValueVO.m_key ) )
					{
						tmpTotleAddOn = m_petPercentAddAttrDic[ keyValueVO.m_key ];
					}
					
					m_petPercentAddAttrDic[ keyValueVO.m_key ] = tmpTotleAddOn + keyValueVO.m_value;
				}
				else
				{
					int tmpTotleAddOn = 0;
					
					if( m_petAddAttrDic.ContainsKey( keyValueVO.m_key ) )
					{
						tmpTotleAddOn = m_petAddAttrDic[ keyValueVO.m_key ];
					}
					
					m_petAddAttrDic[ keyValueVO.m_key ] = tmpTotleAddOn + keyValueVO.m_value;
				}
			}
			
			List<KeyValueVO> rankAttrList = npetRankConfig.getAttriList();
			foreach( KeyValueVO keyValueVO in rankAttrList )
			{
				int attrType = ConfigDataUtility.getAttrTypeBy( keyValueVO.m_key );
				
				if( attrType > 0 )
				{
					int tmpTotleAddOn = 0;
					
					if( m_petPercentAddAttrDic.ContainsKey( keyValueVO.m_key ) )
					{
						tmpTotleAddOn = m_petPercentAddAttrDic[ keyValueVO.m_key ];
					}
					
					m_petPercentAddAttrDic[ keyValueVO.m_key ] = tmpTotleAddOn + keyValueVO.m_value;
				}
				else
				{
					int tmpTotleAddOn = 0;
					
					if( m_petAddAttrDic.ContainsKey( keyValueVO.m_key ) )
					{
						tmpTotleAddOn = m_petAddAttrDic[ keyValueVO.m_key ];
					}
					
					m_petAddAttrDic[ keyValueVO.m_key ] = tmpTotleAddOn + keyValueVO.m_value;
				}
			}
			
			// The loop enumerates the percent dictionary but writes only into m_petAddAttrDic, so
			// the collection being enumerated is never modified.
			foreach( int typeKey in m_petPercentAddAttrDic.Keys )
			{
				int percentValue = m_petPercentAddAttrDic[ typeKey ];
				int mainAttrType = ConfigDataUtility.getAttrTypeBy( typeKey );
				
				if( m_petAddAttrDic.ContainsKey( mainAttrType ) )
				{
					int attrValue = m_petAddAttrDic[ mainAttrType ];
					
					int newValue = attrValue * ( CreatureAttributeKeyConstants.MAX_TEN_THOUSAND + percentValue ) / CreatureAttributeKeyConstants.MAX_TEN_THOUSAND ;
					
					m_petAddAttrDic[ mainAttrType ] = newValue; 
				}
			}
			
			
			return m_petAddAttrDic;
		}
		
		/// <summary>
		/// Looks the item up by uid across all packs. An unknown uid passes null on and gets an
		/// empty dictionary back.
		/// </summary>
		public Dictionary<int , int> getNPetAddOn( string uid )
		{
			ClientItem info = getItem( uid );
			
			return getNPetAddOnBy( info );
		}
		#endregion
		/// <summary>
		/// Result buffer of getCurPetAddAttri, cleared at the start of each call.
		/// </summary>
		private Dictionary<int , int> m_addAttrList;
		/// <summary>
		/// Single scratch dictionary shared by the three equipment helpers below. Each helper
		/// clears it, so one result must be used up before the next helper runs.
		/// </summary>
		private Dictionary<int , int> m_tempDic;
		
		/// <summary>
		/// Sums the enhance, star and embed bonuses per attribute key over every equipment record.
		/// The three helpers return the same m_tempDic instance, which is why each result is folded
		/// into m_addAttrList before the next helper is called. For example, enhance giving key 5 =
		/// 40 and star giving key 5 = 10 leave 50 for key 5.
		/// </summary>
		public Dictionary<int , int> getCurPetAddAttri()
		{
			if( m_addAttrList == null )
			{
				m_addAttrList = new Dictionary<int , int>();
			}
			else
			{
				m_addAttrList.Clear();
			}
			foreach( kEquipType equipType in m_equipList.Keys )
			{
				ClientEquip equip = m_equipList[ equipType ];
				
				Dictionary<int , int> enhanceAddDic = this.getEquipEnhanceAddDic( equip );

				foreach( int typeKey in enhanceAddDic.Keys )
				{
					int value = enhanceAddDic[ typeKey ];
					
					if( m_addAttrList.ContainsKey( typeKey ) )
					{
						int tmpValue = m_addAttrList[ typeKey ];
						m_addAttrList[ typeKey ] = tmpValue + value;
					}
					else
					{
						m_addAttrList[ typeKey ] = value;
					}
				}
				
				Dictionary<int , int> addDic = this.getEquipStarAddDic( equip );

				foreach( int typeKey in addDic.Keys )
				{
					int value = addDic[ typeKey ];
					
					if( m_addAttrList.ContainsKey( typeKey ) )
					{
						int tmpValue = m_addAttrList[ typeKey ];
						m_addAttrList[ typeKey ] = tmpValue + value;
					}
					else
					{
						m_addAttrList[ typeKey ] = value;
					}
				}

				Dictionary<int , int> fuWenAddDic = this.getEquipFuWenAddDic( equip );

				foreach( int typeKey in fuWenAddDic.Keys )
				{
					int value = fuWenAddDic[ typeKey ];
					
					if( m_addAttrList.ContainsKey( typeKey ) )
					{
						int tmpValue = m_addAttrList[ typeKey ];
						m_addAttrList[ typeKey ] = tmpValue + value;
					}
					else
					{
						m_addAttrList[ typeKey ] = value;
					}
				}
			}
			return m_addAttrList;
		}
		
		/// <summary>
		/// Reads the enhance config for the equipment's type and client_enhanelv, then asks it for
		/// the attribute list at the equipment's rank and sums repeated keys. An enhance config
		/// must exist for that type and level.
		/// </summary>
		private Dictionary<int,int> getEquipEnhanceAddDic( ClientEquip equipInfo )
		{
			if( m_tempDic == null )
			{
				m_tempDic = new Dictionary<int , int>();
			}
			else
			{
				 m_tempDic.Clear();
			}
			EquipEnhanceConfigData config = ConfigDataManagerCenter.getEquipEnhanceConfig( equipInfo.type , equipInfo.client_enhanelv );
			
			EquipRankConfigData rankConfig = ConfigDataManagerCenter.getEquipRankConfig( equipInfo.type , equipInfo.rank );
			
			List<KeyValueVO> addList = config.getAttriList( equipInfo.rank );
			
			foreach( KeyValueVO keyValueVO in addList )
			{
				//如果已经存了，则使用叠加关系
				if( m_tempDic.ContainsKey( keyValueVO.m_key ) )
				{
					int tmpNumber = m_tempDic[ keyValueVO.m_key ];
					
					m_tempDic[ keyValueVO.m_key ] = tmpNumber + keyValueVO.m_value;
				}
				else
				{
					m_tempDic[ keyValueVO.m_key ] = keyValueVO.m_value;
				}
			}
			
			return m_tempDic;
		}
		
		/// <summary>
		/// Adds up the diamond bonus of every embedded item id, grouped by diamond type. Ids with
		/// no item config are skipped, and an empty embeds list gives an empty dictionary.
		/// </summary>
		private Dictionary<int,int> getEquipFuWenAddDic( ClientEquip equipInfo )
		{
			if( m_tempDic == null )
			{
				m_tempDic = new Dictionary<int , int>();
			}
			else
			{
				m_tempDic.Clear();
			}
			
			//装备上面的附魔
			foreach( int embedsID in equipInfo.embeds )
			{
				ItemConfigData itemConfig = ConfigDataManagerCenter.getInstance().getData( (int)ConfigDataType.ITEM , embedsID ) as ItemConfigData ;
				
				if( itemConfig == null )
				{
					continue;
				}
				
				int keyType = itemConfig.getDiamondType();
				int addValue = itemConfig.getDiamondAddValue();
				
				//如果已经存了，则使用叠加关系
				if( m_tempDic.ContainsKey( keyType ) )
				{
					int tmpNumber = m_tempDic[ keyType ];
					
					m_tempDic[ keyType ] = tmpNumber + addValue;
				}
				else
				{
					m_tempDic[ keyType ] = addValue;
				}
			}
			
			return m_tempDic;
		}
		
		/// <summary>
		/// Star bonuses for the equipment's current star. When no star config exists, the cleared
		/// dictionary comes back empty.
		/// </summary>
		private Dictionary<int,int> getEquipStarAddDic( ClientEquip equipInfo )
		{
			if( m_tempDic == null )
			{
				m_tempDic = new Dictionary<int , int>();
			}
			else
			{
				m_tempDic.Clear();
			}
			
			EquipStarConfigData starConfig = ConfigDataManagerCenter.getEquipStarConfig( equipInfo.type , equipInfo.star );
			
			List<KeyValueVO> startAddList = null;
			
			if( starConfig != null )
			{
				startAddList = starConfig.getAttriList();
				
				foreach( KeyValueVO keyValueVO in startAddList )
				{
					//如果已经存了，则使用叠加关系
					if( m_tempDic.ContainsKey( keyValueVO.m_key ) )
					{
						int tmpNumber = m_tempDic[ keyValueVO.m_key ];
						
						m_tempDic[ keyValueVO.m_key ] = tmpNumber + keyValueVO.m_value;
					}
					else
					{
						m_tempDic[ keyValueVO.m_key ] = keyValueVO.m_value;
					}
				}
			}
			
			return m_tempDic;
		}
		
		/// <summary>
		/// Builds every collection from scratch and seeds them from config: one volume record and
		/// empty list per package config, shop keys 1 to 30 with empty lists and zero timers,
		/// talent levels at 0, and the function-type-to-package map. Both one-second timers are
		/// created stopped, and only judgeHasTimeItem or judgeMgHasLeftTime start them. Fields that
		/// other methods load lazily, such as the talent, avatar and weapon score configs, are left
		/// as they are.
		/// </summary>
		public bool doInitialize()
		{
			this.m_tempWeaponList = new List<ClientWeapon>();
			this.m_curWearWeapon = null;
			
			m_weaponList = new Dictionary<string, ClientWeapon>();
			m_weaponBuffDic = new Dictionary<int, ClientWeaponBuff>();

			this.m_timer = new STTimer( 1f , onTimeCount );
			this.m_timer.Stop();
			this.m_timeItemList = new List<ClientItem>();
			
			this.m_lingShouDic = new Dictionary<int, ClientLingShouInfo>();
			this.m_transportDic = new Dictionary<int, ClientTransportInfo>();
			
			this.m_transportTalantDic = new Dictionary<int, int>();
			this.m_transportSingleTalantDic = new Dictionary<int, KeyValueVO>();
			// The loop runs VOLUME + 1 times and stores key i + 1, so keys 1 through VOLUME + 1
			// exist. getBoatTalantLevel and addTransport read this dictionary with the indexer,
			// which throws for any other key.
			for( int i = 0; i <= BoatTalantConfigData.VOLUME; ++i )
			{
				this.m_transportTalantDic[ i + 1 ] = 0;
			}
			
			this.m_tempList = new List<ClientItem>();
			this.m_itemPackList = new Dictionary<kPackageType, List<ClientItem>>();
			this.m_itemCountDic = new Dictionary<int, int>();
			this.m_packVolomeList = new Dictionary<kPackageType, PackageVolomeVO>();
			this.m_equipList = new Dictionary<kEquipType, ClientEquip>();
			Dictionary<int, BaseConfigData> packConfigList = ConfigDataManagerCenter.getInstance().getDataArray((int)ConfigDataType.PACKAGE);
			
			foreach (KeyValuePair<int, BaseConfigData> item in packConfigList)
			{
				PackageConfigData currData = (PackageConfigData)item.Value;
				
				PackageVolomeVO volomeVO = new PackageVolomeVO();
				volomeVO.packageType = currData.getId();
				volomeVO.useCount = 0;
				volomeVO.openCount = currData.getinitCount();
				volomeVO.totleCount = currData.getMaxSize();
				
				this.m_packVolomeList[ (kPackageType)item.Key ] = volomeVO;
				
				List<ClientItem> itemList = new List<ClientItem>();
				
				this.m_itemPackList[ (kPackageType)item.Key ] = itemList;
			}
			
			this.m_mgTimer = new STTimer( 1f , onMgTimeCount );
			this.m_mgTimer.Stop();

			this.m_mgTimerDIc = new Dictionary<int , int>();
			this.m_mgRefreshIndexDIc = new Dictionary<int , int>();
			this.m_mgItemDIc = new Dictionary<int , List<AttrKeyValue>>();
			// Shop types 1 to 30 are created in advance because onMgTimeCount reads each of these
			// keys with the indexer on every tick.
			for( int i = 1; i <= 30; i++ )
			{
				List<AttrKeyValue> tmpList = new List<AttrKeyValue>();
				this.m_mgItemDIc[ i ] = tmpList;
				this.m_mgTimerDIc[ i ] = 0;
				this.m_mgRefreshIndexDIc[ i ] = 0;
			}
			
			this.m_mgItemSellDic = new Dictionary<int , List<AttrKeyValue>>();

			m_drawInfoDic = new Dictionary<int, ClientWeaponDrawInfo>();

			m_funTypePackageDic = new Dictionary<int, int>();
			Dictionary<int, BaseConfigData> itemInfoConfig = ConfigDataManagerCenter.getInstance().getDataArray((int)ConfigDataType.ITEM);
			// When several item configs share a function type, the first one enumerated decides
			// its package. Items of one function type are therefore looked up in a single pack.
			foreach (KeyValuePair<int, BaseConfigData> item in itemInfoConfig)
			{
				ItemConfigData currData = (ItemConfigData)item.Value;
				if (m_funTypePackageDic.ContainsKey(currData.getFuncType()))
				{
					continue;
				}
				m_funTypePackageDic[currData.getFuncType()] = currData.getPackType();
			}
			
			return true;
		}
		
		/// <summary>
		/// Reset is a full re-initialisation: every collection and both timers are replaced with
		/// new instances, so references handed out earlier no longer reflect controller state.
		/// </summary>
		public void doResetController()
		{
			doInitialize();
		}
		
		/// <summary>
		/// Timer callback, once a second. Each shop timer above 0 is decremented. While it stays
		/// positive, a countdown notification carries the shop type; when it reaches 0, a refresh
		/// request and then a count-end notification are sent. Example: a timer at 2 sends
		/// MG_COUNT_DOWN on the first tick and GET_MG_SHOP_DO plus MG_COUNT_END on the second. On
		/// the third tick no timer is positive, so the timer stops.
		/// </summary>
		protected void onMgTimeCount()
		{
			bool hasCancel = false;
			
			for( int i = 1; i <= 30; i++ )
			{
				int number = this.m_mgTimerDIc[ i ];
				
				if( number > 0 )
				{
					hasCancel = true;
					
					--number;
					
					this.m_mgTimerDIc[ i ] = number;
					
					if( number > 0 )
					{
						ApplicationFacade.getInstance().SendNotification( ApplicationNotificationCenter.MG_COUNT_DOWN , i );
					}
					else
					{
						//触发刷新数据
						ApplicationFacade.getInstance().SendNotification( ApplicationNotificationCenter.GET_MG_SHOP_DO , i );
						ApplicationFacade.getInstance().SendNotification( ApplicationNotificationCenter.MG_COUNT_END ,  i );
					}
				}
			}
			
			if( !hasCancel )
			{
				this.m_mgTimer.Stop();
			}
		}

		/// <summary>
		/// Takes one off expiretime for each timed item still above 0, and stops the timer on a
		/// tick where none was above 0. Items that reach 0 stay in m_timeItemList and in their
		/// pack; only removeItem takes them out.
		/// </summary>
		protected void onTimeCount()
		{
			bool hasCancel = false;
			
			foreach( ClientItem itemInfo in this.m_timeItemList )
			{
				if( itemInfo.expiretimeSpecified && itemInfo.expiretime > 0 )
				{
					hasCancel = true;
					itemInfo.expiretime--;
				}
			}
			
			if( !hasCancel )
			{
				this.m_timer.Stop();
			}
		}
		
		/// <summary>
		/// Starts the shop timer when any shop has time left and the timer is not running, and
		/// stops it when no shop has time left. When the timer already matches that state, nothing
		/// changes.
		/// </summary>
		private void judgeMgHasLeftTime()
		{
			bool hasLeftTime = false;
			
			foreach( int shopType in this.m_mgTimerDIc.Keys )
			{
				int leftTime = m_mgTimerDIc[ shopType ];
				
				if( leftTime > 0 )
				{
					hasLeftTime = true;
					break;
				}
			}

			if( hasLeftTime && !this.m_mgTimer.isStart() )
			{
				this.m_mgTimer.Start();
			}
			else if( !hasLeftTime && this.m_mgTimer.isStart() )
			{
				this.m_mgTimer.Stop();
			}
		}

		/// <summary>
		/// Replaces the listing for one shop type with the message's items. It keeps the existing
		/// list object when there is one, so references from getMgShopList see the new contents.
		/// Items whose id has no MAGIC_SHOP_ITEM config are logged and left out. Sell prices are
		/// stored per npc id and overwrite earlier ones, while prices for npcs missing from the
		/// message are kept.
		/// </summary>
		public void addMgShopList( MessageShopInfoNoti newHistList )
		{
			List<AttrKeyValue> tmpList = null;
			
			if( this.m_mgItemDIc.ContainsKey( newHistList.shoptype ) )
			{
				tmpList = this.m_mgItemDIc[ newHistList.shoptype ];
				
				tmpList.Clear();
				
			}
			else
			{
				tmpList = new List<AttrKeyValue>();
			}
			
			//自动屏蔽策划数据有问题的物品
			foreach( AttrKeyValue itemInfo in newHistList.items )
			{
				MagicShopItemInfoConfigData tmpConfig = ConfigDataManagerCenter.getInstance().getData( 
					(int)ConfigDataType.MAGIC_SHOP_ITEM , itemInfo.key ) as MagicShopItemInfoConfigData ;
				
				if( tmpConfig == null )
				{
					UnityEngine.Debug.LogError( "Miss item_info_id:"+itemInfo.key ) ;
					continue ;
				}
				
				tmpList.Add( itemInfo );
				
			}
			
			foreach( ClientSellItemData resaleInfo in newHistList.charsellprice )
			{
				this.m_mgItemSellDic[ resaleInfo.npc_id ] = resaleInfo.itemprize;
			}

			this.m_mgItemDIc[ newHistList.shoptype ] = tmpList;
			
			//这里增加容错，如果发生后端返回时间值小于0，该客户端显示时间为0（
			//当CD归0时，会向服务器请求数据，使后端发生和前端CD计时不一致的情况
			if( newHistList.refreshtime < 0 )
			{
				newHistList.refreshtime = 0 ;
			}
			
			// A value of 0 makes onMgTimeCount skip this shop, so no refresh request is sent for
			// it.
			this.m_mgTimerDIc[ newHistList.shoptype ] = newHistList.refreshtime;
			
			// The refresh index is replaced only when the message sets it; otherwise the previous
			// index stays.
			if( newHistList.refresh_indexSpecified )
			{
				this.m_mgRefreshIndexDIc[ newHistList.shoptype ] = newHistList.refresh_index;
			}
			
			// Runs last so that the timer decision sees the refresh time just stored.
			this.judgeMgHasLeftTime();
		}
		
		/**
		 * 获取当前奇兽的已激活的总攻属性
		 * */
		public Dictionary<int , int> getTotleLingShouAttrDic()
		{
			// Builds a new dictionary on each call. Each Active record adds its level, rank and
			// stone bonuses per key through getLingShouAttrDic, and records with any other status
			// add nothing.
			Dictionary<int , int> retDic = new  Dictionary<int, int>();

			foreach( ClientLingShouInfo lsInfo in this.m_lingShouDic.Values )
			{
				if( lsInfo.status != kLingShouStatus.kLingShouStatus_Active )
				{
					continue;	
				}

				Dictionary<int , int> attrDic = this.getLingShouAttrDic( lsInfo );
				
				foreach( int keyType in attrDic.Keys )
				{
					int addValue = attrDic[ keyType ];

					int oldAddValue = 0;

					if( retDic.ContainsKey( keyType ) )
					{
						oldAddValue = retDic[ keyType ];
					}				

					int newAddValue = oldAddValue + addValue;
					
					retDic[ keyType ] = newAddValue;

				}
			}

			return retDic;
		}
		
		/// <summary>
		/// Adds three sources per attribute key into a new dictionary: the level config for
		/// lingshou_id and level, the rank config for lingshou_id and rank, and each equip_infos
		/// entry whose value is an item id of function type FUN_TYPE_LS_STONE. The level and rank
		/// configs must exist. Example: level gives key 3 = 100, rank gives key 3 = 20 and one
		/// stone gives key 3 = 5, so key 3 ends at 125.
		/// </summary>
		public Dictionary<int , int> getLingShouAttrDic( ClientLingShouInfo info )
		{
			Dictionary<int , int> retDic = new  Dictionary<int, int>();

			LingShouLvConfigData lsLvConfig = ConfigDataManagerCenter.getLSLvConfigBy( info.lingshou_id , info.level );
			
			Dictionary<int , int> lvAddDic = lsLvConfig.getAttrDic();


			foreach( int keyType in lvAddDic.Keys )
			{
				int addValue = lvAddDic[ keyType ];
				
				int oldAddValue = 0;
				
				if( retDic.ContainsKey( keyType ) )
				{
					oldAddValue = retDic[ keyType ];
				}
			
				int newAddValue = oldAddValue + addValue;
				
				retDic[ keyType ] = newAddValue;
			}

			//增加升级增加属性
			LingShouRankConfigData lsRankConfig = ConfigDataManagerCenter.getLSRankConfigBy( info.lingshou_id , info.rank );

			Dictionary<int , int> rankAddDic = lsRankConfig.getAttrDic();
			
			foreach( int keyType in rankAddDic.Keys )
			{
				int addValue = rankAddDic[ keyType ];
				
				int oldAddValue = 0;
				
				if( retDic.ContainsKey( keyType ) )
				{
					oldAddValue = retDic[ keyType ];
				}
			
				int newAddValue = oldAddValue + addValue;
				
				retDic[ keyType ] = newAddValue;
			}

			//玩家自身的神灵精魂属性
			foreach( AttrKeyValue equip_info in info.equip_infos )
			{
				ItemConfigData itemConfig = ConfigDataManagerCenter.getItemConfig( equip_info.value );
				if( itemConfig == null )
				{
					continue;	
				}

				if( itemConfig.getFuncType() !=
				   ( ItemConfigData.FUN_TYPE_LS_STONE ))
				{
					continue;
				}

				Dictionary<int , int> itemAttrDic = itemConfig.getLsAttrDic();
				
				foreach( int keyType in itemAttrDic.Keys )
				{
					int addValue = itemAttrDic[ keyType ];
					
					int oldAddValue = 0;
					
					if( retDic.ContainsKey( keyType ) )
					{
						oldAddValue = retDic[ keyType ];
					}

					int newAddValue = oldAddValue + addValue;
					
					retDic[ keyType ] = newAddValue;
				}

			}

			return retDic;
		}

		/// <summary>
		/// All BOAT_TALENT configs, loaded on the first addTransport call and kept through resets.
		/// </summary>
		private Dictionary<int , BaseConfigData> m_talantDic;
		
		/// <summary>
		/// New entries take their level from the boat-active config for their exp. For existing
		/// entries, the lookup uses the stored exp when the incoming exp is not specified.
		/// </summary>
		public void addTransport( ClientTransportInfo info )
		{
			// The record is merged first and the talents are recomputed afterwards. Status is
			// always overwritten, and gain_time only when it is specified. The boat-active config
			// must exist for the chosen exp, because its level and id are read unconditionally.
			ClientTransportInfo oldInfo = this.getTransport( info.transport_id );
			
			int boatExp = ( oldInfo != null && !info.expSpecified ) ? oldInfo.exp : info.exp;
			BoatActiveConfigData tmpBoatConfig = ConfigDataManagerCenter.getBoatActiveConfigBy( boatExp , info.transport_id );

			if( oldInfo == null )
			{
				info.level = tmpBoatConfig.getLevel();
				this.m_transportDic[ info.transport_id ] = info;
			}
			else
			{
				oldInfo.status = info.status;
				if( info.expSpecified )
				{
					oldInfo.exp = info.exp;
				}
				
				if( info.gain_timeSpecified )
				{
					oldInfo.gain_time = info.gain_time;
				}

				oldInfo.level = tmpBoatConfig.getLevel();
				
				this.m_transportDic[ oldInfo.transport_id ] = oldInfo;
			}
			
			// The active config's id serves as a progress value, compared against the boat-active
			// id each talent requires.
			int boatActiveID = tmpBoatConfig.getId();

			
			if( this.m_talantDic == null )
			{
				this.m_talantDic = CDMC.instance.getDataArray( (int)ConfigDataType.BOAT_TALENT ) ;
			}
			
			// For each talent config whose required active id has been reached and whose level
			// beats the global level for its type, the global level is raised and this transport's
			// single entry is overwritten with that type and level. The entry therefore ends up
			// holding the last talent raised during this call. Global levels never go down. A
			// talent type outside the seeded keys throws on lookup.
			foreach( BoatTalantConfigData talantConfig in this.m_talantDic.Values )
			{
				int talantType = talantConfig.getType();
				int level = talantConfig.getLevel();
				int oldLevel = this.m_transportTalantDic[ talantType ] ;
				int conditionActiveID = talantConfig.getBoatActiveID() ;
				
				if( boatActiveID >= conditionActiveID && level > oldLevel )	
				{
					this.m_transportTalantDic[ talantType ] = level ;

					KeyValueVO tmpKeyValue = null ;

					if( !this.m_transportSingleTalantDic.ContainsKey( info.transport_id ) )
					{
						tmpKeyValue = new KeyValueVO( 0 , 0 );
					}
					else	
					{
						tmpKeyValue = this.m_transportSingleTalantDic[ info.transport_id ];
					}
					
					tmpKeyValue.m_key = talantType ;
					tmpKeyValue.m_value = level ;

					this.m_transportSingleTalantDic[ info.transport_id ] = tmpKeyValue ;
				}
			}	
		}
		
		/// <summary>
		/// Global talent level for a type. The indexer throws KeyNotFoundException for ids outside
		/// the keys seeded by doInitialize.
		/// </summary>
		public int getBoatTalantLevel( int talantID )
		{
			return this.m_transportTalantDic[ talantID ] ;
		}

		/// <summary>
		/// Returns the level in the per-transport entry written by addTransport, or 0 if that
		/// transport never raised a talent. The entry holds one type and one level only.
		/// </summary>
		public int getSingleBoatTalantLevel( int transportid , int talantID )
		{
			if( !this.m_transportSingleTalantDic.ContainsKey( transportid) )
			{
				return 0; 
			}
			return this.m_transportSingleTalantDic[ transportid ].m_value ;
		}
		
		public ClientTransportInfo getTransport( int id )
		{
			if( this.m_transportDic.ContainsKey( id ) )	
			{
				return this.m_transportDic[ id ];
			}

			return null;
		}
		
		private  Dictionary<int , int>  m_StoneAttrDicTrans;
		
		private  Dictionary<int , int>  m_equipStoneDic;

		/// <summary>
		/// Counts each stone id above 0 socketed in four places: the pets in equip pet slots 0 to
		/// 5, the first equip-pack item for each cached weapon-type avatar config, the worn weapon,
		/// and Active ling shou records. Then, for each counted id whose item config is a diamond,
		/// it adds diamond add value times count under that diamond's type. Example: the same stone
		/// socketed twice with add value 50 gives 100 for its type. The returned dictionary is
		/// reused across calls.
		/// </summary>
		public Dictionary<int , int> getStoneTotleAddDic()
		{
			if( this.m_StoneAttrDicTrans == null )
			{
				this.m_StoneAttrDicTrans = new Dictionary<int , int>();
			}
			else
			{
				m_StoneAttrDicTrans.Clear();
			}
			
			if( m_equipStoneDic == null )
			{
				m_equipStoneDic = new Dictionary<int , int>();
			}
			else
			{
				m_equipStoneDic.Clear();
			}
			
			// The avatar list is filtered by the career read on this first call and is not rebuilt
			// later.
			if( m_avatarConfigList == null )
			{
				m_avatarConfigList = new List<RoleClothConfigData>();
				
				Dictionary<int , BaseConfigData> componentConfigList = CDMC.instance.getDataArray( (int)ConfigDataType.AVATAR );
				
				int myCareer = AppCC.instance.myPlayerController.getRoleData().getCareer();
				
				foreach( RoleClothConfigData info in componentConfigList.Values )
				{
					if( info.getAvatarType() != (int)kAvatarType.ITEM_WEAPON )
					{
						continue;
					}
					
					if( info.getCareer() != myCareer )
					{
						continue;
					}
					
					this.m_avatarConfigList.Add( info );
				}
				
			}
			

			
			RoleData myRoleData = AppCC.instance.myPlayerController.getRoleData();
			
			for( int i = 0; i < 6; i++ )
			{
				// Empty or unknown uids give a null item and are skipped.
				string npetUid = myRoleData.getEquipPetUID( i );
				
				ClientItem npetInfo = this.getItem( npetUid );
				
				if( npetInfo == null )
				{
					continue;
				}
				
				foreach( int stoneID in npetInfo.vStone )
				{
					if( stoneID <= 0 )
					{
						continue;
					}
					
					int count = 0;
					
					if( m_equipStoneDic.ContainsKey( stoneID ) )
					{
						count = m_equipStoneDic[ stoneID ];
					}
					
					m_equipStoneDic[ stoneID ] = count + 1;
				}
				
			}
			
			//选出我身上的神服
			foreach( RoleClothConfigData config in this.m_avatarConfigList )
			{
				// getItemListBy returns the shared scratch list, so only element 0 is read here,
				// before the next iteration clears it. Only the first match per config counts.
				List<ClientItem> getList = this.getItemListBy( kPackageType.kPackageType_EquipPack , config.getId() ); 
				
				if( getList.Count == 0 )
				{
					continue;
				}
				
				ClientItem info = getList[ 0 ];
				
				foreach( int stoneID in info.vStone )
				{
					
					if( stoneID <= 0 )
					{
						continue;
					}
					
					int count = 0;
					
					if( m_equipStoneDic.ContainsKey( stoneID ) )
					{
						count = m_equipStoneDic[ stoneID ];
					}
					
					m_equipStoneDic[ stoneID ] = count + 1;
				}
				
			}
			
			
			// The worn weapon is read through AppCC.instance.itemController rather than through
			// this instance's field.
			ClientWeapon curWeapon = AppCC.instance.itemController.getCurEquipWeapon();
			if( curWeapon != null )
			{
				foreach( int stoneID in curWeapon.vStone )
				{
					if( stoneID <= 0 )
					{
						continue;
					}
					
					int count = 0;
					
					if( m_equipStoneDic.ContainsKey( stoneID ) )
					{
						count = m_equipStoneDic[ stoneID ];
					}
					
					m_equipStoneDic[ stoneID ] = count + 1;
				}
			}
			
			foreach( ClientLingShouInfo lsInfo in this.m_lingShouDic.Values )
			{
				if( lsInfo.status != kLingShouStatus.kLingShouStatus_Active )
				{
					continue;	
				}
				
				foreach( int stoneID in lsInfo.stones )
				{
					if( stoneID <= 0 )
					{
						continue;
					}
					
					int count = 0;
					
					if( m_equipStoneDic.ContainsKey( stoneID ) )
					{
						count = m_equipStoneDic[ stoneID ];
					}
					
					m_equipStoneDic[ stoneID ] = count + 1;
				}
				
			}
			
			//结算神石属性
			foreach( int itemID in m_equipStoneDic.Keys )
			{
				// Counted ids that are not diamonds, or that have no config, add nothing.
				// Different stone ids with the same diamond type are summed into one entry.
				ItemConfigData itemConfig = ConfigDataManagerCenter.getItemConfig( itemID );
				if( itemConfig == null || itemConfig.getFuncType() != ItemConfigData.FUN_TYPE_DIAMOND )
				{
					continue;
				}
				
				int totalItemCount = m_equipStoneDic[ itemID ];
				
				int diamondKeyType = itemConfig.getDiamondType();
				int avoidValue = itemConfig.getDiamondAddValue()*totalItemCount;

				int oldAddValue = 0;
				
				if( m_StoneAttrDicTrans.ContainsKey( diamondKeyType ) )
				{
					oldAddValue = m_StoneAttrDicTrans[ diamondKeyType ];
				}
				
				m_StoneAttrDicTrans[ diamondKeyType ] = oldAddValue + avoidValue;
			}
			
			return m_StoneAttrDicTrans;
		}

		private Dictionary<int, int> m_attrDicTrans;

		/// <summary>
		/// Sums BoatBuyWrapper's attribute bonuses at each Active transport's stored level into a
		/// reused dictionary. Transports with any other status add nothing.
		/// </summary>
		public Dictionary<int, int> getTransportAddAttrDic()
		{
			if( m_attrDicTrans == null )
			{
				m_attrDicTrans = new Dictionary<int, int>();
			}
			else
			{
				m_attrDicTrans.Clear();
			}

			foreach( ClientTransportInfo info in this.m_transportDic.Values )
			{
				if( info.status != kTransportStatus.kTransportStatus_Active )
				{
					continue;
				}
				
				Dictionary<int , int> tmpAttrDic = BoatBuyWrapper.getBoatAddAttrDic( info , info.level );

				foreach( int typeKey in tmpAttrDic.Keys )
				{
					int value = tmpAttrDic[ typeKey ];
					
					int oldValue = 0;

					if( m_attrDicTrans.ContainsKey( typeKey ) )
					{
						oldValue = m_attrDicTrans[ typeKey ];
					}

					m_attrDicTrans[ typeKey ] = oldValue + value;
				}
			}

			return m_attrDicTrans;
		}
		
		
		/// <summary>
		/// Returns the live dictionary itself, so callers see later merges and any change they make
		/// affects controller state.
		/// </summary>
		public Dictionary<int , ClientTransportInfo> getTransportDic()
		{
			return this.m_transportDic;
		}
		
		public Dictionary<int , ClientLingShouInfo> getLingShouDic()
		{
			return this.m_lingShouDic;
		}
		
		/// <summary>
		/// Returns the smallest LINGSHOU config id that has no record or whose record status is
		/// OutActive, or int.MaxValue when none qualifies. Example: for ids 1, 2 and 3, where 1 and
		/// 2 have records with another status and 3 has no record, the result is 3.
		/// </summary>
		public int getCurUnAcitveLingShou()
		{
			int retNumber = int.MaxValue ;
					 
					
			Dictionary<int , BaseConfigData> lsConfigDic = CDMC.instance.getDataArray( (int)ConfigDataType.LINGSHOU );
			
			foreach( LingShouConfigData lsConfig in lsConfigDic.Values )
			{

				ClientLingShouInfo info = this.getLingShou( lsConfig.getId() );
				if( info == null || info.status == kLingShouStatus.OutActive )
				{
					if( lsConfig.getId() < retNumber )
					{
						retNumber = lsConfig.getId();
					}
				}
			}

			return retNumber;
		}
		
		/// <summary>
		/// New ids are stored as given. For existing ids, level, rank, gain_time and active_exp
		/// change only when specified, and stones only when the update lists any. equip_infos and
		/// status are always replaced, so an update with no equip_infos empties that list. The
		/// stored object stays the same instance.
		/// </summary>
		public void addLingShou( ClientLingShouInfo info )
		{
			ClientLingShouInfo oldInfo = this.getLingShou( info.lingshou_id );

			if( oldInfo == null )
			{
				this.m_lingShouDic[ info.lingshou_id ] = info;
			}
			else
			{
				if( info.levelSpecified )
				{
					oldInfo.level = info.level;
				}
				if( info.rankSpecified )
				{
					oldInfo.rank = info.rank;
				}
				if( info.stones.Count > 0 )
				{
					oldInfo.stones.Clear();
					oldInfo.stones.AddRange( info.stones );
				}
				
				oldInfo.equip_infos.Clear();
				oldInfo.equip_infos.AddRange( info.equip_infos );
				
				if( info.gain_timeSpecified )
				{
					oldInfo.gain_time = info.gain_time;
				}
				
				oldInfo.status = info.status;
				
				if( info.active_expSpecified )
				{
					oldInfo.active_exp = info.active_exp;
				}
				
				this.m_lingShouDic[ oldInfo.lingshou_id ] = oldInfo;
			}

		}
		
		public ClientLingShouInfo getLingShou( int id )
		{
			if( this.m_lingShouDic.ContainsKey( id ) )	
			{
				return this.m_lingShouDic[ id ];
			}
			return null;
		}
		
		
		/// <summary>
		/// Looks up the price list stored for this npc by addMgShopList and returns the value of
		/// the first entry whose key equals itemid. Returns 0 when the npc or the item is absent.
		/// </summary>
		public int getNpcSellPrize( int itemid , int npcid )
		{
			if( !m_mgItemSellDic.ContainsKey( npcid ) )
			{
				return 0 ;
			}
			
			List<AttrKeyValue> getList = this.m_mgItemSellDic[ npcid ];
			
			foreach( AttrKeyValue info in getList )	
			{
				if( itemid == info.key )
				{
					return info.value; 
				}
			}

			return 0 ;
		}
		
		/// <summary>
		/// 得到当前奇门商店的列表
		/// </summary>
		/// <returns>The user item list.</returns>
		public List<AttrKeyValue> getMgShopList( int shopType  )
		{
			// An unknown shop type gets an empty list stored and returned, so a later
			// addMgShopList fills that same object.
			if( !this.m_mgItemDIc.ContainsKey( shopType ) )
			{
				List<AttrKeyValue> tmpList = new List<AttrKeyValue>();
				this.m_mgItemDIc[ shopType ] = tmpList;
			}
			
			return this.m_mgItemDIc[ shopType ];

		}
		
		/// <summary>
		/// Removes only the item listings; timers, refresh indexes and sell prices stay.
		/// getMgShopList later recreates empty lists on demand.
		/// </summary>
		public void clearAllShopData()
		{
			this.m_mgItemDIc.Clear();
		}
		
		public void judgeHasBuyItem( int shopType )
		{
			if( !this.m_mgItemDIc.ContainsKey( shopType ) )
			{
				return ;
			}
		}
		
		/// <summary>
		/// True when any listing entry for the shop has a value above 0. False for an unknown shop
		/// or an empty list.
		/// </summary>
		public bool isShopItemBuy( int shopType )
		{
			if( !this.m_mgItemDIc.ContainsKey( shopType ) )
			{
				return false;
			}

			List<AttrKeyValue> tmpList = this.m_mgItemDIc[ shopType ];
			
			foreach( AttrKeyValue info in tmpList )
			{
				if( info.value > 0 )
				{
					return true;
				}
			}
			
			return false;
		}
		
		/// <summary>
		/// Linear search by config id; returns null when the shop or the item is missing.
		/// </summary>
		public AttrKeyValue getMgShopItem( int shopType , int configid )
		{
			if( !this.m_mgItemDIc.ContainsKey( shopType ) )
			{
				return null;
			}
			
			List<AttrKeyValue> tmpList = this.m_mgItemDIc[ shopType ];
			
			foreach( AttrKeyValue info in tmpList )
			{
				if( info.key == configid )
				{
					return info;
				}
			}
			
			return null;
		}

		/// <summary>
		/// Indexer read, which throws for a shop type that neither doInitialize nor addMgShopList
		/// ever stored.
		/// </summary>
		public int getMgShopRefreshLeftTime( int shopType )
		{
			return this.m_mgTimerDIc[ shopType ];
		}
		
		/// <summary>
		/// Indexer read. Keys come from doInitialize or from addMgShopList messages that set a
		/// refresh index.
		/// </summary>
		public int getMgShopIndexRefreshTime( int shopType )
		{
			return this.m_mgRefreshIndexDIc[ shopType ];
		}
		
		#region 紧急时间物品相关方法
		/// <summary>
		/// Same start and stop rule as judgeMgHasLeftTime, applied to timed items whose expiretime
		/// is specified and above 0.
		/// </summary>
		private void judgeHasTimeItem()
		{
			bool hasTimeItem = false ;

			foreach( ClientItem itemInfo in m_timeItemList )
			{
				if( itemInfo.expiretimeSpecified && itemInfo.expiretime > 0 )
				{
					hasTimeItem = true;
					break;
				}
			}

			if( hasTimeItem && !m_timer.isStart() )
			{
				this.m_timer.Start();
			}
			else if( !hasTimeItem && m_timer.isStart() )
			{
				this.m_timer.Stop();
			}
		}
		#endregion
		
		/// <summary>
		/// Merges a server item into the bags and returns true when the uid was not stored yet. The
		/// pack type is always taken from the item config, overriding whatever the message carried.
		/// Existing items are updated field by field, and isNewCount becomes true only when a
		/// specified count exceeds the stored one. New items are appended to their pack, counted in
		/// its useCount, and tracked for expiry when they have time left. Finally the base id's
		/// total is rebuilt. With no item config for the base id, the method returns false and
		/// stores nothing.
		/// </summary>
		public bool addItem( ClientItem info , ref bool isNewCount )
		{
			isNewCount = false;
			
			ItemConfigData itemConfig = ConfigDataManagerCenter.getItemConfig( info.base_id );
			
			if( itemConfig == null )
			{
				return false;
			}
			
			info.positon.pack_type = itemConfig.getPackType();
			
			//这里缩写：把原来的外部调用整合进这个接口中来了。
			if( info.pet_expSpecified && itemConfig.getFuncType() == ItemConfigData.FUN_TYPE_PET /* 11 */ )
			{
				// For pets that carry exp, pet_lv is taken from the enhance config matching that
				// exp. If no config matches, pet_lv keeps the incoming value.
				NPetConfigData tmpPetData = ConfigDataManagerCenter.getInstance().getData( (int)ConfigDataType.NPET , info.base_id ) as NPetConfigData ;
				
				NPetEnhanceConfigData enhance = ConfigDataManagerCenter.getConfigByExp( tmpPetData.getEnhanceID() , info.pet_exp );
				
				if( enhance != null )
				{
					int currLv = enhance.getLevel();
					info.pet_lv = currLv; 
				}

				if( info.vStone.Count > 0 )//大于0则说明这个奇兽已经不是经验宠了
				{
					// A stone value below 0 is reset to 0 when the NPET_SLOT config for that index
					// exists and needNpetToOpen() is false. Other values, and slots with no
					// config, are left alone.
					for( int slotIndex = 0; slotIndex < info.vStone.Count; slotIndex++ )
					{
						NPetSlotConfigData petSlotConfigData = CDMC.instance.getData( 
							(int)ConfigDataType.NPET_SLOT , slotIndex ) as NPetSlotConfigData ;
						
						if( petSlotConfigData == null )
						{
							continue;
						}
						
						int stoneID = info.vStone[ slotIndex ];
						
						//如果非空，还让它被锁住，则需要清空一下
						if( stoneID < 0 && !petSlotConfigData.needNpetToOpen() )
						{
							info.vStone[ slotIndex ] = 0;
						}
						
					}
				}
			}
			
			// A specified rank of 0 is stored as 1, here for new items and again on the update
			// path.
			if( info.pet_rankSpecified && info.pet_rank == 0 )
			{
				info.pet_rank = 1;
			}
			
			bool isNew = true;
			
			ClientItem itemInfo = this.getItem( info.item_id );

			int oldPackType = 0;
			
			
			
			if( itemInfo != null )
			{
				isNew = false;
				
				// Saved before the position is overwritten, so the count rebuild below scans the
				// pack the item was in before the update.
				oldPackType = itemInfo.positon.pack_type;
				
				if( info.base_idSpecified )
				{
					itemInfo.base_id = info.base_id;
				}
				if( info.positon != null )
				{
					itemInfo.positon.pack_type = info.positon.pack_type;
					itemInfo.positon.position = info.positon.position;
				}
				if( info.countSpecified )
				{
					isNewCount = info.count > itemInfo.count;
					itemInfo.count = info.count;
				}
				if( info.expiretimeSpecified )
				{
					itemInfo.expiretime = info.expiretime;
				}
				
				if( info.pet_expSpecified )
				{
					itemInfo.pet_exp = info.pet_exp;
					
					// pet_lv here is the value derived above from the exp, so the stored level
					// follows pet_exp.
					if( itemInfo.pet_lv != info.pet_lv )
					{
						itemInfo.pet_lv = info.pet_lv;
					}
					
				}
				
				if( info.pet_rankSpecified )
				{
					itemInfo.pet_rank = info.pet_rank;
					
					if( itemInfo.pet_rank == 0 )	
					{
						itemInfo.pet_rank = 1;
					}
				}
				
				if( info.pet_starSpecified )
				{
					itemInfo.pet_star = info.pet_star;
				}

				
				// List fields are replaced only when the update carries entries, so an empty list
				// in a message never clears stored stars, decoration attributes or stones.
				if( info.vstar_count.Count > 0 )
				{
					itemInfo.vstar_count.Clear();
					itemInfo.vstar_count.AddRange( info.vstar_count );
				}
				
				if( info.vdecoreation_attr.Count > 0 )
				{
					itemInfo.vdecoreation_attr.Clear();
					itemInfo.vdecoreation_attr.AddRange( info.vdecoreation_attr );
				}
				
				if( info.vStone.Count > 0 )
				{
					itemInfo.vStone.Clear();
					itemInfo.vStone.AddRange( info.vStone );
				}
				
				if( info.pet_luckSpecified )
				{
					itemInfo.pet_luck = info.pet_luck;	
				}
				
			}
			else
			{
				oldPackType = info.positon.pack_type;
				
				int packType = info.positon.pack_type;
				
				// For a pack type with no list, the method returns true without storing the item
				// or touching any counts.
				if( !this.m_itemPackList.ContainsKey( (kPackageType)packType ) )
				{
					return isNew;
				}
				
				System.Collections.Generic.List<ClientItem> packageList = this.m_itemPackList[ (kPackageType)packType ];
				packageList.Add( info );
				
				
				//之前由外部调用，现在包裹空间计数统一修改。
				PackageVolomeVO volomeVO = this.getPackBagVolome( (kPackageType)packType );
				
				if( volomeVO != null )
				{
					volomeVO.useCount ++;
				}
				
				// Only items that arrive with time left join the expiry list. Existing items that
				// gain an expiry through an update are not added to it.
				if( info.expiretimeSpecified && info.expiretime > 0 )
				{
					this.m_timeItemList.Add( info );
				}
			}

			// The total is reset and rebuilt rather than adjusted, so repeated messages for the
			// same item are not counted twice. Two stacks of 5 and 3 in that pack give 8. Stacks
			// of the same base id in other packs are not included.
			this.m_itemCountDic[ info.base_id ] = 0;
			
			// findList is the shared scratch list; it is read in full before anything else can
			// clear it.
			List<ClientItem> findList = this.getItemListBy( (kPackageType)oldPackType , info.base_id );
			
			foreach( ClientItem findInfo in findList )
			{
				int totleCount = this.m_itemCountDic[ info.base_id ];
				
				int newTotleCount = totleCount + findInfo.count;
				this.m_itemCountDic[ info.base_id ] = newTotleCount;
			}

			// Runs after each add so the expiry timer starts as soon as a timed item is present.
			judgeHasTimeItem();
			
			return isNew;
		}
		
		/// <summary>
		/// Removes the stored item with the same uid from the pack named by info's pack type,
		/// lowers that pack's useCount, and subtracts the stored stack's count from the base id
		/// total, stopping at 0. If the removed item is a type-1 pet the role is following, the
		/// follow pet is cleared and FOLLOW_PET_CHANCE_NOTI is sent. The item is also dropped from
		/// the expiry list, and the timer is re-evaluated. Nothing happens for an unknown pack
		/// type.
		/// </summary>
		public void removeItem( ClientItem info )
		{
			int packType = info.positon.pack_type;
			
			if( !this.m_itemPackList.ContainsKey( (kPackageType)packType ) )
			{
				return;
			}
			
			System.Collections.Generic.List<ClientItem> packageList = this.m_itemPackList[ (kPackageType)packType ];
			
			foreach( ClientItem removeInfo in packageList )	
			{
				if( removeInfo.item_id.Equals( info.item_id ) )
				{
					// The break right after Remove is required, here and in the expiry loop below,
					// because continuing a foreach over a modified List throws
					// InvalidOperationException.
					packageList.Remove( removeInfo );
					
					
					PackageVolomeVO volomeVO = this.getPackBagVolome( (kPackageType)packType );
					
					if( volomeVO != null )
					{
						volomeVO.useCount --;
						
					}
					
					
					int totleCount = 0;
					
					if( this.m_itemCountDic.ContainsKey( info.base_id ) )
					{
						totleCount = this.m_itemCountDic[ info.base_id ];
					}
					
					// The stored stack's count is subtracted, not the message's: a total of 8
					// minus a stack of 3 leaves 5. A missing total of 0 stays 0 instead of going
					// negative.
					int newTotleCount = totleCount - removeInfo.count ;
					
					if( newTotleCount < 0 || totleCount == 0 )
					{
						newTotleCount = 0;
					}
					
					this.m_itemCountDic[ info.base_id ] = newTotleCount;
					
					break;
				}
			}
			
			// This runs even when no matching item was found in the pack; the base id needs an
			// item config.
			ItemConfigData itemConfig = ConfigDataManagerCenter.getItemConfig( info.base_id );
			
			if( itemConfig.getFuncType() == ItemConfigData.FUN_TYPE_PET )
			{
				NPetConfigData tmpPetData = CDMC.instance.getData( (int)ConfigDataType.NPET , info.base_id ) as NPetConfigData ;
				//如果扔了的是攻击能力是真实宠物
				if( tmpPetData.getPetType() == 1 )
				{
					RoleData roleData = AppCC.instance.myPlayerController.getRoleData();
					
					string followUID = roleData.getMyFollowPetUID();
					
					if( followUID.Equals( info.item_id ) )
					{
						roleData.setFollowPet( string.Empty );
						
						ApplicationFacade.getInstance().SendNotification( ApplicationNotificationCenter.FOLLOW_PET_CHANCE_NOTI );
					}
				}
			}
			
			foreach( ClientItem removeInfo in m_timeItemList )
			{
				if( removeInfo.item_id.Equals( info.item_id ) )
				{
					m_timeItemList.Remove( removeInfo ) ;
					
					break ;
				}
			}
			judgeHasTimeItem() ;
		}
		
		/**
		 * 通过UID 查看数据
		 */
		public ClientItem getItem( string uniqueid )
		{
			// Linear search across every pack, returning the first item whose uid matches, or null
			// when none does. The cost grows with total bag size, and many methods call this for
			// each lookup.
			foreach( System.Collections.Generic.KeyValuePair< kPackageType , List<ClientItem> > listKeyValue in this.m_itemPackList )
			{
				List<ClientItem> packItemList = listKeyValue.Value ;
				
				foreach( ClientItem itemInfo in packItemList )
				{
					if( itemInfo.item_id.Equals( uniqueid ) )
					{
						return itemInfo;
					}
				}
			}
			
			return null;
		}
		
		/// <summary>
		/// Returns the first item in the pack at the given position, or null. The indexer throws
		/// for a package type that has no list.
		/// </summary>
		public ClientItem getItemBy( kPackageType type , int position )
		{
			System.Collections.Generic.List<ClientItem> packItemList = this.m_itemPackList[ type ];
			
			foreach( ClientItem itemInfo in packItemList )	
			{
				if( itemInfo.positon.position == position )
				{
					return itemInfo;
				}
			}
			
			return null;
		}
		
		/// <summary>
		/// Returns the live pack list, the same object that addItem and removeItem change.
		/// </summary>
		public System.Collections.Generic.List<ClientItem> getPackageItemList( kPackageType type )
		{
			return this.m_itemPackList[ type ];
		}
		
		/**
			 * 得到当前身上或者装备栏的时装
			 */
		public System.Collections.Generic.List<ClientItem> getAvatarListBy( int avatarType )
		{
			// Uses the pack mapped to the avatar function type, keeps only avatar items whose
			// cloth config avatar type matches, and returns the shared scratch list.
			this.m_tempList.Clear();
			
			int curPackType = this.m_funTypePackageDic[ItemConfigData.FUN_TYPE_AVATAR];

			List<ClientItem> packItemList = this.m_itemPackList[ (kPackageType)curPackType ];
			
			foreach( ClientItem itemInfo in packItemList )
			{
				ItemConfigData itemConfig = ConfigDataManagerCenter.getItemConfig( itemInfo.base_id );
				
				if( itemConfig.getFuncType() != ItemConfigData.FUN_TYPE_AVATAR )
				{
					continue;
				}
				
				RoleClothConfigData clothConfig = ConfigDataManagerCenter.getInstance().getData( ( int )ConfigDataType.AVATAR , itemInfo.base_id ) as RoleClothConfigData ;
				
				if( clothConfig.getAvatarType() != avatarType )
				{
					continue;
				}

				this.m_tempList.Add( itemInfo );
			}
			
			return this.m_tempList ;
		}
		
		/**
			 * 通过ItemFunction来整理相关的数据
			 */
		public List<ClientItem> getItemListByFuncType( int itemFuncType )
		{
			
			// Throws when no item config has this function type, since the map only holds types
			// seen in doInitialize.
			int packType = this.m_funTypePackageDic[itemFuncType];
			this.m_tempList.Clear();
			
			List<ClientItem> packItemList = this.m_itemPackList[ (kPackageType)packType ];
			
			foreach( ClientItem itemInfo in packItemList )
			{
				ItemConfigData itemConfig = ConfigDataManagerCenter.getItemConfig( itemInfo.base_id );
				
				if( itemConfig.getFuncType() != itemFuncType )
				{
					continue;
				}
				
				this.m_tempList.Add( itemInfo );
			}
			
			return this.m_tempList;
		}

		/// <summary>
		/// Collects the items with the given base id in one pack into the shared scratch list.
		/// </summary>
		public System.Collections.Generic.List<ClientItem> getItemListBy( kPackageType type , int item_base_id )
		{
			System.Collections.Generic.List<ClientItem> packItemList = this.m_itemPackList[ type ];
			this.m_tempList.Clear();
			foreach( ClientItem itemInfo in packItemList )	
			{
				if( itemInfo.base_id == item_base_id )
				{
					this.m_tempList.Add( itemInfo );
				}
			}
			
			return this.m_tempList;
		}
		
		public int getTotalItemCount( int item_base_id )
		{
			if( this.m_itemCountDic.ContainsKey( item_base_id ) )	
			{
				return this.m_itemCountDic[ item_base_id ];
			}
			
			return 0;
		}
		
		/// <summary>
		/// Only openCount changes; unknown pack types are ignored.
		/// </summary>
		public void updatePackInfo( PackageBaseInfo info )
		{
			PackageVolomeVO volomeVO = this.getPackBagVolome( (kPackageType)info.packtype );
			
			if( volomeVO == null )
			{
				return;
			}
			volomeVO.openCount = info.capacity;
		}
		
		public PackageVolomeVO getPackBagVolome( kPackageType type )
		{
			if( !this.m_packVolomeList.ContainsKey( type ) )
			{
				return null;
			}

			PackageVolomeVO volome = this.m_packVolomeList[ type ] ;
			
			return volome ;
		}
		#endregion
		
		#region 装备管理相关方法
		
		
		/// <summary>
		/// Returns the lowest rank quality across equipment slot types 1 to 6, using 9999 as the
		/// not-found marker, and 1 when no slot holds equipment. Each present piece needs a rank
		/// config.
		/// </summary>
		public int getPetsMinBigRank()
		{
			int tmpRet = 9999 ;
			
			for( int i = 1; i <= 6; i++ )
			{
				ClientEquip equipInfo = this.getEquip( (kEquipType)i );
				
				if( equipInfo == null )
				{
					continue;
				}
				
				EquipRankConfigData equipRankData = ConfigDataManagerCenter.getEquipRankConfig( 
					equipInfo.type , equipInfo.rank );
				
				if( equipRankData.getQuailty() <= tmpRet )
				{
					tmpRet = equipRankData.getQuailty();
				}
				
			}
			
			if( tmpRet != 9999 )
			{
				return tmpRet;
			}
			
			return 1 ;
			
		}
		
		/// <summary>
		/// The first record for a slot type is stored as given. Later records update only the
		/// fields they specify, and embeds are replaced only when the update has them.
		/// </summary>
		public void addEquip( ClientEquip info )
		{
			ClientEquip oldInfo = this.getEquip( (kEquipType)info.type );
			if( oldInfo != null )
			{
				if( info.enhanceSpecified )
				{
					oldInfo.enhance = info.enhance;
				}
				if( info.client_enhanelvSpecified )    
				{
					oldInfo.client_enhanelv = info.client_enhanelv;
				}
				if( info.rankSpecified )
				{
					oldInfo.rank = info.rank;
				}
				if( info.starSpecified )
				{
					oldInfo.star = info.star;
				}
				if( info.luckSpecified )
				{
					oldInfo.luck = info.luck;
				}
				if( info.hasEmbeds )
				{
					oldInfo.embeds.Clear();
					
					foreach( int embedsID in info.embeds )
					{
						oldInfo.embeds.Add( embedsID ); 
					}
				}
			}
			else
			{
				this.m_equipList[ (kEquipType)info.type ] = info;
			}
		}
		
		public ClientEquip getEquip( kEquipType equipid )
		{
			if( this.m_equipList.ContainsKey( equipid ) )	
			{
				return this.m_equipList[ equipid ];
			}
			return null;		
		}
		
		
		/// <summary>
		/// 是否可以升级，升级到什么等阶，升级需要的条件有哪些
		/// </summary>
		public KeyValueVO getNextPetModelVO()
		{
			// Picks the equipment with the lowest rank (ties go to the one enumerated last,
			// because of <=), reads its quality, and looks up the color-count entry for the next
			// quality, falling back to the current quality at the top. m_value is the per-piece
			// count times TOTLE_EQUIP_COUNT, m_key subtracts each piece's rank shortfall below the
			// target rank, and m_value2 is the target rank's quality. Example: a per-piece count
			// of 3 gives 3 * 4 = 12, and two pieces one rank short give m_key 10. With no
			// equipment, rank 999 and type 1 are looked up.
			KeyValueVO tmpKeyVO = new KeyValueVO( 0,0 );
			
			int lowestRank = 999 ;
			int lowestType = 1 ;
			foreach( kEquipType equipType in this.m_equipList.Keys )	
			{
				ClientEquip info = this.m_equipList[ equipType ];
				
				if( info.rank <= lowestRank )
				{
					lowestRank = info.rank;
					lowestType = ( int )equipType ; 
				}

			}
			
			//所有宠物阶数中的最低阶数
			EquipRankConfigData equipRank = ConfigDataManagerCenter.getEquipRankConfig( lowestType , lowestRank );
			
			EquipConfigData equipConfig = CDMC.instance.getData( (int)ConfigDataType.EQUIP , lowestType ) as EquipConfigData ;
			
			int nowQuaility = equipRank.getQuailty() ;
			
			int aheadQuaility = nowQuaility + 1;
			
			
			KeyValueVO targetKeyVO = equipConfig.getColorCount( aheadQuaility )  ;
			KeyValueVO nowKeyVO = equipConfig.getColorCount( nowQuaility ) ;
			
			int targetRate = 0 ;
			
			if( targetKeyVO != null )
			{
				targetRate = targetKeyVO.m_rate ;
			}
			else
			{
				targetRate= nowKeyVO.m_rate ;
			}
			
			// The rate from the chosen color entry is passed to getEquipRankConfig as the rank.
			EquipRankConfigData targetRank = ConfigDataManagerCenter.getEquipRankConfig( lowestType , targetRate );  

			int equipCount = nowKeyVO.m_value ;
			
			int total = equipCount * TOTLE_EQUIP_COUNT;

			int totalLess = 0 ;
			
			foreach( kEquipType equipType in this.m_equipList.Keys )	
			{
				ClientEquip info = this.m_equipList[ equipType ];
				
				EquipRankConfigData tmpRankConfig = ConfigDataManagerCenter.getEquipRankConfig( 
					(int)equipType , info.rank );

                int less = 0;
                // Pieces at or above the target rank add 0; only shortfalls reduce the total.
                if (tmpRankConfig.getRank() < targetRank.getRank())
                {
                    less = targetRank.getRank() - tmpRankConfig.getRank();
                }
                else if (tmpRankConfig.getRank() == targetRank.getRank())
                {
                    less = 0;
                }
                else if (tmpRankConfig.getRank() > targetRank.getRank())
                {
                    less = 0;
                }

                totalLess += less;
			}
			
			tmpKeyVO.m_key = total - totalLess;
			tmpKeyVO.m_value = total;
			tmpKeyVO.m_value2 = targetRank.getQuailty();
			
			return tmpKeyVO;
		}
		
		/// <summary>
		/// Indexes into embeds, so pos must be below embeds.Count or the indexer throws. Returns 0
		/// when the slot type has no equipment.
		/// </summary>
		public int getEquipDiamondID( kEquipType equipid , int pos )
		{
			ClientEquip info = this.getEquip( equipid );
			if( info == null )
			{
				return 0;
			}

			return info.embeds[ pos ];
		}
		
		/// <summary>
		/// Returns the index of the first embedded diamond that shares the given item's diamond
		/// type, or -1 when the item config, the equipment or a matching embed is missing.
		/// </summary>
		public int getDiamondEquipPosBy( int itembaseid , kEquipType equipid )
		{
			int targetDiamondType = 0 ;
			ItemConfigData itemConfig = ConfigDataManagerCenter.getInstance().getData( (int)ConfigDataType.ITEM , itembaseid ) as ItemConfigData ;
			
			if( itemConfig == null )
			{
				return -1;
			}
			
			targetDiamondType = itemConfig.getDiamondType(); 
			
			ClientEquip info = this.getEquip( equipid );
			
			if( info == null )
			{
				return -1;
			}
			
			for( int i = 0; i < info.embeds.Count ; i++ )
			{
				int embedsID = info.embeds[i];
				itemConfig = ConfigDataManagerCenter.getInstance().getData( (int)ConfigDataType.ITEM , embedsID ) as ItemConfigData ;
				
				if( itemConfig == null )
				{
					continue;
				}
				
				int diamondType = itemConfig.getDiamondType(); 
				
				if( targetDiamondType == diamondType )
				{
					return i;
				}
			}
			
			return -1;
		}
		
		/// <summary>
		/// True when the diamond pack holds any diamond-function item of the given diamond type.
		/// </summary>
		public bool hasCanEmbedDiamond( int diamondType , kEquipType equipid )
		{
			System.Collections.Generic.List<ClientItem> diamondList = this.getPackageItemList( kPackageType.kPackageType_DiamondPack );
			
			foreach( ClientItem info in diamondList )
			{
				//以图索骥
				ItemConfigData itemConfig = 
					ConfigDataManagerCenter.getInstance().getData( (int)ConfigDataType.ITEM , info.base_id ) as ItemConfigData ;
				
				int itemFuncType = itemConfig.getFuncType();
				
				if( itemFuncType != ItemConfigData.FUN_TYPE_DIAMOND )
				{
					continue;
				}
				
				int curDiamondType = itemConfig.getDiamondType();
				
				if( curDiamondType == diamondType )
				{
					return true;
				}
			}
			
			return false;
		}
		
		/// <summary>
		/// A position id of 0 means there is nothing to upgrade.
		/// </summary>
		public bool canDiamondUpgrad( int posDiamondID , int equipDiamondID )
		{
			if( posDiamondID == 0 )
			{
				return false ;
			}
			
			bool hasMat = isDiamondUpgradeSatisfy( posDiamondID , equipDiamondID);
			
			return hasMat;
		}
		
		/// <summary>
		/// Checks whether a diamond's compose consume can be paid; a consume id of 0 returns false.
		/// With equipDiamondID 0, ConsumeUtility.isConsumeSatisfy decides. With an embedded diamond
		/// id, each entry of getAssetListBy(1) is checked, and the embedded diamond counts as one
		/// extra copy: needing 3 of a diamond with 2 in the bag and that diamond embedded passes.
		/// Keys outside the item range are checked against the role's numeric attributes.
		/// </summary>
		private bool isDiamondUpgradeSatisfy( int diamonid  , int equipDiamondID )
		{
			ItemConfigData itemConfig = ConfigDataManagerCenter.getInstance().getData( (int)ConfigDataType.ITEM , diamonid ) as ItemConfigData ;
			
			if( itemConfig == null )
			{
				return false;
			}
			
			int consumeID = itemConfig.getDiamondComposeConsume();
			
			if( consumeID == 0 )
			{
				return false;
			}
			
			bool hasBasicMat = ConsumeUtility.isConsumeSatisfy( consumeID );
			
			if( equipDiamondID > 0 )
			{
				ConsumeConfigData consumeConfig = 
					ConfigDataManagerCenter.getInstance().getData( (int)ConfigDataType.CONSUME , consumeID ) as ConsumeConfigData ;
				
				if( itemConfig == null )
				{
					//这里的判断没有辙，暂时就判断为能升级吧
					hasBasicMat = true;
				}
				
				hasBasicMat = true;
				
				List<KeyValueVO> consumeList = consumeConfig.getAssetListBy( 1 );
				
				foreach( KeyValueVO tmpVO in consumeList )	
				{
					int value = 0;
					
					if( ItemConfigData.isItemRange( tmpVO.m_key ) )
					{
						value = this.getTotalItemCount( tmpVO.m_key );
						
						if( tmpVO.m_key == equipDiamondID )
						{
							value ++;
						}
						
					}
					else
					{
						value = AppCC.instance.myPlayerApplicationController().getRoleData().getNumAttriBy( (kValueType)tmpVO.m_key );
					}
					
					
					if( value < tmpVO.m_value )
					{
						hasBasicMat = false;
						break;
					}
					
				}
			}
			else
			{
				hasBasicMat = ConsumeUtility.isConsumeSatisfy( consumeID );
			}
			
			if( hasBasicMat && consumeID > 0 )
			{
				return true;
			}
			
			return false;
		}
		
		/// <summary>
		/// True as soon as any diamond in the list can be upgraded on its own, without counting an
		/// embedded copy.
		/// </summary>
		public bool canDiamondOneKey( List<ClientItem> diamondList )
		{
			foreach( ClientItem info in diamondList  )
			{
				
				bool hasMat = isDiamondUpgradeSatisfy( info.base_id , 0 );
				
				if( hasMat )
				{
					return true;
				}
			}
			
			return false;
		}
		
		/// <summary>
		/// Looks at the next enhance level. Returns false at the top level (no config), when the
		/// role level is below its requirement, or when its consume cannot be paid.
		/// </summary>
		public bool canDoEnhance( int equipType )
		{
			
			ClientEquip info = this.getEquip( (kEquipType) equipType );
			
			if( info == null )
			{
				return false;
			}

			EquipEnhanceConfigData enhanceConfig = ConfigDataManagerCenter.getEquipEnhanceConfig( info.type , info.client_enhanelv + 1 );
			
			if( enhanceConfig == null )
			{
				return false;
			}
			
			int needLv = enhanceConfig.getNeedLv();
			
			int lv = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData().getLevel();
			
			if( lv < needLv )
			{
				return false;
			}
			
			bool hasMat = ConsumeUtility.isConsumeSatisfy( 
				enhanceConfig.getConsmue().m_key , enhanceConfig.getConsmue().m_value );
			
			//只有有材料，当前的状态适合升级
			return hasMat;

		}
		
		/// <summary>
		/// Needs a rank config for rank + 1 and a consume that can be paid.
		/// </summary>
		public bool canDoRankUp( int equipType )
		{
			ClientEquip info = this.getEquip( (kEquipType) equipType );
			
			if( info == null )
			{
				return false;
			}

			EquipRankConfigData rankConfig = ConfigDataManagerCenter.getEquipRankConfig( info.type , info.rank + 1 );

			if( rankConfig == null )
			{
				return false;
			}
			
			bool hasMat = ConsumeUtility.isConsumeSatisfy( 
				rankConfig.getConsmue().m_key , rankConfig.getConsmue().m_value );

			return hasMat;
		}
		
		/// <summary>
		/// True when the equipment meets the jewel rank requirement and at least one empty jewel
		/// slot (embed id not above 0) has a matching diamond in the bag. The jewel type list is
		/// walked by index, so embeds needs at least as many entries as that list.
		/// </summary>
		public bool canDoDiamond( int equipType )
		{
			ClientEquip info = this.getEquip( (kEquipType) equipType );
			
			if( info == null )
			{
				return false;
			}
			
			EquipConfigData equipConfig = 
				ConfigDataManagerCenter.getInstance().getData( (int)ConfigDataType.EQUIP , equipType ) as EquipConfigData ;
			
			int needRank = equipConfig.getJewelNeedRank();
			
			if( info.rank < needRank )
			{
				return false;
			}


			List<int> diamondTypeList = equipConfig.getJewTypeList() ;
			
			for( int i = 0; i < diamondTypeList.Count ; i++ )
			{
				int targetDiamondType = diamondTypeList[ i ];
				
				int equipDiamondID = this.getEquipDiamondID( (kEquipType)equipType , i );
				
				if( equipDiamondID > 0 )	
				{
					continue;
				}

				bool hasEmbedDiamond = hasCanEmbedDiamond( targetDiamondType , (kEquipType)equipType );
				
				if( hasEmbedDiamond )
				{
					return true ;
				}
			}
			
			return false ;
		}
		
		/// <summary>
		/// Needs the star rank threshold, a config for star + 1, and a consume that can be paid.
		/// </summary>
		public bool canDoStarUp( int equipType )
		{

			ClientEquip info = this.getEquip( (kEquipType) equipType );
			
			if( info == null )
			{
				return false;
			}
			
			EquipConfigData equipConfig = 
				ConfigDataManagerCenter.getInstance().getData( (int)ConfigDataType.EQUIP , equipType ) as EquipConfigData ;
			
			int needRank = equipConfig.getStarNeedRank();
			
			if( info.rank < needRank )
			{
				return false;
			}
			
			EquipStarConfigData starConfig = ConfigDataManagerCenter.getEquipStarConfig( info.type , info.star + 1 );
			
			//如果没有下一次升星的记录，则认为升星上线了
			if( starConfig == null )
			{
				return false;
			}

			bool hasMat = ConsumeUtility.isConsumeSatisfy( 
				starConfig.getConsmue().m_key , starConfig.getConsmue().m_value );

			return hasMat;
		}
		
		public int equipCanDoState( int equipType )
		{
			return 0;
		}
		#endregion
		
		
		
		#region 装饰相关方法
		
		/// <summary>
		/// Stricter than canTransfer: the incoming decoration's own attribute must be strictly
		/// greater, and the worn one must carry more wash attributes than the incoming one.
		/// </summary>
		public bool betterTransfer( int slot , string transUID )
		{
			bool isBetterTransfer = canTransfer( slot , transUID );
			
			if( isBetterTransfer )
			{
				RoleData roleData = AppCC.instance.myPlayerController.getRoleData ();

				string curUID = roleData.getEquipDecorateUID( slot );
				
				ClientItem curItem = this.getItem( curUID );
				
				ClientItem transItem = this.getItem( transUID );
				
				ItemConfigData curItemConfig = 
					ConfigDataManagerCenter.getItemConfig( curItem.base_id );
				ItemConfigData transItemConfig = 
					ConfigDataManagerCenter.getItemConfig( transItem.base_id );
				
				DecorateTempleteConfigData curDeConfig =
					(DecorateTempleteConfigData)ConfigDataManagerCenter.getInstance().getData(
						(int)ConfigDataType.DECORATION_TEMPLETE , 
						curItemConfig.getDecorateTemplete() );
				DecorateTempleteConfigData transDeConfig =
					(DecorateTempleteConfigData)ConfigDataManagerCenter.getInstance().getData(
						(int)ConfigDataType.DECORATION_TEMPLETE , 
						transItemConfig.getDecorateTemplete() );

				if( transDeConfig.getSelfAttr().m_value > curDeConfig.getSelfAttr().m_value &&
				   curItem.vdecoreation_attr.Count > transItem.vdecoreation_attr.Count )
				{
					return true;
				}
			}
			
			return false;
			
		}
		
		/// <summary>
		/// Checks a move onto the decoration worn in slot. Both items must exist, share a
		/// decoration type and both be washable; the role must meet the incoming item's level, and
		/// its own attribute must be at least the worn one's. An empty slot uid gives false.
		/// </summary>
		public bool canTransfer( int slot , string transUID )
		{
			//当前的坑位上有没有装饰品
			RoleData roleData = AppCC.instance.myPlayerController.getRoleData ();
			
			string curUID = roleData.getEquipDecorateUID( slot );
			
			if( curUID.Equals( string.Empty ) )
			{
				return false;
			}
			
			ClientItem curItem = this.getItem( curUID );
			
			if( curItem == null )
			{
				return false;
			}
			
			ClientItem transItem = this.getItem( transUID );
			
			if( transItem == null )
			{
				return false ;
			}
			
			ItemConfigData curItemConfig = 
				ConfigDataManagerCenter.getItemConfig( curItem.base_id );
			ItemConfigData transItemConfig = 
				ConfigDataManagerCenter.getItemConfig( transItem.base_id );
			
			DecorateTempleteConfigData curDeConfig =
				(DecorateTempleteConfigData)ConfigDataManagerCenter.getInstance().getData(
					(int)ConfigDataType.DECORATION_TEMPLETE , 
					curItemConfig.getDecorateTemplete() );
			DecorateTempleteConfigData transDeConfig =
				(DecorateTempleteConfigData)ConfigDataManagerCenter.getInstance().getData(
					(int)ConfigDataType.DECORATION_TEMPLETE , 
					transItemConfig.getDecorateTemplete() );
			
			//如果两个装饰品类型不一致，则直接否定
			if( curDeConfig.getDeType() != transDeConfig.getDeType() )
			{
				return false;
			}
			//有一个不能洗练，则认为不能转移
			if( !curDeConfig.canWash() || !transDeConfig.canWash() )
			{
				return false;
			}
			
			//装饰品的佩戴等级比自己高
			if( roleData.getLevel() < transDeConfig.getLevel() )		
			{
				return false;
			}
			
			if( transDeConfig.getSelfAttr().m_value >= curDeConfig.getSelfAttr().m_value )
			{
				return true;
			}
			
			return false;
		}
		
		private List<ClientItem> m_equipDeList;
		
		/// <summary>
		/// Lists the worn decorations for slots 0 to MAX_SLOT - 1 in slot order, skipping empty or
		/// unknown uids. A non-null fakeItem takes the slot given by its item config's sub type and
		/// replaces whatever is worn there, which lets callers preview a change. Returns a reused
		/// list.
		/// </summary>
		public List<ClientItem> getEquipDecorateList( ClientItem fakeItem )
		{
			if( m_equipDeList == null )
			{
				m_equipDeList = new List<ClientItem>();
			}
			else
			{
				m_equipDeList.Clear();
			}
			
			int fakeSlot = -1;
			
			//如果不为空，则表示有虚拟的装备插入进去
			if( fakeItem != null )
			{
				ItemConfigData itemConfig = ConfigDataManagerCenter.getItemConfig( fakeItem.base_id );
				
				fakeSlot = itemConfig.getFunSubType()  ;
			}
			
			RoleData roleData = AppCC.instance.myPlayerController.getRoleData();
			
			for( int i = 0; i < DecorateTempleteConfigData.MAX_SLOT ; i++ )
			{					
				if( i == fakeSlot )
				{
					m_equipDeList.Add( fakeItem );
					continue;
				}
				
				string uid = roleData.getEquipDecorateUID( i );
				
				if( uid.Equals( string.Empty ) )	
				{
					continue;
				}
				
				ClientItem itemInfo = this.getItem( uid );
				
				if( itemInfo == null )
				{
					continue;
				}
				
				m_equipDeList.Add( itemInfo );
				
			}

			return m_equipDeList;
		}
		
		//当前装备上面所有装饰品属性加成之和
		private Dictionary<int , int> m_attrDic;
		
		//当前装备上面所有同套装的数量
		private Dictionary<int , int> m_taoDic;
		
		/// <summary>
		/// Sums, per attribute key, each decoration's own attribute and its wash attributes, and
		/// counts how many pieces share each suit id (getExtra, where 0 means no suit). Each suit's
		/// bonus list for that count is then added, reading the attribute key from m_value and the
		/// amount from m_value2. Example: three pieces of one suit call getAttr(3) once for that
		/// suit. The returned dictionary is reused between calls.
		/// </summary>
		public Dictionary<int , int> getTotleEquipDecorateAttrDic( List<ClientItem> equipList )
		{
			if( m_attrDic == null )
			{
				m_attrDic = new Dictionary<int, int>();
			}
			else
			{
				m_attrDic.Clear();
			}
			
			if( m_taoDic == null)
			{
				m_taoDic = new Dictionary<int, int>();
			}
			else
			{
				m_taoDic.Clear();
			}
			
			RoleData roleData = AppCC.instance.myPlayerController.getRoleData();
			
			
			for( int i = 0 ; i < equipList.Count  ; i++ )
			{
				ClientItem info = equipList[ i ];

				ItemConfigData itemConfig = ConfigDataManagerCenter.getItemConfig( info.base_id );
				DecorateTempleteConfigData deConfig = 
					(DecorateTempleteConfigData)CDMC.instance.getData( 
						(int)ConfigDataType.DECORATION_TEMPLETE ,
						itemConfig.getDecorateTemplete() );
				
				//需要知道所有装饰品的套装情况
				//装饰品的自身属性
				KeyValueVO selfAttrKV = deConfig.getSelfAttr();
				
				int oldValue = 0;
				
				if( m_attrDic.ContainsKey( selfAttrKV.m_key ) )
				{
					oldValue = m_attrDic[ selfAttrKV.m_key ];
				}
				
				int newValue = oldValue + selfAttrKV.m_value ;
				
				m_attrDic[ selfAttrKV.m_key ] = newValue;

				//装饰品洗练属性
				for( int j = 0 ; j < info.vdecoreation_attr.Count ; j++ )
				{
					AttrKeyValue selfKeyValue = info.vdecoreation_attr[ j ];
					int oldInnerValue = 0;
				
					if( m_attrDic.ContainsKey( selfKeyValue.key ) )
					{
						oldInnerValue = m_attrDic[ selfKeyValue.key ];
					}
					int newInnerValue = oldInnerValue + selfKeyValue.value ;
					
					m_attrDic[ selfKeyValue.key ] = newInnerValue;
				}
				
				//0是单件装饰品
				int extraInfo = itemConfig.getExtra();
				
				if( extraInfo == 0 )
				{
					continue;
				}
				
				int oldTaoValue = 0;
				
				if( m_taoDic.ContainsKey( extraInfo ) )
				{
					oldTaoValue = m_taoDic[ extraInfo ];
				}
				int newTaoValue = oldTaoValue + 1;
				
				m_taoDic[ extraInfo ] = newTaoValue;
			}
			
			
			/* 
			 * 根据综合的数量与套装情况，计算出附加属性与累积属性 
			 */
			foreach(int taoKey in m_taoDic.Keys)
			{

				// Suit ids with no DECORATION_SUIT config are skipped.
				DecorateTaoZhuangConfigData taoConfig = 
					(DecorateTaoZhuangConfigData)CDMC.instance.getData(
						(int) ConfigDataType.DECORATION_SUIT , taoKey);
			
				if (taoConfig == null)
				{
					continue;
				}
			
				int curValue = m_taoDic[ taoKey ];
				
				List< KeyValueVO > buffList = taoConfig.getAttr( curValue );
				
				foreach( KeyValueVO buffKV in  buffList )
				{
					int oldInner = 0;
				
					if (m_attrDic.ContainsKey(buffKV.m_value))
					{
						oldInner = m_attrDic[buffKV.m_value];
					}
				
					int newInner = oldInner + buffKV.m_value2;
				
					m_attrDic[ buffKV.m_value ] = newInner;
				}
			}
			
			return m_attrDic;
			
		}
		
		
		#endregion
		
		#region 洗练
		
		/// <summary>
		/// The decoration type serves as the slot index for canWash, which compares against
		/// whatever is worn there.
		/// </summary>
		public bool canItemBeWash( ClientItem item )
		{
			ItemConfigData itemConfig =
				ConfigDataManagerCenter.getItemConfig( item.base_id );
			DecorateTempleteConfigData deConfig =
				(DecorateTempleteConfigData)CDMC.instance.getData(
					(int)ConfigDataType.DECORATION_TEMPLETE , 
					itemConfig.getDecorateTemplete() );
			//装饰品是哪里的
			int type = deConfig.getDeType();
			
			return canWash( type , item.item_id );
		}
		
		/// <summary>
		/// True when washing the decoration worn in slot with the given item could help. Both items
		/// must exist and be washable; the donor may not exceed the worn one in level, or in
		/// quality at equal level; and the wash consume must be payable. If the worn item has fewer
		/// wash attributes than its maximum, that is enough. Otherwise the donor needs an attribute
		/// of higher quality than the lowest-quality one on the worn item: worn qualities 2, 3 and
		/// 4 against a donor best of 3 give true.
		/// </summary>
		public bool canWash( int slot , string transUID )
		{
			RoleData roleData = AppCC.instance.myPlayerController.getRoleData ();
			
			string curUID = roleData.getEquipDecorateUID( slot );
			
			if( curUID.Equals( string.Empty ) )
			{
				return false;
			}
			
			ClientItem curItem = this.getItem( curUID );
			
			if( curItem == null )
			{
				return false;
			}
			
			ClientItem transItem = this.getItem( transUID );
			
			if( transItem == null )
			{
				return false ;
			}
			
			ItemConfigData curItemConfig = 
				ConfigDataManagerCenter.getItemConfig( curItem.base_id );
			ItemConfigData transItemConfig = 
				ConfigDataManagerCenter.getItemConfig( transItem.base_id );
			
			DecorateTempleteConfigData curDeConfig =
				(DecorateTempleteConfigData)ConfigDataManagerCenter.getInstance().getData(
					(int)ConfigDataType.DECORATION_TEMPLETE , 
					curItemConfig.getDecorateTemplete() );
			DecorateTempleteConfigData transDeConfig =
				(DecorateTempleteConfigData)ConfigDataManagerCenter.getInstance().getData(
					(int)ConfigDataType.DECORATION_TEMPLETE , 
					transItemConfig.getDecorateTemplete() );
			
			
			//有一个不能洗练，则认为不能转移
			if( !curDeConfig.canWash() || !transDeConfig.canWash() )
			{
				return false;
			}
			
			if( transDeConfig.getLevel() > curDeConfig.getLevel() )
			{
				return false;
			}
			
			if( ( transDeConfig.getLevel() == curDeConfig.getLevel() ) && ( transItemConfig.getQuality() > curItemConfig.getQuality() ) )
			{
				return false;
			}
			
			bool isConsumeSatisfy = ConsumeUtility.isConsumeSatisfy( curDeConfig.getWashConsume() );
			
			if( !isConsumeSatisfy )
			{
				return false;
			}
			
			int curAttrSize = curItem.vdecoreation_attr.Count;
			
			int maxCount = curDeConfig.getMaxCount();
			
			if( curAttrSize < maxCount )
			{
				return true;
			}
			
			int checkMinQuality = 99;
			
			int maxQuality = 0 ;
			
			foreach( AttrKeyValue kv in curItem.vdecoreation_attr )
			{
				ConstConfigData configConstData = ConfigDataManagerCenter.getConstConfig(111);

				int checkQuality  = curDeConfig.getAttrQualityBy( kv.value , kv.key, configConstData);

				if( checkMinQuality > checkQuality )
				{
					checkMinQuality = checkQuality;
				}
			}
			
			//确认是否能把这件装饰品洗练成指定的属性
			foreach( AttrKeyValue kv in transItem.vdecoreation_attr ) 
			{
				ConstConfigData configConstData = ConfigDataManagerCenter.getConstConfig(111);
				
				int checkQuality = curDeConfig.getAttrQualityBy( kv.value , kv.key ,configConstData);
				
				if( checkQuality > maxQuality )
				{
					maxQuality = checkQuality;
				}
			}
			
			if( maxQuality > checkMinQuality )
			{
				return true;
			}
			
			return false;
		}
		
		/// <summary>
		/// Decides whether an item beats what is worn in its type's slot. The slot's open level and
		/// the decoration's level must both be reached. After that, an empty or unknown slot gives
		/// true; otherwise only a strictly larger own attribute does, and wash attributes are not
		/// compared.
		/// </summary>
		public bool isBetterDecorate( ClientItem item )
		{
			ItemConfigData itemConfig =
				ConfigDataManagerCenter.getItemConfig( item.base_id );
			DecorateTempleteConfigData deConfig =
				(DecorateTempleteConfigData)CDMC.instance.getData(
					(int)ConfigDataType.DECORATION_TEMPLETE , 
					itemConfig.getDecorateTemplete() );
			
			//装饰品是哪里的
			int type = deConfig.getDeType();
			
			//判断是否可以穿戴
			//1、是否开放
			RoleData roleData = AppCC.instance.myPlayerController.getRoleData();
			int lv = roleData.getLevel();
			
			NPetSlotConfigData slotConfig = 
				(NPetSlotConfigData)CDMC.instance.getData( 
					(int)ConfigDataType.NPET_SLOT , type ) ;
			
			int needLv = slotConfig.getDecorateOpenLv();
			
			if( lv < needLv )			
			{
				return false;
			}
			
			if( lv < deConfig.getLevel() )
			{
				return false;
			}
			
			//2、没有穿戴任何同部位装饰品的时候
			string uid = roleData.getEquipDecorateUID( type );
			if( uid.Equals( string.Empty ) )
			{
				return true;
			}
			
			ClientItem itemInfo = this.getItem( uid );
			
			if( itemInfo == null )
			{
				return true;
			}
			
			ItemConfigData curItemConfig =
				ConfigDataManagerCenter.getItemConfig( itemInfo.base_id );
			DecorateTempleteConfigData curDeConfig =
				(DecorateTempleteConfigData)CDMC.instance.getData(
					(int)ConfigDataType.DECORATION_TEMPLETE , 
					curItemConfig.getDecorateTemplete() );
			
			//3、如果自带属性比已穿戴的大，则可以穿戴(套装属性不计入)
			if( deConfig.getSelfAttr().m_value > curDeConfig.getSelfAttr().m_value )
			{
				return true;
			}


			
			return false;
		}
		
		#endregion
		
		
		#region 神器散件信息

		//通过武器buff相关方法
		public bool addWeaponBuffInfo( ClientWeaponBuff info )
		{
			WeaponBuffConfigData tComponent = ConfigDataManagerCenter.getInstance().getData( (int)ConfigDataType.WEAPON_BUFF , info.buffid ) as WeaponBuffConfigData;

			// Returns true for a buff not stored yet, or for one whose level rose. Level and luck
			// are overwritten either way, so a lower level is stored but reported as false.
			bool newLv = false;

			ClientWeaponBuff tmpInfo = this.getWeaponBuffInfo( info.buffid );

			if( tmpInfo == null )
			{
				newLv = true;
				this.m_weaponBuffDic[ info.buffid ] = info;
			}
			else
			{
				if( info.level > tmpInfo.level )
				{
					newLv = true;
				}

				tmpInfo.level = info.level;
				tmpInfo.luck = info.luck;
			}

			return newLv;
		}

		public ClientWeaponBuff getWeaponBuffInfo( int buffID )
		{
			if( this.m_weaponBuffDic.ContainsKey( buffID ) )
			{
				return this.m_weaponBuffDic[ buffID ];
			}

			return null;
		}

		public Dictionary<int , ClientWeaponBuff> getWeaponBuffList()
		{
			return this.m_weaponBuffDic;
		}
		#endregion

		#region 神器抽取相关方法

		/// <summary>
		/// Stores a new draw record by type, or updates index, cdlong and luck in place, then
		/// pushes the cdlong of every record into the player's CD info.
		/// </summary>
		public void addWeaponDraw( ClientWeaponDrawInfo info )
		{
			ClientWeaponDrawInfo oldInfo = this.getWeaponDraw((kWeaponDrawType)info.type);
			if( oldInfo == null )
			{
				this.m_drawInfoDic[ info.type ] = info;
			}
			else
			{
				oldInfo.index = info.index;
				oldInfo.cdlong = info.cdlong;
				oldInfo.luck = info.luck;
			}
			
			judgeHasDrawCD();
		}
		
		/// <summary>
		/// Type 1 records use one CD id and all other types use another. Every record is written on
		/// each call, not only the one just added.
		/// </summary>
		private void judgeHasDrawCD()
		{
			foreach( ClientWeaponDrawInfo drawInfo in this.m_drawInfoDic.Values )
			{
				ClientCDInfo cdInfo = null;

				if( drawInfo.type == 1 )
				{
					cdInfo = AppCC.instance.myPlayerController.getCDInfo( 1004 );
				}
				else
				{
					cdInfo = AppCC.instance.myPlayerController.getCDInfo( 1005 );
				}

				if( cdInfo != null )
				{
					cdInfo.lefttime = drawInfo.cdlong;
				}

				AppCC.instance.myPlayerApplicationController().addCDInfo( cdInfo );
			}
		}
		
		public ClientWeaponDrawInfo getWeaponDraw( kWeaponDrawType drawType )
		{
			if( this.m_drawInfoDic.ContainsKey( (int)drawType ) )
			{
				return this.m_drawInfoDic[ (int)drawType ];
			}
			
			return null;
		}
		#endregion
		
		#region 神器相关方法
		
		/*
		 * 获取武器中的某条精炼属性的等级数
		 * */
		private int getWeapoonRefineAttrLevel( int attrType  , int attrValue , int refineTmp )
		{
			// Scans the refine configs of the given template and returns the level of the last one
			// enumerated whose min-to-max range for attrType contains attrValue, or 0 when no
			// range matches.
			int maxLevelNumber = 0;
			
			int retLevelNumber = 0;
			
			
			Dictionary<int , BaseConfigData> refineConfigList = 
				CDMC.instance.getDataArray( (int)ConfigDataType.WEAPON_REFINE ) ;
			
			foreach( WeaponRefineConfigData refineConfig in refineConfigList.Values )
			{
				if( refineConfig.getTemplete() != refineTmp )
				{
					continue;
				}
				
				int level = refineConfig.getLevel(); 
				int maxAttr = refineConfig.getAttrMaxValue( attrType );
                int minAttr = refineConfig.getAttrMinValue(attrType);
				
				if( attrValue >= minAttr && attrValue <= maxAttr )
				{
					retLevelNumber = level; 
				}
				
				if( level > maxLevelNumber )
				{
					maxLevelNumber = level;
				}
			}
			
			return retLevelNumber;
		}

		PkPowerConfigData pkConfig ;
		ConstConfigData configConst;

		private List<KeyValueVO> curLvAttrDic;
		private List<KeyValueVO> nextLvAttrDic;
		
		/// <summary>
		/// Computes a weapon score as the sum, over its current-level attributes, of value times
		/// the PK_POWER weight for that key, then scales it by the constant config's first value
		/// over MAX_TEN_THOUSAND and truncates. Example: attributes 100 and 50 with weights 3 and 2
		/// give 400, and a factor of 5000 with MAX_TEN_THOUSAND at 10000 makes the score 200.
		/// Returns 0 when either config is missing; the load is retried on later calls only while
		/// pkConfig is null.
		/// </summary>
		public int getWeaponScore( string uid )
		{
			if( pkConfig == null )
			{
				pkConfig = CDMC.instance.getData( (int)ConfigDataType.PK_POWER , 1 ) as PkPowerConfigData;
				
				configConst = ConfigDataManagerCenter.getConstConfig( 92 ) ; 
			}

			if( pkConfig == null || configConst == null )
			{
				return 0;
			}

			if( curLvAttrDic == null )
			{
				curLvAttrDic = new List<KeyValueVO>();
			}
			else
			{
				curLvAttrDic.Clear();
			}
			
			if( nextLvAttrDic == null )
			{
				nextLvAttrDic = new List<KeyValueVO>();
			}
			else
			{
				nextLvAttrDic.Clear();
			}
			
			// Both lists are cleared above because getWeaponSingleAttrList only appends. An
			// unknown uid leaves them empty, so the score is 0.
			AppCC.instance.itemController.getWeaponSingleAttrList( uid , ref curLvAttrDic , ref nextLvAttrDic );
			
			//属性加成情况，加成越高，系数有多大
			int retScore = 0;
			
			for( int i= 0 ; i < curLvAttrDic.Count ; i++ )
			{
				int keyType = curLvAttrDic[ i ].m_key;
				
				int attrValue = curLvAttrDic[ i ].m_value;
				
				int keyPercent = pkConfig.getValue( keyType );
				
				retScore += attrValue * keyPercent;
			}
			
			int growUp = configConst.getFirstIntValue();
			
			float pinzhiValue = growUp / ( float )(CreatureAttributeKeyConstants.MAX_TEN_THOUSAND);

			return (int)( retScore * pinzhiValue );
		}
		
		private List<KeyValueVO> m_singleAttrList;
		
		//获取武器属性顺序，返回属性列表
		public List<KeyValueVO> getWeaponAttrList( ClientWeapon weapon )
		{
			// For each base attribute, adds the refine attribute at the same index (matched by
			// position, not by key), then scales by the forge bonus. With MAX_TEN_THOUSAND at
			// 10000, value 200 with add percent 1500 gives (int)(200 * 1.15) = 230. m_value holds
			// the scaled result and m_value2 the unscaled sum. The list is shared with
			// getWeaponCurSingleAttrList, so either call overwrites the other's result.
			if( m_singleAttrList == null )
			{
				m_singleAttrList = new List<KeyValueVO>();
			}
			else
			{
				m_singleAttrList.Clear();
			}
			
			WeaponConfigData weaponConfig = 
				ConfigDataManagerCenter.getInstance().getData( (int)ConfigDataType.WEAPON , weapon.weaponid ) as WeaponConfigData;
			
			WeaponTempleteConfigData tmpConfig = ConfigDataManagerCenter.getInstance().getData( 
				(int)ConfigDataType.WEAPON_TEMPLETE , weaponConfig.getTemplete() ) as WeaponTempleteConfigData;
			
			WeaponDuanZaoConfigData duanCofnig = 
				ConfigDataManagerCenter.getWeaponDuanConfigBy( tmpConfig.getEnhanceTemplete() , weapon.enhance_level );
			
			int duanAddPercent = 0;
			if( duanCofnig != null )
			{
				duanAddPercent = duanCofnig.getAddPercent();
			}

			for( int i = 0; i < weapon.init_attr.Count ; i++ )
			{
				AttrKeyValue info = weapon.init_attr[ i ];
				
				KeyValueVO keyValueVO = new KeyValueVO( 0 , 0 );
				
				keyValueVO.m_key = info.key;
				
				int addValue = 0; 
				
				if( i < weapon.refine_attr.Count		)	
				{
					addValue = weapon.refine_attr[ i ].value;
				}
				
				int value = info.value + addValue ;

				float valueRate = ( CreatureAttributeKeyConstants.MAX_TEN_THOUSAND + duanAddPercent ) / ( float )(CreatureAttributeKeyConstants.MAX_TEN_THOUSAND);

				int retValue = ( int )( value * valueRate );

				keyValueVO.m_value = retValue;
				keyValueVO.m_value2 = value;
				
				m_singleAttrList.Add( keyValueVO );
			}

			return m_singleAttrList;
		}
		
		/**
		 * 当前武器的某条属性的动态加成 
		 **/
		public List<KeyValueVO> getWeaponCurSingleAttrList( string uid )
		{
			// Same computation as getWeaponAttrList, with the weapon looked up by uid; an unknown
			// uid returns the cleared list.
			if( m_singleAttrList == null )
			{
				m_singleAttrList = new List<KeyValueVO>();
			}
			else
			{
				m_singleAttrList.Clear();
			}
			
			ClientWeapon weapon = getWeaponInfo( uid );
			
			if( weapon == null )
			{
				return m_singleAttrList;
			}
			
			WeaponConfigData weaponConfig = 
				ConfigDataManagerCenter.getInstance().getData( (int)ConfigDataType.WEAPON , weapon.weaponid ) as WeaponConfigData;
			
			WeaponTempleteConfigData tmpConfig = ConfigDataManagerCenter.getInstance().getData( 
				(int)ConfigDataType.WEAPON_TEMPLETE , weaponConfig.getTemplete() ) as WeaponTempleteConfigData;
			
			WeaponDuanZaoConfigData duanCofnig = 
				ConfigDataManagerCenter.getWeaponDuanConfigBy( tmpConfig.getEnhanceTemplete() , weapon.enhance_level );
			
			int duanAddPercent = 0;
			if( duanCofnig != null )
			{
				duanAddPercent = duanCofnig.getAddPercent();
			}
			
			for( int i = 0; i < weapon.init_attr.Count ; i++ )
			{
				AttrKeyValue info = weapon.init_attr[ i ];
				
				KeyValueVO keyValueVO = new KeyValueVO( 0 , 0 );
				
				keyValueVO.m_key = info.key;
				
				int addValue = 0; 
				
				if( i < weapon.refine_attr.Count    )    
				{
					addValue = weapon.refine_attr[ i ].value;
				}
				
				int value = info.value + addValue ;
				
				float valueRate = ( CreatureAttributeKeyConstants.MAX_TEN_THOUSAND + duanAddPercent ) 
					/ ( float )(CreatureAttributeKeyConstants.MAX_TEN_THOUSAND);
				
				int retValue = ( int )( value * valueRate );
				
				keyValueVO.m_value = retValue;
				
				keyValueVO.m_value2 = value;
				
				m_singleAttrList.Add( keyValueVO );
			}
			
			return m_singleAttrList;
		}
		

		//返回两条属性
		public void getWeaponSingleAttrList( string uid , ref List<KeyValueVO> curLvAttrList , ref List<KeyValueVO> nextLvAttrList )
		{
			// Appends one entry per base attribute to each list without clearing them:
			// current-level values, and values at enhance level + 1. At the top level the next
			// config is missing, so the current one is reused and both lists match. nextLvAttrList
			// may be null, but curLvAttrList may not. Refine attributes are paired by index as in
			// getWeaponAttrList, and m_value2 stays 0.
			ClientWeapon weapon = getWeaponInfo( uid );
			
			if( weapon == null )
			{
				return;
			}
			
			int level = weapon.enhance_level;

			WeaponConfigData weaponConfig = 
				ConfigDataManagerCenter.getInstance().getData( (int)ConfigDataType.WEAPON , weapon.weaponid ) as WeaponConfigData;

			WeaponTempleteConfigData tmpConfig = ConfigDataManagerCenter.getInstance().getData( 
				(int)ConfigDataType.WEAPON_TEMPLETE , weaponConfig.getTemplete() ) as WeaponTempleteConfigData;
			
			
			WeaponDuanZaoConfigData curLvDuanConfig = 
				ConfigDataManagerCenter.getWeaponDuanConfigBy( tmpConfig.getEnhanceTemplete() , level );
			
			WeaponDuanZaoConfigData nextLvDuanConfig = 
				ConfigDataManagerCenter.getWeaponDuanConfigBy( tmpConfig.getEnhanceTemplete() , level + 1 );
			
			if( nextLvDuanConfig == null )	
			{
				nextLvDuanConfig = ConfigDataManagerCenter.getWeaponDuanConfigBy( tmpConfig.getEnhanceTemplete() , level );
			}


			int curLvDuanAddPercent = 0;
			if( curLvDuanConfig != null )
			{
				curLvDuanAddPercent = curLvDuanConfig.getAddPercent();
			}
			
			int nextLvDuanAddPercent = 0;
			if( nextLvDuanConfig != null	)	
			{
				nextLvDuanAddPercent = nextLvDuanConfig.getAddPercent();
			}

			for( int i = 0; i < weapon.init_attr.Count ; i++ )
			{
				AttrKeyValue info = weapon.init_attr[ i ];
				
				KeyValueVO curLvAttrVO = new KeyValueVO( 0 , 0 );
				KeyValueVO nextLvAttrVO = new KeyValueVO( 0 , 0 );
				
				curLvAttrVO.m_key = info.key;
				nextLvAttrVO.m_key = info.key;
				
				int addValue = 0; 
				
				if( i < weapon.refine_attr.Count    )    
				{
					addValue = weapon.refine_attr[ i ].value;
				}
				
				int value = info.value + addValue ;
				
				float valueRate = ( CreatureAttributeKeyConstants.MAX_TEN_THOUSAND + curLvDuanAddPercent ) 
					/ ( float )(CreatureAttributeKeyConstants.MAX_TEN_THOUSAND);
				
				int retValue = ( int )( value * valueRate );

				float nextValueRate = ( CreatureAttributeKeyConstants.MAX_TEN_THOUSAND + nextLvDuanAddPercent ) 
					/ ( float )(CreatureAttributeKeyConstants.MAX_TEN_THOUSAND);
				
				int nexValue = ( int )( value * nextValueRate );
				
				curLvAttrVO.m_value = retValue;
				nextLvAttrVO.m_value = nexValue;

				curLvAttrList.Add( curLvAttrVO );
				
				if( nextLvAttrList != null )    
				{
					nextLvAttrList.Add( nextLvAttrVO );
				}
			}
		}

		private Dictionary<int , int> m_baseAttrDic;
		
		public void getWeaponAttr( string uid , ref Dictionary<int , int> curLvAttrDic , ref Dictionary<int , int> nextLvAttrDic )
		{
			// Unlike the list versions, sums base and refine attributes by key, so a refine
			// attribute adds to the matching key wherever it sits. Writes scaled current-level and
			// next-level values into the caller's dictionaries, overwriting those keys without
			// clearing others; both dictionaries must be non-null.
			ClientWeapon weapon = getWeaponInfo( uid );
			
			if( weapon == null)
			{
				return;
			}
			
			int level = weapon.enhance_level;

			WeaponConfigData weaponConfig = 
				ConfigDataManagerCenter.getInstance().getData( (int)ConfigDataType.WEAPON , weapon.weaponid ) as WeaponConfigData;

			WeaponTempleteConfigData tmpConfig = ConfigDataManagerCenter.getInstance().getData( 
				(int)ConfigDataType.WEAPON_TEMPLETE , weaponConfig.getTemplete() ) as WeaponTempleteConfigData;
			
			WeaponDuanZaoConfigData curLvDuanConfig = 
				ConfigDataManagerCenter.getWeaponDuanConfigBy( tmpConfig.getEnhanceTemplete() , level );
			
			WeaponDuanZaoConfigData nextLvDuanConfig = 
				ConfigDataManagerCenter.getWeaponDuanConfigBy( tmpConfig.getEnhanceTemplete() , level + 1 );

			if( nextLvDuanConfig == null )
			{
				nextLvDuanConfig = ConfigDataManagerCenter.getWeaponDuanConfigBy( tmpConfig.getEnhanceTemplete() , level );
			}
			

			int curLvDuanAddPercent = 0;
			if( curLvDuanConfig != null )
			{
				curLvDuanAddPercent = curLvDuanConfig.getAddPercent();
			}
			
			int nextLvDuanAddPercent = 0;
			if( nextLvDuanConfig != null )
			{
				nextLvDuanAddPercent = nextLvDuanConfig.getAddPercent();
			}
			
			//计算基础属性和精炼属性之和
			
			if( m_baseAttrDic == null )    
			{
				m_baseAttrDic = new Dictionary<int , int>();
			}
			else    
			{   
				m_baseAttrDic.Clear();
			}

			foreach( AttrKeyValue kv in weapon.init_attr )
			{
				int oldValue = 0;
				
				if( m_baseAttrDic.ContainsKey( kv.key ) )    
				{
					oldValue = m_baseAttrDic[ kv.key ];
				}
				
				int newValue = kv.value + oldValue;

				m_baseAttrDic[ kv.key ] = newValue; 
				
			}

			foreach( AttrKeyValue kv in weapon.refine_attr )
			{
				int oldValue = 0;
				
				if( m_baseAttrDic.ContainsKey( kv.key ) )    
				{
					oldValue = m_baseAttrDic[ kv.key ];
				}
				
				int newValue = kv.value + oldValue;
				
				m_baseAttrDic[ kv.key ] = newValue; 
				
			}
			
			foreach( int keyType in m_baseAttrDic.Keys )
			{
				int value = m_baseAttrDic[ keyType ] ;

				float curRate = ( CreatureAttributeKeyConstants.MAX_TEN_THOUSAND + curLvDuanAddPercent ) / ( float )(CreatureAttributeKeyConstants.MAX_TEN_THOUSAND);
				float nextRate = ( CreatureAttributeKeyConstants.MAX_TEN_THOUSAND + nextLvDuanAddPercent ) / ( float )(CreatureAttributeKeyConstants.MAX_TEN_THOUSAND);

				int retLvRate = ( int )( value * curRate );
				int retNextRate = ( int )( value * nextRate );
				
				curLvAttrDic[ keyType ] = retLvRate; 
				nextLvAttrDic[ keyType ] = retNextRate; 
			}
		}
		
		
		/// <summary>
		/// True when the item's sub type equals the attribute key at attrIndex in the worn weapon's
		/// refine attributes. A worn weapon and a valid index are required.
		/// </summary>
		public bool canStoneBeEat( int itemID , int attrIndex )
		{
			ItemConfigData itemConfig = 
				(ItemConfigData)CDMC.instance.getData( (int)ConfigDataType.ITEM , itemID );
			
			//神器物品的类型
			int itemFunType = itemConfig.getFunSubType();//attr-type
			
			ClientWeapon weapon = getCurEquipWeapon();
			
			AttrKeyValue tmpAttrKeyValue = weapon.refine_attr[ attrIndex ];
			
			int attrType = tmpAttrKeyValue.key;//my-attr-type
			
			if( itemFunType == attrType )
			{
				return true;
			}
			
			return false;
		}
		
		
		
		/**
		 * 是否可以使用神器
		 **/
		public bool canWeaponBeEat( ClientWeapon info ,  int attrIndex )
		{
			// Checks whether info can be consumed for the worn weapon's refine attribute at
			// attrIndex. info must not be worn, must have that attribute among its base
			// attributes, must be below the enhance level needed by getWeaponRefConfigBy(its
			// refine template, 0), must share the level of the worn weapon's template, must have a
			// refine template, and its forge config must give a range for the attribute. A worn
			// weapon is required.
			if( info.status == 1/*WEAPON_WEARED*/ )
			{
				return false;	
			}
			
			ClientWeapon weapon = getCurEquipWeapon();
			
			AttrKeyValue tmpAttrKeyValue = weapon.refine_attr[ attrIndex ];
			
			int attrType = tmpAttrKeyValue.key;
			
			bool hasAttrFound = false;
			
			foreach( AttrKeyValue curAttrKeyValue in info.init_attr )
			{
				if( curAttrKeyValue.key == attrType )
				{
					hasAttrFound = true;
					
					break;
				}
			}
			
			//没有找到对应的属性，则不能受对应的属性
			if( !hasAttrFound )
			{
				return false;
			}
			
			WeaponConfigData weaponConfig = 
				ConfigDataManagerCenter.getInstance().getData( (int)ConfigDataType.WEAPON , info.weaponid ) as WeaponConfigData;
			
			WeaponTempleteConfigData tmpConfig = CDMC.instance.getData( 
				(int)ConfigDataType.WEAPON_TEMPLETE , weaponConfig.getTemplete() ) as WeaponTempleteConfigData;
			
			WeaponDuanZaoConfigData duanConfig = 
				ConfigDataManagerCenter.getWeaponDuanConfigBy( tmpConfig.getEnhanceTemplete() , info.enhance_level );

			if( tmpConfig.getRefineTemplete() > 0 )	
			{
				WeaponRefineConfigData refiningConfig = 
					ConfigDataManagerCenter.getWeaponRefConfigBy( tmpConfig.getRefineTemplete() , 0 );

				if( refiningConfig != null )
				{
					if( info.enhance_level >= refiningConfig.getNeedEnhanceLv()  )
					{
						return false;
					}
				}
			}
			
			WeaponConfigData tmpWeaponConfig = 
				ConfigDataManagerCenter.getInstance().getData( (int)ConfigDataType.WEAPON , weapon.weaponid ) as WeaponConfigData;
			
			WeaponTempleteConfigData tmpWeaponTmpConfig = CDMC.instance.getData( 
				(int)ConfigDataType.WEAPON_TEMPLETE , tmpWeaponConfig.getTemplete() ) as WeaponTempleteConfigData;
			
			//品质类型相同
			if( tmpConfig.getLevel() != tmpWeaponTmpConfig.getLevel() )
			{
				return false;
			}
			
			//被吞护体不是炼神护体玉诀等不能做为允许吞噬他人进行炼化的地方
			if( tmpConfig.getRefineTemplete() <= 0 )
			{
				return false;
			}
			
			//武器进阶为空
			if( duanConfig == null )
			{
				return false;
			}
			
			
			//属性不存在
			KeyValueVO keyValueVO = duanConfig.getAttrRange( attrType );
			
			if( keyValueVO == null )
			{
				return false;
			}
			
			return true;
		}
		
		/// <summary>
		/// Copies enhance into enhance_level and computes a refine level entry for each refine
		/// attribute. A new uid is stored as given. An existing one takes status, ids, enhance
		/// values, buffs, stones and his_enhance from info, and its refine lists only when info has
		/// refine attributes. Finally the worn pointer is set when status is 1.
		/// </summary>
		public void addWeapon( ClientWeapon info )
		{
			WeaponConfigData weaponConfig = 
				ConfigDataManagerCenter.getInstance().getData( (int)ConfigDataType.WEAPON , info.weaponid ) as WeaponConfigData;
			
			WeaponTempleteConfigData tmpConfig = CDMC.instance.getData( 
				(int)ConfigDataType.WEAPON_TEMPLETE , weaponConfig.getTemplete() ) as WeaponTempleteConfigData;
			
			info.enhance_level = info.enhance;
			
			// refine_attr_lv is appended to, so info is expected to arrive with it empty. Levels
			// are computed from the template's refine template id.
			foreach( AttrKeyValue kv in info.refine_attr	)	
			{
				int level = this.getWeapoonRefineAttrLevel( kv.key , kv.value , tmpConfig.getRefineTemplete()  );
				
				AttrKeyValue tmpKv = new AttrKeyValue();
				tmpKv.key = kv.key;
				tmpKv.value = level;
				
				info.refine_attr_lv.Add( tmpKv );
			}
			
			ClientWeapon oldInfo = getWeaponInfo( info.uniqueid );
			
			if( oldInfo == null )
			{
				this.m_weaponList[ info.uniqueid ] = info;
			}
			else
			{
				oldInfo.status = info.status;
				oldInfo.weaponid = info.weaponid;
				oldInfo.enhance = info.enhance;
				oldInfo.advanced = info.advanced;
				oldInfo.enhance_level = info.enhance_level;
				
				oldInfo.buffs.Clear();
				oldInfo.buffs.AddRange( info.buffs );
				
				oldInfo.vStone.Clear();
				oldInfo.vStone.AddRange( info.vStone );
				
				if( info.refine_attr.Count > 0 )	
				{
					oldInfo.refine_attr_lv.Clear();
					oldInfo.refine_attr_lv.AddRange( info.refine_attr_lv );
					
					oldInfo.refine_attr.Clear();
					oldInfo.refine_attr.AddRange( info.refine_attr );
				}
				
				oldInfo.his_enhance = info.his_enhance ;
			}

			// This records the stored weapon object. A weapon that is no longer worn is cleared
			// here.
			if( info.status == 1/*WEAPON_WEARED*/ )
			{
				m_curWearWeapon = getWeaponInfo( info.uniqueid );
			}
			else if( m_curWearWeapon != null && m_curWearWeapon.uniqueid == info.uniqueid )
			{
				m_curWearWeapon = null;
			}

		}
		
		/**
		 * 得到身上的武器
		 * */
		public ClientWeapon getCurEquipWeapon()
		{
			return m_curWearWeapon ;
		}
		
		/**
		 * 通过唯一ID获得武器信息
		 * */
		public ClientWeapon getWeaponInfo( string uniqueID  )
		{
			if( this.m_weaponList.ContainsKey( uniqueID ) )
			{
				return this.m_weaponList[ uniqueID ];
			}
			return null;
		}
		
		/**
		 * 获得全部武器信息
		 * */
		public  Dictionary<String , ClientWeapon> getWeaponList(  )
		{
			return m_weaponList;
		}

		/*
		 * 删除武器
		 * */
		public void deleteWeapon( string uniqueid )
		{
			if( m_weaponList.ContainsKey( uniqueid ) )
			{
				m_weaponList.Remove( uniqueid );
			}
		}

		/*
		 * 获得拥有的武器列表
		 * */
		public  List<ClientWeapon> getALLWeaponList(  )
		{
			// Copies all stored weapons into the shared scratch list, in dictionary enumeration
			// order.
			m_tempWeaponList.Clear();
			
			foreach( string uniqueid in m_weaponList.Keys )
			{
				ClientWeapon tmpInfo = m_weaponList[ uniqueid ];
				
				m_tempWeaponList.Add( tmpInfo );			
			}
			
			return m_tempWeaponList ;
		}
		
		
		/*
		 * 获取指定武器已培养过的数量
		 * */
		public int getLevelOrRankUpWeaponCount( int weaponID )
		{
			// Counts the non-worn weapons with this id that have any advance or enhance.
			int retCount = 0;
			
			foreach( ClientWeapon info in m_weaponList.Values )
			{
				if( info.status == 1 )
				{
					continue;
				}
				
				WeaponConfigData weaponConfig = 
					ConfigDataManagerCenter.getInstance().getData( (int)ConfigDataType.WEAPON , info.weaponid ) as WeaponConfigData;
				
				if( info.weaponid == weaponID )
				{
					if(	info.advanced > 0 || info.enhance > 0 )
					{
						retCount++;
					}
				}
			}
			
			return retCount ;
		}
		
		
		/*
		 * 获取指定武器的数量
		 * */
		public int getWeaponCount( int weaponID , bool unFoster = false )
		{
			// Counts the non-worn weapons with this id; with unFoster set, those with any advance
			// or enhance are left out.
			int retCount = 0;
			
			foreach( ClientWeapon info in m_weaponList.Values )
			{
				if( info.status == 1 )
				{
					continue;
				}
				
				if( unFoster )
				{
					WeaponConfigData weaponConfig = 
						ConfigDataManagerCenter.getInstance().getData( (int)ConfigDataType.WEAPON , info.weaponid ) as WeaponConfigData;
					
					if(	info.advanced > 0 || info.enhance > 0 )
					{
						continue;
					}
				}
				
				if( info.weaponid == weaponID )
				{
					retCount++;
				}
			}
			
			return retCount ;
		}
		
		/*
		 * 获取符合指定状态的武器
		 * */
		public  List<ClientWeapon> getWeaponListBy( kWeaponStatus status )
		{
			// Compares status with the enum's integer value and reuses the shared scratch list.
			m_tempWeaponList.Clear();
			
			foreach( string uniqueid in m_weaponList.Keys )
			{
				ClientWeapon tmpInfo = m_weaponList[ uniqueid ];
				
				if( tmpInfo.status == (int)status )
				{
					m_tempWeaponList.Add( tmpInfo );
				}
			}
			
			return m_tempWeaponList ;
		}

		/// <summary>
		/// Thresholds loaded from constant configs on the first getCanEatWeaponList call; -1 marks
		/// them as not loaded yet.
		/// </summary>
		private int m_TLNeedQuality = -1;
		private int m_TLNeedEnhanceLv = -1;
		private int m_TLNeedConsume = -1;
		
		/// <summary>
		/// Lists the non-worn weapons that may be consumed, and only while a weapon is worn. A
		/// weapon is excluded when its quality and enhance level both reach the loaded thresholds;
		/// otherwise it is included only if its config quality is at most 4. Returns the shared
		/// scratch list, which is empty when nothing is worn.
		/// </summary>
		public List<ClientWeapon> getCanEatWeaponList()
		{
			
			if( m_TLNeedEnhanceLv == -1 )
			{
				ConstConfigData configData = ConfigDataManagerCenter.getConstConfig( 108 ) ;
				ConstConfigData needConsumeConfig = ConfigDataManagerCenter.getConstConfig( 109 ) ;
				
				this.m_TLNeedQuality = configData.getValueBy(0) ;
				this.m_TLNeedEnhanceLv = configData.getValueBy(1) ;
				
				this.m_TLNeedConsume = needConsumeConfig.getValueBy(0) ;
				
			}
			
			m_tempWeaponList.Clear();
			
			if( m_curWearWeapon != null )
			{
				foreach( string uniqueid in m_weaponList.Keys )
				{
					ClientWeapon tmpInfo = m_weaponList[ uniqueid ];
					
					//身上已经装备的不能吞食
					
					if( tmpInfo.status == 1 /* weared */ )
					{
						continue;
					}
					WeaponConfigData config = ConfigDataManagerCenter.getInstance().getData( (int)ConfigDataType.WEAPON , tmpInfo.weaponid ) as WeaponConfigData;

					//吞噬条件
					int checkQuality = config.getQuality() ;
					
					int tmpEnhanceLevel = tmpInfo.enhance_level ;
					
					//不满足吞食条件
					if( checkQuality >= this.m_TLNeedQuality && tmpEnhanceLevel >= this.m_TLNeedEnhanceLv )
					{
						continue;
					}
					
					//吞噬条件，比传勋前的品阶要低
					if( config.getQuality() <= 4  )
					{
						m_tempWeaponList.Add( tmpInfo );
					}
				}
				
			}
			
			return m_tempWeaponList ;
		}

		// 判断当前神兵列表是否已满
		public bool isWeaponListFull()
		{
			// Full when the stored weapon count reaches the first value of the capacity constant;
			// never full when that config is missing.
			ConstConfigData configConst = ConfigDataManagerCenter.getConstConfig(72); 
			if (configConst != null)
			{
				return getWeaponList().Count >= configConst.getFirstIntValue();
			}
			return false;
		}

		// 判断当前神兵列表还可以容纳多少个神兵
		public int getWeaponListRestCount()
		{
			// Free capacity, clamped at 0 by Mathf.Max: capacity 50 with 52 weapons stored gives
			// 0. Returns 0 when the config is missing.
			ConstConfigData configConst = ConfigDataManagerCenter.getConstConfig(72); 
			if (configConst != null)
			{
				return Mathf.Max(0, configConst.getFirstIntValue() - getWeaponList().Count);
			}
			return 0;
		}

		#endregion
	}
}
