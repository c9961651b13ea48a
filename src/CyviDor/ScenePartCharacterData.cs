/*
 * MonoBehaviour that holds a scene part's character setup: NPC configs, static and region NPC
 * objects, static NPC birth points, story trigger points and an optional custom data component. On
 * Awake it runs the virtual onInit hook and then broadcasts SCENE_PART_LOAD_COMPLETE with itself
 * through the PureMVC facade. show and hide act only when realContainer is assigned and its active
 * state differs from the requested one.
 */
using System.Collections.Generic;
using CyviDor;
using UnityEngine;
using PureMVC.Patterns;

namespace CyviDor
{
    public class ScenePartCharacterData : MonoBehaviour
    {
        [HideInInspector]
        public int partIndex;						//节数

        public GameObject realContainer;			//真实容器

        public List<RoleSpriteConfig> npcList = new List<RoleSpriteConfig>();		//npc列表

        public List<SceneNPCObject> staticNpcList = new List<SceneNPCObject>();		//静态npc列表

		public List<SceneRegionNPCObject> regionNpcList = new List<SceneRegionNPCObject>();		//区域npc

        public List<Transform> bornPositions = new List<Transform>(); //静态npc出生点

        public List<SceneTriggerPoint> scriptTriggers = new List<SceneTriggerPoint>();//剧情触发节点

        [HideInInspector]
        public int partId = 1;	//该节场景配置编号

        public MonoBehaviour customPartData;	//实例

        public ScenePartCharacterData ()
        {

        }

        private void Awake ()
        {
            onInit ();

            // Sent after onInit, so a subclass has finished its setup before any observer handles
            // this instance.
            Facade.Instance.SendNotification ("SCENE_PART_LOAD_COMPLETE", this);
        }

        protected virtual void onInit ()
        {

        }

        /// <summary>
        /// Returns realContainer, or null when it is unassigned.
        /// </summary>
        public GameObject getVisual ()
        {
            if (realContainer != null)
            {
                return realContainer;
            }
            return null;
        }

        public void show ()
        {
            if (realContainer != null)
            {
                if (realContainer.activeSelf == false)
                {
                    realContainer.SetActive (true);
                }
            }
        }

        public void hide ()
        {
            if (realContainer != null)
            {
                if (realContainer.activeSelf == true)
                {
                    realContainer.SetActive (false);
                }
            }
        }

        /// <summary>
        /// 获取自定义数据
        /// </summary>
        /// <returns></returns>
        public virtual MonoBehaviour getCustomPartData ()
        {
            return customPartData;
        }



    }
}
