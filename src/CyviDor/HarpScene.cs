/*
 * Scene holding the harp strings, triggers, background and NPC. On awake it hides the background
 * and NPC and clears control props on its five trigger points. init then sets up every string in
 * the four liner lists, reactivates the highlight effect and hides the two five-row containers.
 * dispose releases the four string lists, and setForeLinersColor tints only the front-row strings.
 */
using UnityEngine;
using System.Collections.Generic;

namespace CyviDor
{
	public class HarpScene : UIWindowScene
	{
		// 起点
		public Transform m_born;
		// 主角出生点
		public SceneRegionData m_sceneRegion;
		// 点击以后移动到这个出生点
		public SceneTriggerPoint m_bornTrigger;
		
		// 背景容器
		public GameObject background;
		// 前排上下琴弦集合容器
		public GameObject harpForeContainer;
		// 后排上下琴弦集合容器
		public GameObject harpBackContainer;
		// 前5排（中间）上下琴弦集合容器
		public GameObject harp5ForeContainer;
		// 后5排（中间）上下琴弦集合容器
		public GameObject harp5BackContainer;		
		// Npc弹琴的人
		public GameObject harpNpc;

		//前排上下琴弦集合
		public List<HarpModelLiner> harpForeLiners = new List<HarpModelLiner>();
		//后排上下琴弦集合
		public List<HarpModelLiner> harpBackLiners = new List<HarpModelLiner>();
		//只有5排的出生点
		public SceneTriggerPoint harpBornTrigger;
		//只有5排的离开点 
		public SceneTriggerPoint harpBackTrigger;
		// 弹琴满级以后的触发点
		public SceneTriggerPoint harpLevelMaxOnTrigger;
		//弹琴满级以后的执行触发点
		public SceneTriggerPoint harpLevelMaxExecuteTrigger;

		//只有5排中间后排上下琴弦集合
		public List<HarpModelLiner> harpLiners5Back = new List<HarpModelLiner>();
		//只有5排中间前排上下琴弦集合
		public List<HarpModelLiner> harpLiners5Fore = new List<HarpModelLiner>();

		public HighlightingGameObjectController harpEffect;

		public HarpScene()
		{
		}

		protected override void onAwakeInner()
		{
			base.onAwakeInner();
			// Background and NPC start hidden on awake; init does not re-enable them.
			background.SetActive(false);
			harpNpc.SetActive(false);
		    //编辑器容易让这些trigger失效，加上trigger地方很多，方便设计师拖拽，所以放在这里
            TriggerManager.instance.clearTriggerControlProps(m_bornTrigger);
            TriggerManager.instance.clearTriggerControlProps(harpBornTrigger);
            TriggerManager.instance.clearTriggerControlProps(harpBackTrigger);
            TriggerManager.instance.clearTriggerControlProps(harpLevelMaxOnTrigger);
			TriggerManager.instance.clearTriggerControlProps(harpLevelMaxExecuteTrigger);
		}

		public override void dispose(bool destroy)
		{
			base.dispose(destroy);
			UIWrapperHelper.instance.dispose(harpForeLiners, false, destroy, true);
			UIWrapperHelper.instance.dispose(harpBackLiners, false, destroy, true);
			UIWrapperHelper.instance.dispose(harpLiners5Back, false, destroy, true);
			UIWrapperHelper.instance.dispose(harpLiners5Fore, false, destroy, true);
		}
		
		public void init() {
			// Each string computes its ends from the main camera's position, so the result depends
			// on where that camera is when init runs.
			int i= 0, ctu = harpForeLiners.Count;
			for(i=0; i<ctu; i++) {
				harpForeLiners[i].init();
			}
			
			ctu = harpBackLiners.Count;
			for(i=0; i<ctu; i++) {
				harpBackLiners[i].init();
			}
			
			ctu = harpLiners5Back.Count;
			for(i=0; i<ctu; i++) {
				harpLiners5Back[i].init();
			}
			
			ctu = harpLiners5Fore.Count;
			for(i=0; i<ctu; i++) {
				harpLiners5Fore[i].init();
			}
			harpEffect.Reactive();
			// The five-row containers are hidden only after their strings are initialised, so
			// their lines are already placed if the containers are shown later.
			harp5ForeContainer.SetActive(false);
			harp5BackContainer.SetActive(false);
		}
		
		public void setForeLinersColor(int index, Color col) {
			int i, ctu = harpForeLiners.Count;
			for(i=0; i<ctu; i++) {
				// Each front string ignores the call unless its colorLiner is set and its material
				// has the property; for example, index 1 sets "_Color1" on the right end.
				harpForeLiners[i].setColorAt(index, col);
			}
		}
	}
}
