/*
 * Parses one XML row of a carrier model table into movement, tilt, collision box,
 * special-attribute and parkour gear settings, and exposes them through getters.
 * CarrierParkourGearsVO holds one gear: its position, speed, camera distance and tilt values, plus
 * keep and cooldown times that only the acceleration gear fills. initData reads scalar attributes
 * first, then the spe_attr list into a four-slot array indexed by type minus one, then size,
 * gears, acc_gears and parkour_size as float lists whose missing trailing entries leave defaults.
 * Gear getters return 0 for an out-of-range index or an absent acceleration gear instead of
 * throwing.
 */
using System;
using System.Security;
using System.Collections.Generic;
using UnityEngine;

namespace CyviDor
{
	/// <summary>
	/// One speed gear; index is its position in the gear list, and for the acceleration gear it
	/// equals the normal gear count.
	/// </summary>
	public class CarrierParkourGearsVO
	{
		public int index;

		public float speed;
		public float cameraDistance;

		public float tilt;
		public float tiltSpeed;
		public float tiltResume;

		public float keepTime;
		public float cdTime;

		public bool isAccGears;
	}
}

namespace CyviDor
{
	// 解读战船的相关表
	public class BoatModelConfigData : BaseXmlConfigData
	{
		/// <summary>
		/// Carrier kinds matched against the type attribute that getType returns.
		/// </summary>
		public const int TYPE_BOAT_STORY = 1;//1 剧情类 2 常规添加 
		public const int TYPE_BOAT_COMMON = 2;
		public const int TYPE_CAR = 3;
		public const int TYPE_AIRSHIP = 4;

		/// <summary>
		/// Special-attribute types; each is a key in spe_attr and, minus one, its slot in
		/// m_speList.
		/// </summary>
		public const int SPE_SPPED = 1;
		public const int SPE_VOLUME = 2;
		public const int SPE_RADIA = 3;
		public const int SPE_NAILI = 4;

		/// <summary>
		/// Length of m_speList; spe_attr keys outside 1 to 4 are dropped while parsing.
		/// </summary>
		public const int SPE_TOTAL_COUNT = 4;
		
		private int m_itemID;
		private int m_boatActiveID;

		private int m_copyID;
		private int m_gangGold;
		private List<int> m_dropid;

		private int m_buyGold;
		private string m_modelName;
		private int m_maxLevel;

		/// <summary>
		/// Both components are set from the speed special attribute; the vector stays zero when
		/// spe_attr has no type 1 entry.
		/// </summary>
		private Vector2 m_speed;
		private int m_modelID;

		private float m_accTime;
	    private float m_rotSpeedMove;
	    private float m_rotSpeedKeep;
		
		private Vector2 m_size = Vector2.zero;
		private Vector2 m_offset = Vector2.zero;
		/// <summary>
		/// Radius special attribute scaled by 0.01, so 25 becomes 0.25.
		/// </summary>
		private float m_fieldAddition;

		private float m_tilt;
		private float m_tilt_speed;
		private float m_tilt_resume;

		private float m_plusAccSpeed;
		private float m_minusAccSpeed;
		private float m_parkourRotSpeedMove;
		private float m_parkourRotSpeedAcc;
		private float m_reboundRate;
		private List<CarrierParkourGearsVO> m_gearsList;
		private CarrierParkourGearsVO m_accGears;

		private float m_cameraSpeed;

		private Vector2 m_parkourSize = Vector2.zero;
		private Vector2 m_parkourOffset = Vector2.zero;
		private float m_parkourForwardAngle;
		private int m_type;
		
		/// <summary>
		/// Slot i holds the entry whose key is i+1; slots for types absent from spe_attr stay null.
		/// </summary>
		private KeyValueVO[] m_speList;

		public BoatModelConfigData(SecurityElement xmlObj) : base(xmlObj)
		{
		}
		
		public override void initData(SecurityElement xmlObj)
		{
			// int.Parse throws on a missing or non-numeric id.
			m_id = int.Parse(xmlObj.Attribute("id"));

			m_itemID = ConfigDataUtility.getIntXmlAttribute(xmlObj,"item_id");
			m_boatActiveID = ConfigDataUtility.getIntXmlAttribute(xmlObj,"active");

			m_copyID = ConfigDataUtility.getIntXmlAttribute(xmlObj,"copy_id");
			// gang_fund backs getGangGold while gang_gold backs getNeedGold; they are separate
			// attributes.
			m_gangGold = ConfigDataUtility.getIntXmlAttribute(xmlObj,"gang_fund");
			m_dropid = new List<int>();
			// travel_drop may hold several drop ids, and getDropID returns them all as one list.
			string dropStr = xmlObj.Attribute("travel_drop");
			ConfigDataUtility.parseMultiValueInt(dropStr,ref m_dropid);

			// max_level and gang_gold are read with int.Parse, so these attributes must be present
			// and numeric.
			m_maxLevel = int.Parse(xmlObj.Attribute("max_level"));

			m_buyGold = int.Parse(xmlObj.Attribute("gang_gold"));
			m_modelName = xmlObj.Attribute("name");

			m_modelID = ConfigDataUtility.getIntXmlAttribute(xmlObj,"model_id");

			// ------------- 战船参数 --------------
			m_accTime = ConfigDataUtility.getFloatXmlAttribute(xmlObj,"acc_time");
			m_rotSpeedMove = ConfigDataUtility.getFloatXmlAttribute(xmlObj,"rot_speed_move");
			m_rotSpeedKeep = ConfigDataUtility.getFloatXmlAttribute(xmlObj,"rot_speed_keep");
			m_type = ConfigDataUtility.getIntXmlAttribute(xmlObj,"type");
			m_tilt = ConfigDataUtility.getFloatXmlAttribute(xmlObj,"tilt");
			m_tilt_speed = ConfigDataUtility.getFloatXmlAttribute(xmlObj,"tilt_speed");
			m_tilt_resume = ConfigDataUtility.getFloatXmlAttribute(xmlObj,"tilt_resume");

			// ------------- 专属属性 --------------
			m_speList = new KeyValueVO[SPE_TOTAL_COUNT];
			
			List<string> speStr = new List<string>();
			ConfigDataUtility.parseMultiValue(xmlObj.Attribute("spe_attr"), ref speStr);
			foreach (string item in speStr)
			{
				KeyValueVO vo = new KeyValueVO(0, 0);
				// Each entry is parsed with setThreeKeyValue; only m_key and m_value are read
				// below.
				vo.setThreeKeyValue(item, '|');
				if (vo.m_key > 0 && vo.m_key <= BoatModelConfigData.SPE_TOTAL_COUNT) 
				{
					// A later entry with the same key overwrites the earlier slot.
					m_speList[vo.m_key - 1] = vo;
					
					if (vo.m_key == BoatModelConfigData.SPE_SPPED)
					{
						// A speed entry with value 8 gives m_speed (8, 8).
						m_speed = new Vector2(vo.m_value,vo.m_value);					
					}
					else if (vo.m_key == BoatModelConfigData.SPE_RADIA)
					{
						m_fieldAddition = vo.m_value * 0.01f;
					}
				}
			}
			
			// The size list fills m_size x and y from entries 0 and 1 and m_offset from entries 2
			// and 3, so a two-entry list leaves the offset at zero.
			List<float> speedList = new List<float>();
			ConfigDataUtility.parseMultiKeyFloat(xmlObj.Attribute("size"),ref speedList);
			
			if (speedList.Count > 0)
				m_size.x = speedList[0];
			if (speedList.Count > 1)
				m_size.y = speedList[1];
			if (speedList.Count > 2)
				m_offset.x = speedList[2];
			if (speedList.Count > 3)
				m_offset.y = speedList[3];

			m_plusAccSpeed = ConfigDataUtility.getFloatXmlAttribute(xmlObj,"plus_acc");
			m_minusAccSpeed = ConfigDataUtility.getFloatXmlAttribute(xmlObj,"minus_acc");
			m_parkourRotSpeedMove = ConfigDataUtility.getFloatXmlAttribute(xmlObj,"parkour_rot_speed");
			m_parkourRotSpeedAcc = ConfigDataUtility.getFloatXmlAttribute(xmlObj,"parkour_rot_acc");
			// rebound_rate is an integer percentage scaled by 0.01, so 30 becomes 0.3f.
			m_reboundRate = ConfigDataUtility.getIntXmlAttribute(xmlObj,"rebound_rate") * 0.01f;

			m_gearsList = new List<CarrierParkourGearsVO> ();
			string strGears = xmlObj.Attribute("gears");
			// Without a gears attribute the list stays empty and getGearsCount returns 0.
			if(string.IsNullOrEmpty(strGears)==false)
			{
				speStr = new List<string> ();
				ConfigDataUtility.parseMultiValue (strGears, ref speStr);

				int dataLen = speStr.Count;
				speedList = null;
				CarrierParkourGearsVO vo = null;
				// index counts only stored gears, so skipped empty pieces or empty float lists
				// leave no gaps; pieces a, empty, b get indexes 0 and 1.
				int index = 0;
				for(int i=0;i<dataLen;i++)
				{
					if(string.IsNullOrEmpty(speStr[i])==true)
					{
						continue;
					}

					speedList = new List<float> ();
					ConfigDataUtility.parseMultiKeyFloat (speStr [i], ref speedList);
					
					// Per gear, the entries are speed, camera distance, tilt, tilt speed and tilt
					// resume; missing trailing entries stay 0.
					if(speedList.Count>0)
					{
						vo = new CarrierParkourGearsVO();
						vo.index = index;
						vo.speed = speedList[0];

						if(speedList.Count>1)
						{
							vo.cameraDistance = speedList[1];
						}
						
						if(speedList.Count>2)
						{
							vo.tilt = speedList[2];
						}
						
						if(speedList.Count>3)
						{
							vo.tiltSpeed = speedList[3];
						}
						
						if(speedList.Count>4)
						{
							vo.tiltResume = speedList[4];
						}

						m_gearsList.Add(vo);
						index++;
					}
				}
			}

			strGears = xmlObj.Attribute("acc_gears");
			if(string.IsNullOrEmpty(strGears)==false)
			{
				speedList = new List<float> ();
				ConfigDataUtility.parseMultiKeyFloat (strGears, ref speedList);

				// The acceleration gear uses a different order: speed, keep time, cooldown, camera
				// distance, tilt, tilt speed, tilt resume. With no acc_gears, or no numbers in it,
				// m_accGears stays null and hasAccGears returns false.
				if(speedList.Count>0)
				{
					m_accGears = new CarrierParkourGearsVO();
					// Numbered right after the normal gears, so three gears put the acceleration
					// gear at index 3; getGearsVO does not return it.
					m_accGears.index = m_gearsList.Count;
					m_accGears.speed = speedList[0];
					
					if(speedList.Count>1)
					{
						m_accGears.keepTime = speedList[1];
					}
					
					if(speedList.Count>2)
					{
						m_accGears.cdTime = speedList[2];
					}
					
					if(speedList.Count>3)
					{
						m_accGears.cameraDistance = speedList[3];
					}
					
					if(speedList.Count>4)
					{
						m_accGears.tilt = speedList[4];
					}
					
					if(speedList.Count>5)
					{
						m_accGears.tiltSpeed = speedList[5];
					}
					
					if(speedList.Count>6)
					{
						m_accGears.tiltResume = speedList[6];
					}
				}
			}

			m_cameraSpeed = ConfigDataUtility.getFloatXmlAttribute(xmlObj,"cam_speed");

			// parkour_size adds a fifth entry, the forward angle, after the box size and offset.
			speedList = new List<float> ();
			ConfigDataUtility.parseMultiKeyFloat(xmlObj.Attribute("parkour_size"),ref speedList);
			
			if (speedList.Count > 0)
				m_parkourSize.x = speedList[0];
			if (speedList.Count > 1)
				m_parkourSize.y = speedList[1];
			if (speedList.Count > 2)
				m_parkourOffset.x = speedList[2];
			if (speedList.Count > 3)
				m_parkourOffset.y = speedList[3];
			if (speedList.Count > 4)
				m_parkourForwardAngle = speedList[4];
		}

		//------------------- 属性函数列表 -------------------
		public KeyValueVO getSpeAttrBy(int speType)
		{
			// Returns null for a type outside 1 to 4, and also for a valid type that is absent
			// from spe_attr.
			if (speType > 0 && speType <= BoatModelConfigData.SPE_TOTAL_COUNT)
				return m_speList[speType - 1];
			return null;
		}
		
		public int getModel()
		{
			return m_modelID;
		}

		public Vector2 getSpeed()
		{
			return m_speed;
		}
		
		public int getItemID()
		{
			return m_itemID;
		}
		
		public int getBoatActiveID()
		{
			return m_boatActiveID;
		}
		
		public int getCopyID()
		{
			return m_copyID;
		}
		
		public int getGangGold()
		{
			return m_gangGold;
		}
		
		/// <summary>
		/// Returns the stored list itself, so a caller's changes alter this config row.
		/// </summary>
		public List<int> getDropID()
		{
			return m_dropid;
		}

		public int getNeedGold()
		{
			return m_buyGold;
		}
		public int getMaxLevel()
		{
			return m_maxLevel;
		}
		
		public string getName()
		{
			return m_modelName;
		}
		
		public float getAccTime() 
		{
			return m_accTime;
		}
			
		public float getRotSpeedMove() 
		{
			return m_rotSpeedMove;
		}
		
		public float getRotSpeedKeep() 
		{
			return m_rotSpeedKeep;
		}
		
		public int getType()
		{
			return m_type;
		}
		
		public float getFieldAddition()
		{
			return m_fieldAddition;
		}
		
		public float getTilt() 
		{
			return m_tilt;
		}
		public float getTiltSpeed()
		{
			return m_tilt_speed;
		}
		public float getTiltResume()
		{
			return m_tilt_resume;
		}

		public Vector2 getSize()
		{
			return m_size;
		}
		public Vector2 getOffset()
		{
			return m_offset;
		}

		public float getPlusAccSpeed()
		{
			return m_plusAccSpeed;
		}

		public float getMinusAccSpeed()
		{
			return m_minusAccSpeed;
		}

		public float getParkourRotSpeedMove()
		{
			return m_parkourRotSpeedMove;
		}
		public float getParkourRotSpeedAcc()
		{
			return m_parkourRotSpeedAcc;
		}

		public float getReboundRate()
		{
			return m_reboundRate;
		}

		public int getGearsCount()
		{
			return m_gearsList.Count;
		}

		public bool hasAccGears()
		{
			return m_accGears!=null;
		}

		/// <summary>
		/// Returns the stored list itself; adding or removing gears changes getGearsCount and the
		/// index bounds of every gear getter.
		/// </summary>
		public List<CarrierParkourGearsVO> getGearsVOList()
		{
			return m_gearsList;
		}

		public CarrierParkourGearsVO getGearsVO(int gearsIndex)
		{
			// This bounds check lets the per-gear getters return 0 instead of throwing.
			if(gearsIndex<0 || gearsIndex>=m_gearsList.Count)
			{
				return null;
			}

			return m_gearsList[gearsIndex];
		}

		public float getGearsSpeed(int gearsIndex)
		{
			if(getGearsVO(gearsIndex)!=null)
			{
				return getGearsVO(gearsIndex).speed;
			}

			return 0;
		}

		public float getGearsCameraDistance(int gearsIndex)
		{
			if(getGearsVO(gearsIndex)!=null)
			{
				return getGearsVO(gearsIndex).cameraDistance;
			}
			
			return 0;
		}

		/// <summary>
		/// A single camera speed read from cam_speed and shared by all gears, so it takes no index.
		/// </summary>
		public float getGearsCameraSpeed()
		{
			return m_cameraSpeed;
		}

		public float getGearsTilt(int gearsIndex)
		{
			if(getGearsVO(gearsIndex)!=null)
			{
				return getGearsVO(gearsIndex).tilt;
			}
			
			return 0;
		}

		public float getGearsTiltSpeed(int gearsIndex)
		{
			if(getGearsVO(gearsIndex)!=null)
			{
				return getGearsVO(gearsIndex).tiltSpeed;
			}
			
			return 0;
		}

		public float getGearsTiltResume(int gearsIndex)
		{
			if(getGearsVO(gearsIndex)!=null)
			{
				return getGearsVO(gearsIndex).tiltResume;
			}
			
			return 0;
		}

		public CarrierParkourGearsVO getAccGearsVO()
		{
			return m_accGears;
		}

		public float getAccGearsSpeed()
		{
			// Acceleration getters return 0 when acc_gears was absent; use hasAccGears to tell
			// that apart from a configured 0.
			if(m_accGears!=null)
			{
				return m_accGears.speed;
			}
			
			return 0;
		}
		
		public float getAccGearsCameraDistance()
		{
			if(m_accGears!=null)
			{
				return m_accGears.cameraDistance;
			}
			
			return 0;
		}

		public float getAccGearsKeepTime()
		{
			if(m_accGears!=null)
			{
				return m_accGears.keepTime;
			}
			
			return 0;
		}

		public float getAccGearsCDTime()
		{
			if(m_accGears!=null)
			{
				return m_accGears.cdTime;
			}
			
			return 0;
		}

		public float getAccGearsTilt()
		{
			if(m_accGears!=null)
			{
				return m_accGears.tilt;
			}
			
			return 0;
		}
		
		public float getAccGearsTiltSpeed()
		{
			if(m_accGears!=null)
			{
				return m_accGears.tiltSpeed;
			}
			
			return 0;
		}
		
		public float getAccGearsTiltResume()
		{
			if(m_accGears!=null)
			{
				return m_accGears.tiltResume;
			}
			
			return 0;
		}
		 
		public Vector2 getParkourSize()
		{
			return m_parkourSize;
		}

		public Vector2 getParkourOffset()
		{
			return m_parkourOffset;
		}

		public float getParkourForwardAngle()
		{
			return m_parkourForwardAngle;
		}
	}
}
