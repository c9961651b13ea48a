/*
 * Static helpers that turn config-table text and XML attributes into typed values, and format
 * numbers for display. Text fields are cut on four separator characters. The parse* methods return
 * early on null or empty text, then hand the work to the split* wrappers, which call CUtility. The
 * vector, point, range and rectangle parsers read numbers through the '|'-based Lite path and fill
 * missing trailing components from the one before. The XML getters fall back to an empty string,
 * zero or false instead of throwing, and the addKeyValueToDict overloads sum values into a
 * caller's dictionary by key.
 */
using System;
using System.Collections.Generic;
using System.Security;
using UnityEngine;
using com.bridano.v2.character;
using com.bridano.v2.quest;
namespace CyviDor
{
	/**
	 * Config配置表数据处理工具
	 * *,:分割符
	 */
	public class ConfigDataUtility
	{
		/// <summary>
		/// Separator between the entries of a list, the ',' in "1|2,3|4".
		/// </summary>
		public const char MULTI_VALUE_SPLIT = ',';
		/// <summary>
		/// Separator inside one entry, the '|' in "1|2". It is also the separator the vector and
		/// point parsers use when none is given.
		/// </summary>
		public const char MULTI_KEY_SPLIT = '|';
		public const char MULTI_SECTION_SPLIT = '*';//禁止 | ,
		public const char KEY_VALUE_SPLIT = ':';

		public ConfigDataUtility ()
		{
		}

		public static string getZoneName(int zoneID)
		{
			return StringUtils.combine("S",zoneID);
		}

		/// <summary>
		/// The default times of 1 and param of 0 are copied into the request as given.
		/// </summary>
		public static MessageConjureRequest getUseMagicMsg(int mgid, int times = 1, int param = 0)
		{
			MessageConjureRequest msg = new MessageConjureRequest();
			msg.magicId = mgid;
			msg.times = times;
			msg.param = param;
			return msg;
		}

		public static string getPercentStr(int totle,int cur)
		{
			// The float cast keeps the fraction: cur 1 of totle 3 gives 33.33..., which "f1" shows
			// as "33.3%". Results above 100 are capped, so 150 of 100 shows "100.0%".
			float percent = ((float)cur / totle) * 100;
			if (percent > 100)
			{
				percent = 100;
			}
			string value = percent.ToString("f1");
			string per = StringUtils.combine(value,"%");
			return per;
		}
		public static string getPercentStrInt(int totle, int cur)
		{
			float percent = ((float)cur / totle) * 100;
			if (percent > 100)
			{
				percent = 100;
			}
			// The int cast truncates rather than rounds: 2 of 3 is 66.67, shown as "66%".
			int wholePercent = (int)percent;
			return StringUtils.combine(wholePercent.ToString(), "%");
		}
		public static Color getTextRGBColor(float r,float g,float b)
		{
			// Takes 0–255 channel values and scales them to Unity's 0–1 range, so 255 becomes 1.0.
			// This Color constructor leaves alpha at 1.
			return new Color(r / 255,g / 255,b / 255);
		}

		public static Color32 getTextRGBColor32(byte r, byte g, byte b,byte alpha)
		{
			return new Color32(r , g, b,alpha);
		}

		//构建任务
		public static QuestInfoBase initTaskInfo(int taskId,int state)
		{
			QuestInfoBase task = new QuestInfoBase();
			task.questid = taskId;
			task.status = state;
			return task;
		}
		//创建位置动画对象
		public static TweenPosition createTweenPos(GameObject obj,float duration,Vector3 from,Vector3 to)
		{
			// Adds a new component to obj on every call. The tween is returned disabled, so it
			// only runs once the caller enables it, and it moves in world space from 'from' to
			// 'to'.
			TweenPosition pos = obj.AddComponent<TweenPosition>();
			pos.style = UITweener.Style.Once;
			pos.method = UITweener.Method.EaseInOut;
			pos.duration = 0.5f;
			pos.enabled = false;
			pos.from = from;
			pos.to = to;
			pos.worldSpace = true;
			return pos;
		}

		public static string getPkAttrValueStrWithouTitle(int key, int value, string baoliuxiaoshu = "f1")
		{
			string plus = StringUtils.combine("+");
			// Percent-type attributes store hundredths: value 1250 becomes 12.5, which the default
			// "f1" format shows as "12.5%". Other attributes print the raw integer, so 1250 stays
			// "1250".
			bool isPercent = isPercentShowAttr(key);
			string valueStr = string.Empty;
			if (isPercent)
			{
				float pct = (float)value / 100;
				string pctVal = pct.ToString(baoliuxiaoshu);
				valueStr = StringUtils.combine(pctVal, "%");
			}
			else {
				valueStr = value.ToString();
			}
			return valueStr;
		}

		public static bool isShowNumValue(int numType)
		{
			// True only for the ids listed here; every other value gives false.
			if (numType == 2 ||
				 numType == 8 ||
				  numType == 9 ||
				   numType == 11 ||
					numType == 12 ||
					 numType == 13 ||
					  numType == 15 ||
					   numType == 16 ||
						numType == 20 ||
						 numType == 21 ||
						 numType == 24 ||
						 numType == 23 ||
						 numType == 24 ||
						 numType == 25 ||
						 numType == 26 ||
						 numType == 28 ||
						 numType == 29 ||
						 numType == 30 ||
						 numType == 33 ||
						 numType == 34 ||
						 numType == 35 ||
						 numType == 36 ||
						 numType == 100 ||
						 numType == 38)
			{
				return true;
			}
			return false;
		}

		public static bool isPercentShowAttr(int attrType)
		{
			// Percent display applies to types 18–21 and 31–38, with both ranges inclusive.
			if (attrType >= 31 && attrType <= 38)
			{
				return true;
			}
			if (attrType >= 18 && attrType <= 21)//18 爆伤率  20 免伤  21 活力
			{
				return true;
			}
			return false;
		}

		public static int getAttrTypeBy(int attrPercentType)
		{
			// Maps the percent types 31–38 onto 1–8 by taking the remainder after 30, so 33 gives
			// 3. Anything outside that range gives 0.
			if (attrPercentType >= 31 && attrPercentType <= 38)
			{
				int type = attrPercentType % 30;
				return type;
			}
			return 0;
		}

		/**
		 * 三位数数字 （格式化出的3位数显示为00X ，0XX 或XXX）
		 */
		public static string getThreeNumStr(int num)
		{
			// Pads to three digits: 7 gives "007", 42 gives "042", and 100 or more is returned as
			// is.
			if (num < 10)
			{
				return StringUtils.combine("00", num);
			}
			else if (num >= 10 && num < 100)
			{
				return StringUtils.combine("0", num);
			}
			return num.ToString();
		}
		public static string getColorText(string text, string color)
		{
			// color is inserted verbatim before the text and "[-]" after it, so the caller
			// supplies the complete opening tag.
			return StringUtils.combine(color,text,"[-]");
		}
		public static string getBoldText(string text)
		{
			return StringUtils.combine("[b]",text,"[-]");
		}

		/**
		 * 计算总页数
		 * @param itemNum-item总数
		 * @param perpageCount-每页项总数
		 */
		public static int computeTotlePage(int itemNum, int perpageCount)
		{
			// A count at or below one page, zero items included, gives 1. Otherwise a partial last
			// page adds one: 25 items at 10 per page is 2 full pages plus a remainder of 5, so 3.
			int totlePage = 1;
			if (itemNum <= perpageCount)
			{
				totlePage = 1;
			}
			else {
				int m_remainItem = itemNum % perpageCount;//剩余项
				int pageCount = itemNum / perpageCount;
				if (m_remainItem > 0)
				{
					totlePage = pageCount + 1;
				}
				else {
					totlePage = pageCount;
				}
			}
			return totlePage;
		}

		//-------------------------------解析------------------------

		public static void parseMultiValue(string content, ref List<string> resultList)
		{
			// Null or empty content returns before splitting and leaves resultList exactly as it
			// was; the other parseMulti* methods below guard the same way.
			if (content == null || content.Length <= 0)
			{
				return;
			}
			split(content, MULTI_VALUE_SPLIT, ref resultList);
		}
		public static void parseMultiKey(string content, ref List<string> resultList)
		{
			if (content == null || content.Length <= 0)
			{
				return;
			}
			split(content, MULTI_KEY_SPLIT, ref resultList);
		}
		public static void parseMultiSection(string content, ref List<string> resultList)
		{
			if (content == null || content.Length <= 0)
			{
				return;
			}
			split(content, MULTI_SECTION_SPLIT, ref resultList);
		}
		public static void parseMultiValueFloat(string content, ref List<float> resultList)
		{
			if (content == null || content.Length <= 0)
			{
				return;
			}
			splitNumber(content, MULTI_VALUE_SPLIT, ref resultList);
		}
		public static void parseMultiKeyFloat(string content, ref List<float> resultList)
		{
			if (content == null || content.Length <= 0)
			{
				return;
			}
			splitNumber(content, MULTI_KEY_SPLIT, ref resultList);
		}

		/// <summary>
		/// Same guard, but it splits through CUtility's Lite float parser, which the vector and
		/// point parsers below rely on.
		/// </summary>
		public static void parseMultiKeyFloatLite(string content, ref List<float> resultList)
		{
			if (content == null || content.Length <= 0)
			{
				return;
			}
			splitNumberLite(content, MULTI_KEY_SPLIT, ref resultList);
		}

		public static void parseMultiSectionFloat(string content, ref List<float> resultList)
		{
			if (content == null || content.Length <= 0)
			{
				return;
			}
			splitNumber(content, MULTI_SECTION_SPLIT, ref resultList);
		}
		public static void parseMultiValueInt(string content, ref List<int> resultList)
		{
			parseMultiValueInt(content, MULTI_VALUE_SPLIT, ref resultList);
		}
		/// <summary>
		/// This overload lets the caller choose the separator; the one above passes ','.
		/// </summary>
		public static void parseMultiValueInt(string content,char pattern, ref List<int> resultList)
		{
			if (content == null || content.Length <= 0)
			{
				return;
			}
			splitInt(content, pattern, ref resultList);
		}
		public static void parseMultiKeyInt(string content, ref List<int> resultList)
		{
			if (content == null || content.Length <= 0)
			{
				return;
			}
			splitInt(content, MULTI_KEY_SPLIT, ref resultList);
		}
		public static void parseMultiSectionInt(string content, ref List<int> resultList)
		{
			if (content == null || content.Length <= 0)
			{
				return;
			}
			splitInt(content, MULTI_SECTION_SPLIT, ref resultList);
		}

		public static void parsePoint(string content, ref Vector2 result)
		{
			// With no numbers parsed, result keeps its previous x and y.
			List<float> tmpResultList = new List<float>();
			parseMultiKeyFloatLite(content, ref tmpResultList);
			if (tmpResultList.Count > 0)
			{
				result.x = tmpResultList[0];
				// A single number fills both axes: "4" gives (4, 4), and "4|6" gives (4, 6).
				result.y = tmpResultList.Count <= 1 ? tmpResultList[0] : tmpResultList[1];
			}
		}

		public static void parsePoint4(string content, ref Point4 result)
		{
			List<float> tmpResultList = new List<float>();
			parseMultiKeyFloatLite(content, ref tmpResultList);
			if (tmpResultList.Count > 0)
			{
				// Values are truncated to int. Each missing side copies the one before it, in
				// left, right, top, bottom order: "2|5" gives left 2, right 5, top 5, bottom 5.
				result.left = (int)tmpResultList[0];
				result.right = (int)(tmpResultList.Count <= 1 ? tmpResultList[0] : tmpResultList[1]);
				result.top = tmpResultList.Count <= 2 ? result.right : (int)tmpResultList[2];
				result.bottom = tmpResultList.Count <= 3 ? result.top : (int)tmpResultList[3];
			}
		}

		public static bool parseVector4(string content, ref Vector4 result)
		{
			List<float> tmpResultList = new List<float>();
			parseMultiKeyFloatLite(content, ref tmpResultList);
			// Returns false without touching result when nothing parses, and true otherwise. For
			// example, "1|2" fills x 1, y 2, z 2, w 2.
			if (tmpResultList.Count > 0)
			{
				result.x = tmpResultList[0];
				result.y = tmpResultList.Count <= 1 ? tmpResultList[0] : tmpResultList[1];
				result.z = tmpResultList.Count <= 2 ? result.y : tmpResultList[2];
				result.w = tmpResultList.Count <= 3 ? result.z : tmpResultList[3];
				return true;
			}
			return false;
		}

		public static bool parseVector4(string content,ref Vector4 result,char split)
		{
			List<float> tmpResultList = new List<float>();
			// Same filling rules as above, but with a caller-chosen separator and no null or empty
			// check of its own before CUtility is called.
			splitNumberLite(content, split, ref tmpResultList);
			if (tmpResultList.Count > 0)
			{
				result.x = tmpResultList[0];
				result.y = tmpResultList.Count <= 1 ? tmpResultList[0] : tmpResultList[1];
				result.z = tmpResultList.Count <= 2 ? result.y : tmpResultList[2];
				result.w = tmpResultList.Count <= 3 ? result.z : tmpResultList[3];
				return true;
			}

			return false;
		}
		public static void parseVector3(string content, ref Vector3 result)
		{
			List<float> tmpResultList = new List<float>();
			parseMultiKeyFloatLite(content, ref tmpResultList);
			if (tmpResultList.Count > 0)
			{
				// "7" gives (7, 7, 7); "1|2" gives (1, 2, 2).
				result.x = tmpResultList[0];
				result.y = tmpResultList.Count <= 1 ? tmpResultList[0] : tmpResultList[1];
				result.z = tmpResultList.Count <= 2 ? result.y : tmpResultList[2];
			}
		}
		public static void parseVector3(string content, ref Vector3 result, char split)
		{
			List<float> tmpResultList = new List<float>();
			splitNumberLite(content, split, ref tmpResultList);
			if (tmpResultList.Count > 0)
			{
				result.x = tmpResultList[0];
				result.y = tmpResultList.Count <= 1 ? tmpResultList[0] : tmpResultList[1];
				result.z = tmpResultList.Count <= 2 ? result.y : tmpResultList[2];
			}
		}
		public static void parseVector3List(string content, List<Vector3> results)
		{
			if (string.IsNullOrEmpty(content))
			{
				return;
			}
			// Points are separated by ',' and each point's components by '|'. So "1|2|3,4" adds
			// (1,2,3) and (4,4,4), and entries that yield no numbers add nothing.
			string[] array = content.Split(',');
			if (array != null && array.Length > 0)
			{
				List<float> tmpResultList = new List<float>();
				Vector3 temPoint = Vector3.zero;
				int length = array.Length;
				for(int i=0;i<length;i++)
				{
					// The buffer is cleared for each entry so one point's numbers never carry into
					// the next. Vector3 is a struct, so Add stores a copy and reusing temPoint
					// does not alter earlier points.
					tmpResultList.Clear();
					parseMultiKeyFloatLite(array[i], ref tmpResultList);
					if (tmpResultList.Count > 0)
					{
						temPoint.Set(0,0,0);
						temPoint.x = tmpResultList[0];
						temPoint.y = tmpResultList.Count <= 1 ? temPoint.x : tmpResultList[1];
						temPoint.z = tmpResultList.Count <= 2 ? temPoint.y : tmpResultList[2];
						results.Add(temPoint);
					}
				}
			}
		}
		public static void parseVector2(string content, ref Vector2 result)
		{
			List<float> tmpResultList = new List<float>();
			parseMultiKeyFloatLite(content, ref tmpResultList);
			if (tmpResultList.Count > 0)
			{
				result.x = tmpResultList[0];
				result.y = tmpResultList.Count <= 1 ? tmpResultList[0] : tmpResultList[1];
			}
		}

		public static void parseVector2(string content, ref Vector2 result, char split)
		{
			List<float> tmpResultList = new List<float>();
			splitNumberLite(content, split, ref tmpResultList);
			if (tmpResultList.Count > 0)
			{
				result.x = tmpResultList[0];
				result.y = tmpResultList.Count <= 1 ? tmpResultList[0] : tmpResultList[1];
			}
		}

		public static void parseRange2(string content,ref Range2 result)
		{
			List<float> tmpResultList = new List<float>();
			parseMultiKeyFloatLite(content, ref tmpResultList);
			if (tmpResultList.Count > 0)
			{
				// A single number gives a range whose min and max are equal.
				result.min = tmpResultList[0];
				result.max = tmpResultList.Count <= 1 ? tmpResultList[0] : tmpResultList[1];
			}
		}

		public static void parseRectangle(string content, ref Rectangle2 result)
		{
			List<float> tmpResultList = new List<float>();
			parseMultiKeyFloatLite(content, ref tmpResultList);
			// Needs at least two numbers, width first and then height; with fewer, the rectangle
			// is left unchanged.
			if (tmpResultList.Count > 1)
			{
				result.setWidth(tmpResultList[0]);
				result.setHeight(tmpResultList[1]);
			}
		}

		public static void split(string str, char pattern, ref List<string> resultList)
		{
			// Every split* wrapper passes straight through to CUtility. The Lite variants call
			// CUtility's Lite parsers instead.
			CUtility.ParseStringList(str, pattern, ref resultList);
		}
		public static void splitNumber(string str, char pattern, ref List<float> resultList)
		{
			CUtility.ParseFloatList(str, pattern, ref resultList);
		}
		public static void splitInt(string str, char pattern, ref List<int> resultList)
		{
			CUtility.ParseIntList(str, pattern, ref resultList);
		}

		public static void splitLite(string str, char pattern, ref List<string> resultList)
		{
			CUtility.ParseStringListLite(str, pattern, ref resultList);
		}

		public static void splitNumberLite(string str, char pattern, ref List<float> resultList)
		{
			CUtility.ParseFloatListLite(str, pattern, ref resultList);
		}
		public static void splitIntLite(string str, char pattern, ref List<int> resultList)
		{
			CUtility.ParseIntListLite(str, pattern, ref resultList);
		}

		public static void parsePoint4New(List<int> content, ref Point4 p4)
		{
			// A null target or an empty list leaves nothing filled. The fill order matches
			// parsePoint4, but the values are already ints.
			if (p4 == null)
			{
				return;
			}
			if (content.Count <= 0)
			{
				return;
			}
			p4.left = content[0];
			p4.right = content.Count <= 1 ? content[0] : content[1];
			p4.top = content.Count <= 2 ? p4.right : content[2];
			p4.bottom = content.Count <= 3 ? p4.top : content[3];
		}

		//1|2 parse to x,y
		public static void parseKeyValueFloatPair(string content, ref Vector2 pair, char valueSplit = MULTI_KEY_SPLIT)
		{
			if (string.IsNullOrEmpty(content))
			{
				return;
			}

			List<string> valueList = new List<string>();
			split(content, valueSplit, ref valueList);
			// The second number defaults to 0 when absent, unlike the vector parsers, which repeat
			// the first: "3" gives (3, 0). float.Parse throws on text that is not a number.
			pair.x = float.Parse(valueList[0]);
			pair.y = valueList.Count < 2 ? 0 : float.Parse(valueList[1]);
		}

		//1|2,3|4 parse to x:y, z:w
		public static void parseKeyValueFloatPairList(string content, ref List<Vector2> resultList, char keySplit = MULTI_VALUE_SPLIT, char valueSplit = MULTI_KEY_SPLIT)
		{
			if (string.IsNullOrEmpty(content))
			{
				return;
			}

			List<string> keyList = new List<string>();
			// Each ','-separated entry becomes one pair appended to resultList, so "1|2,3|4" adds
			// (1,2) and (3,4).
			split(content, keySplit, ref keyList);
			for (int i = 0; i < keyList.Count; i++)
			{
				Vector2 pair = new Vector2();
				parseKeyValueFloatPair(keyList[i], ref pair, valueSplit);
				resultList.Add(pair);
			}
		}

		//1|2 parse to x,y
		public static void parseKeyValuePair(string content, ref KeyValuePair pair, char valueSplit = MULTI_KEY_SPLIT)
		{
			if (string.IsNullOrEmpty(content))
			{
				return;
			}

			List<string> valueList = new List<string>();
			splitLite(content, valueSplit, ref valueList);
			// Because pair is passed by ref, a null pair is replaced and the caller receives the
			// new object.
			if (pair == null)
			{
				pair = new KeyValuePair();
			}
			int temp = 0;
			// If the first value is not an integer, the pair's key and value stay unchanged.
			if (!int.TryParse(valueList[0], out temp))
			{
				return;
			}
			pair.key = int.Parse(valueList[0]);
			// A missing second value gives 0, so "5" yields key 5, value 0.
			pair.value = valueList.Count < 2 ? 0 : int.Parse(valueList[1]);
		}
		//1|2,3|4 parse to x:y, z:w
		public static void parseKeyValuePairList(string content, ref List<KeyValuePair> resultList, char keySplit = MULTI_VALUE_SPLIT, char valueSplit = MULTI_KEY_SPLIT)
		{
			if (string.IsNullOrEmpty(content))
			{
				return;
			}

			// A null list is replaced through the ref parameter, so the caller gets the filled
			// list back.
			if (resultList == null)
			{
				resultList = new List<KeyValuePair>();
			}

			List<string> keyList = new List<string>();
			split(content, keySplit, ref keyList);
			for (int i = 0; i < keyList.Count; i++)
			{
				// Each entry gets a fresh pair, so an entry whose key does not parse is still
				// added, with key 0 and value 0.
				KeyValuePair pair = new KeyValuePair();
				parseKeyValuePair(keyList[i], ref pair, valueSplit);
				resultList.Add(pair);
			}
		}

		public static string getXmlAttribute(SecurityElement xmlObj, string name)
		{
			if (xmlObj != null)
			{
				// A missing or empty attribute gives string.Empty, never null.
				string value = xmlObj.Attribute(name);
				if (!string.IsNullOrEmpty(value))
				{
					return value.ToString();
				}
			}
			return string.Empty;
		}

		public static int getIntXmlAttribute(SecurityElement xmlObj, string name)
		{
			if (xmlObj != null)
			{
				int parsed = 0;
				// A missing, empty or non-numeric attribute falls through to 0, and the long and
				// float getters below do the same.
				if (int.TryParse(xmlObj.Attribute(name), out parsed))
				{
					return parsed;
				}
			}
			return 0;
		}

		public static long getLongXmlAttribute(SecurityElement xmlObj, string name)
		{
			if (xmlObj != null)
			{
				long parsed = 0;
				if (long.TryParse(xmlObj.Attribute(name), out parsed))
				{
					return parsed;
				}
			}
			return 0;
		}

		public static bool getBoolXmlAttribute(SecurityElement xmlObj, string name)
		{
			if (xmlObj != null)
			{
				bool flag = false;
				int flagNum = 0;
				// Accepts "true" or "false" in any letter case, then falls back to an integer
				// where any non-zero value is true: "1" and "-3" are true, "0" is false.
				if (bool.TryParse(xmlObj.Attribute(name), out flag))
				{
					return flag;
				}
				if (int.TryParse(xmlObj.Attribute(name), out flagNum))
				{
					return (0 != flagNum);
				}
			}
			return false;
		}

		public static float getFloatXmlAttribute(SecurityElement xmlObj, string name)
		{
			if (xmlObj != null)
			{
				float parsed = 0;
				if (float.TryParse(xmlObj.Attribute(name), out parsed))
				{
					return parsed;
				}
			}
			return 0;
		}

		public static void getIntListAttribute(SecurityElement xmlObj, string name, ref List<int> resultList)
		{
			// The attribute is read as a ','-separated integer list; if it is missing, the empty
			// string leaves resultList unchanged.
			parseMultiValueInt(getXmlAttribute(xmlObj, name), ref resultList);
		}

		public static void addKeyValueToDict(KeyValueVO kv, Dictionary<int, int> dict)
		{
			if (kv == null)
			{
				return;
			}
			// Duplicate keys accumulate: with dict {5: 10}, adding key 5 with value 3 gives {5:
			// 13}.
			if (dict.ContainsKey(kv.m_key))
			{
				dict[kv.m_key] = dict[kv.m_key] + kv.m_value;
			}
			else {
				dict.Add(kv.m_key, kv.m_value);
			}
		}

		public static void addKeyValueToDict(List<KeyValueVO> kvs, Dictionary<int, int> dict)
		{
			if (kvs == null || kvs.Count <= 0)
			{
				return;
			}
			//添加奖励
			int key = 0;
			int value = 0;
			int length = kvs.Count;
			for (int i = 0; i < length; i++)
			{
				key = kvs[i].m_key;
				value = kvs[i].m_value;
				// Same accumulation for each item, so keys repeated within kvs also add up.
				if (dict.ContainsKey(key))
				{
					dict[key] = dict[key] + value;
				}
				else {
					dict.Add(key, value);
				}
			}
		}

		public static void addKeyValueToDict(List<KeyValuePair> kvs, Dictionary<int, int> dict)
		{
			if (kvs == null || kvs.Count <= 0)
			{
				return;
			}
			//添加奖励
			int key = 0;
			int value = 0;
			int length = kvs.Count;
			for (int i = 0; i < length; i++)
			{
				key = kvs[i].key;
				value = kvs[i].value;
				if (dict.ContainsKey(key))
				{
					dict[key] = dict[key] + value;
				}
				else {
					dict.Add(key, value);
				}
			}
		}

		public static GrowAttriConfigData getGrowAttriConfigDataByLevel(int type, int level, int monsterType)
		{
			// The monster type is folded into the hundreds: type 3 with monsterType 2 searches for
			// grow type 203, while monsterType 0 leaves type unchanged.
			type = type + 100 * monsterType;//部分成长类型需根据怪物类型(如巫师/战士) 区分等级
			GrowAttriConfigData data = null;
			int length = GrowAttriConfigData.cachedGrowAttriConfigList.Count;
			for (int i = 0; i < length; i++)
			{
				data = GrowAttriConfigData.cachedGrowAttriConfigList[i];
				// A linear scan that returns the first row whose grow type matches and whose level
				// range contains level, both ends inclusive; null when no row matches.
				if (data.getGrowType() == type &&
					level >= data.getLevelRange().min &&
					level <= data.getLevelRange().max)
				{
					return data;
				}
			}
			return null;
		}
	}
}
