/*
 * Inspector-hidden configuration for one scene part: direction, index, config id, load flags, the
 * linked ScenePartCharacterData, an entry show-time script with its spawn point, key lists and
 * entry triggers. The part also counts how often its show-time script has played and how often the
 * part has been used. getShowTimeScript reads the play counter, so it returns the script only
 * until addShowTimeCount has been called, unless forced. Spawn positions and custom data come
 * through characterData, and the getters yield false or null when it is missing.
 */
using System.Collections.Generic;
using CyviDor;
using UnityEngine;
using PureMVC.Patterns;

namespace CyviDor
{
    /// <summary>
    /// 场景节
    /// </summary>
    public class ScenePartConfigData : UnityEngine.MonoBehaviour
    {
        // gotoCurrentPart 的第几节 (从1开始)
        public const int SCENE_PART_TYPE = 1;
        public const int COPY_PART_TYPE = 2;

        /// <summary>
        /// 朝向
        /// </summary>
        public enum PartDirection
        {
            NONE = -1,		//无朝向
			PART_DIRECTION_RIGHT = 0,//向右(右侧)
			PART_DIRECTION_LEFT = 1	//向左(左侧)
        }

        [HideInInspector]
        public PartDirection direction;					//朝向

        [HideInInspector]
        public int partIndex;							//第几节

        [HideInInspector]
        public int partId = 1;	//该节场景配置编号

        [HideInInspector]
        public bool showUIOnLoad = false;				//加载成功后，是否开启UI界面
        [HideInInspector]
        public bool destroyOnLoad = false;				//加载成功后，是否卸载
        [HideInInspector]
        public bool locatePlayerOnStart = false;		//初始化的时候是否定位玩家当前位置

        [HideInInspector]
        public ScenePartCharacterData characterData;	//相关角色

		[HideInInspector]
		public ShowTimeActionScript showTimeScript;		//演出脚本

		[HideInInspector]
		public Transform showTimeBornPosition = null; //进场演出动画出生点
        [HideInInspector]
        public List<int> canOpUserKeys = new List<int>();
        [HideInInspector]
        public List<int> forbiddenKeys = new List<int>();
        [HideInInspector]
        public bool judgeUsingKey = false;

		[HideInInspector]
		public List<SceneTriggerPoint> openingTriggers = new List<SceneTriggerPoint>();//进场触发节点

		/// <summary>
		/// Both counters start at zero and only ever increase; nothing here resets them.
		/// </summary>
		private int m_showTimeCount = 0;//演出播放次数
		private int m_useTime = 0;		//使用该节场景的使用次数

        public ScenePartConfigData ()
        {

        }

		/// <summary>
		/// 获取演出脚本
		/// </summary>
		/// <param name="forced">forced=true 强制获取演出动作</param>
		/// <returns></returns>
		public ShowTimeActionScript getShowTimeScript(bool forced = false)
		{
			if (showTimeScript != null)
			{
				// Example: after one addShowTimeCount, m_showTimeCount is 1. A non-forced call
				// then returns null, while forced=true still returns the script.
				if (forced || m_showTimeCount <= 0)
				{
					return showTimeScript;
				}
			}
			return null;
		}

		/// <summary>
		/// 演出节点
		/// </summary>
		/// <returns></returns>
		public Transform getShowTimePosition()
		{
			return showTimeBornPosition;
		}

		/// <summary>
		/// 演出次数
		/// </summary>
		public void addShowTimeCount()
		{
			m_showTimeCount ++;
		}

		/// <summary>
		/// 该节场景使用次数
		/// </summary>
		public void addUseTime()
		{
			m_useTime ++;
		}

		/// <summary>
		/// 该节场景使用次数
		/// </summary>
		public int getUseTime()
		{
			return m_useTime;
		}

		/// <summary>
		/// 获取出生点
		/// </summary>
		/// <param name="pos"></param>
		/// <param name="rotation"></param>
		/// <param name="index"></param>
		/// <returns></returns>
		public virtual bool getBornPosition(ref UnityEngine.Vector3 pos, ref UnityEngine.Vector3 rotation, int index = 0)
		{
			// Checks that characterData exists, that index lies inside bornPositions and that the
			// entry is non-null. With three entries, index 2 succeeds and index 3 fails. On
			// failure pos and rotation are left unchanged.
			if (characterData != null && characterData.bornPositions.Count > 0 && index >= 0 && index < characterData.bornPositions.Count && characterData.bornPositions[index] != null)
			{
				pos = characterData.bornPositions[index].position;
				// Position is world-space, but rotation is the birth point's local Euler angles.
				rotation = characterData.bornPositions[index].localEulerAngles;
				return true;
			}
			return false;
		}


        /// <summary>
        /// 获取自定义数据
        /// </summary>
        /// <returns></returns>
        public virtual MonoBehaviour getCustomPartData()
        {
            // Without linked character data there is no custom data, so null is returned.
            if(characterData != null)
            {
                return characterData.getCustomPartData();
            }
            return null;
        }

    }
}
