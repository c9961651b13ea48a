/*
 * Reads one item definition from XML using short attribute names, then derives a quality color and
 * a colored display name. The function type f decides how the fv value list is read. Several
 * getters read fixed fv positions or reuse the fs subtype under different meanings, and
 * FUN_TYPE_LS_STONE items expand fv into an attribute map. FUN_TYPE_WIPE_DOLL items also add their
 * id to the static wipeDollItems list, which stays across instances until clear is called. The
 * static range checks classify ids without needing any loaded record.
 */
using System.Collections.Generic;
using System.Security;
namespace CyviDor 
{
public class ItemConfigData : BaseXmlConfigData
{

		public static int GANG_GOLD_KEY=99;
		public const int ITEM_START_INDEX=1000;    //道具索引起始
		public const int ITEM_END_INDEX=400000;   //道具索引结束
		public const int ITEM_START2_INDEX=300001; //时装，一郎，二狼索引
		public const int ITEM_END2_INDEX=99999999;  

		public const int FUN_TYPE_NORMAL=1;
		public const int FUN_TYPE_DIAMOND=2;
		public const int FUN_TYPE_WEAPON_CHIP=3;
		public const int FUN_TYPE_AVATAR=4;
		public const int FUN_TYPE_WEAPON=5;
		public const int FUN_TYPE_DROPID=6;
		public const int FUN_TYPE_PET_STONE=7;
		public const int FUN_TYPE_BUFF=9;
		public const int FUN_TYPE_BUSINESS=10;
		public const int FUN_TYPE_PET=11;
		public const int FUN_TYPE_DIG=12;
		public const int FUN_TYPE_DECORATE=13;
		public const int FUN_TYPE_LS_STONE=14;
		public const int FUN_TYPE_DALL_DIG=15;
		public const int FUN_TYPE_WIPE_DOLL=16;
		public const int FUN_TYPE_REFINE_STONE=17;
		public const int FUN_TYPE_PICK_INDEX=18;
		public const int FUN_TYPE_TITLE=19;
		public const int FUN_TYPE_PET_FOOD=8;
		public const int FUN_TYPE_WUJIA=20;
		
		private string m_name;
		private string m_htmName;
		private string m_color;
		private string m_desc;
		private string m_propers;
		private int m_iconID;
		private int m_quality;
		private int m_soldCoin;
		private int m_useLv;
		private List<int> m_pathList;
		private int m_maxCount;
		private int m_funType;
		private List<int> m_funValueList;
		private Dictionary<int,int> m_lsAttrDic;

		private int m_composeConsume;
		private int m_funSubType;
		private int m_packType;
		private string m_Extra;
		private int m_taskItem;
		private int m_timeLimit;  //限时时间  null:永久生效，xx表示道具获明xx秒后失效
		private bool m_bCanUse;
		private bool m_bCanSend;

		private KeyValueVO m_keyvalue;


		public static List<int> wipeDollItems=new List<int>();

		public ItemConfigData (SecurityElement xmlObj) : base(xmlObj)
		{

		}

		/// <summary>
		/// True for 1000 to 400000 or for 300001 to 99999999. The two ranges overlap from 300001 to
		/// 400000, so 350000 already passes the first check, while 999 fails both.
		/// </summary>
		public static bool isItemRange(int key) //物品
		{
			if(key>=ITEM_START_INDEX && key<=ITEM_END_INDEX)
			{
				return true;
			}
			if(key>=ITEM_START2_INDEX && key<=ITEM_END2_INDEX) //时装
			{
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Accepts ids 2 to 200 inclusive; 1 and 201 return false.
		/// </summary>
		public static bool isNumRange(int key) //材料
		{
			if(key>=2 && key<=200)  //处理金币，元宝，绑元
			{
				return true;
			}
			return false;
		}

		
		override public void initData(SecurityElement xmlObj)
		{
			m_keyvalue=new KeyValueVO(0,0);
			m_id=int.Parse(xmlObj.Attribute("id"));
			
			m_name=xmlObj.Attribute("n");
			m_desc=xmlObj.Attribute("d");
			m_propers=xmlObj.Attribute("pp");
			m_iconID=int.Parse(xmlObj.Attribute("ii"));
			m_quality=int.Parse(xmlObj.Attribute("q"));
			m_soldCoin=int.Parse(xmlObj.Attribute("s"));
			m_useLv=int.Parse(xmlObj.Attribute("lv"));
			m_timeLimit=int.Parse(xmlObj.Attribute("tl"));
			// cu and cs are read as integers, and any value above zero sets canUse or canSend.
			m_bCanUse=false;
			int use=int.Parse(xmlObj.Attribute("cu"));
			if(use>0)
			{
				m_bCanUse=true;
			}
			m_bCanSend=false;
			int send=int.Parse(xmlObj.Attribute("cs"));
			if(send>0)
			{
				m_bCanSend=true;
			}
			
			m_pathList=new List<int>();
			string path=xmlObj.Attribute("pi");
			
			// An empty pi, or a lone "0", leaves the path list empty instead of being parsed.
			if(!path.Equals(string.Empty) && !path.Equals("0"))
			{
				ConfigDataUtility.parseMultiValueInt(path,ref m_pathList);
			}
			
			m_maxCount=int.Parse(xmlObj.Attribute("m"));
			m_funType=int.Parse(xmlObj.Attribute("f"));
			m_funValueList=new List<int>();
			ConfigDataUtility.parseMultiValueInt(xmlObj.Attribute("fv"), ref m_funValueList);
			m_lsAttrDic=new Dictionary<int, int>();
			if(m_funType==FUN_TYPE_LS_STONE)
			{
				// Values are read as key/value pairs, so parsed values 5, 10, 6 and 20 give {5:10,
				// 6:20}. The loop may run up to Count times but breaks once a pair would run past
				// the end, so an odd trailing value is dropped. A repeated key keeps the later
				// value.
				for(int i=0;i<m_funValueList.Count;i++)
				{
					int index1=i*2;
					int index2=index1+1;
					if(index1>=m_funValueList.Count || index2>=m_funValueList.Count)
					{
						break;
					}
					int key=m_funValueList[index1];
					int value=m_funValueList[index2];
					m_lsAttrDic[key]=value;
				}
			}

			m_composeConsume=int.Parse(xmlObj.Attribute("ccs"));
			m_funSubType=int.Parse(xmlObj.Attribute("fs"));
			m_packType=int.Parse(xmlObj.Attribute("p"));
			m_Extra=xmlObj.Attribute("e");
			m_taskItem=int.Parse(xmlObj.Attribute("iti"));
			
			
			m_color=QualityDefinePlugin.getQualityColorTap(m_quality);
			m_htmName=ConfigDataUtility.getColorText(m_name,m_color);


			// The id is appended on every initData, so loading the same item again without calling
			// clear adds it twice.
			if(m_funType==FUN_TYPE_WIPE_DOLL)
			{
				wipeDollItems.Add(m_id);
			}

		}

		public int getWeaponChipCanMergeWeaponItemID()
		{
			return m_funSubType;
		}

		public int getPetAddExp()
		{
			return m_funValueList[0];
		}
		public Dictionary<int,int> getLsAttrDic()
		{
			return m_lsAttrDic;
		}

		public int getAvatarAttrID()
		{
			return m_funValueList[0];
		}

		/// <summary>
		/// Parses e on every call and throws when e is not an integer.
		/// </summary>
		public int getExtra()
		{
			return int.Parse(m_Extra);
		}

		/// <summary>
		/// Reads fv[0], as do getPetAddExp, getAvatarAttrID and getDiamondLevel. Which meaning
		/// applies depends on the function type, and an empty fv list throws.
		/// </summary>
		public int getDecorateTemplete()
		{
			return getFunValueList()[0];
		}

		public int getDecorateTaoZhuangID()
		{
			return m_funSubType;
		}

		public int getPetAddExpIconNum()
		{
			return int.Parse(m_Extra);
		}

		public int getPetAddBaoShiDu()
		{
			return m_funValueList[1];
		}

		public int getPetAddAttriType()
		{
			return m_funSubType;
		}
		
		public bool canUse()
		{
			return m_bCanUse;
		}
		
		public bool canSend()
		{
			return m_bCanSend;
		}

		public int getFunSubType()
		{
			return m_funSubType;
		}

		public int getIconID()
		{
			return m_iconID;
		}

		public int getTimeLimit()
		{
			return m_timeLimit;
		}

		public int getDiamondLevel()
		{
			return m_funValueList[0];
		}

		public int getDiamondType()
		{
			return m_funSubType;
		}

		/// <summary>
		/// Refills and returns the single m_keyvalue object on every call, so all callers share
		/// that instance; the key is the fs subtype and the value is fv[1].
		/// </summary>
		public KeyValueVO getDiamondKeyValue()
		{
			m_keyvalue.m_key=getDiamondType();
			m_keyvalue.m_value=getDiamondAddValue();
			return m_keyvalue;
		}

		public int getDiamondAddValue()
		{
			return m_funValueList[1];
		}

		public int getDiamondComposeConsume()
		{
			return m_composeConsume;
		}

		public int getPackType()
		{
			return m_packType;
		}

		public int getID()
		{
			return m_id;

		}

		public string getName()
		{
			return m_name;
		}

		public string getHtmlName(int rank=1)
		{
			if(getFuncType()==ItemConfigData.FUN_TYPE_PET)
			{
				return getPetHtmlName(rank);
			}
			return m_htmName;
		}

		public string getPetHtmlName(int rank=1)
		{
			return m_htmName;
		}

		/// <summary>
		/// Builds a new colored string on each call from m_name and m_color, the same inputs
		/// initData used for m_htmName.
		/// </summary>
		public string getNameWithQulityColor()
		{
			return ConfigDataUtility.getColorText(m_name,m_color);
		}

		public string getDesc()
		{
			return m_desc;
		}

		public string getPurpose()
		{
			return m_propers;
		}
		
		public int getQuality()
		{
			return m_quality;
		}
		
		public int getSoldCoin()
		{
			return m_soldCoin;
		}

		public int getUseLv()
		{
			return m_useLv;
		}

		public List<int> getPathList()
		{
			return m_pathList;
		}
		
		public int getMaxCount()
		{
			return m_maxCount;
		}
		
		public int getFuncType()
		{
			return m_funType;
		}

		public List<int> getFunValueList()
		{
			return m_funValueList;
		}
		
		public int getTaskItem()
		{
			return m_taskItem;
		}

		/// <summary>
		/// Empties the shared wipeDollItems list; call it before reloading item data so ids are not
		/// added twice.
		/// </summary>
		public static void clear()
		{
			wipeDollItems.Clear();
		}

}
}
