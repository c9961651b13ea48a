/*
 * Shows the star-reward chests for the current copy scene. updateCopyStarAward hides every chest
 * and then, only in copy scenes, fills one button per star reward from the island bag config,
 * picking the sprite and effect from the task state and placing the button by star ratio. A click
 * sends the bag id and star key in a KeyValueVO notification. m_starAwardList and m_btnEffectList
 * are index-aligned.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CyviDor
{
	public class StarAwardContainerTemplete : UIWrapper,IUIButtonWrapperEventListener
	{
		private const int CONFIG_TERRAIN_SCENE = 10;
		private const int CONFIG_COPY_BAG = 18;
		private const int SCENE_TYPE_COPY = 3;
		private const int TASK_STATE_CAN_REWARD = 3;
		private const int TASK_STATE_HAD_COMPLETE = 4;

		public List<UIImageButtonWrapper> m_starAwardList;
		public List<UIEffectHookWrapper> m_btnEffectList;

		/// <summary>
		/// Bag id saved by updateCopyStarAward and read by the click handler.
		/// </summary>
		protected int m_curIslandBagid;

		public int m_awardCount; 
		/// <summary>
		/// Bar width used to place each chest by its star ratio.
		/// </summary>
		public int m_totleWidth;
		public int m_cellOneWidth;   

		protected override void onInitWrapper()
		{
			foreach (UIImageButtonWrapper wrap in m_starAwardList)
			{
				wrap.addListener(this);
				wrap.buttonKey = "award";
			}
		}

		protected override void onDispose(bool destroy)
		{
			base.onDispose(destroy);

			UIWrapperHelper.instance.dispose(m_starAwardList, false, destroy, true);
			UIWrapperHelper.instance.dispose(m_btnEffectList, false, destroy, true);
		}

		public void resetAward()
		{
			// m_btnEffectList must be at least as long as m_starAwardList.
			for (int i = 0; i < m_starAwardList.Count; i++)
			{
				UIImageButtonWrapper wrap = m_starAwardList[i];

				UIEffectHookWrapper effect = m_btnEffectList[i];

				wrap.hide();
				effect.hide();
			
			}
		}

		public void updateCopyStarAward(int totleStar)
		{
			resetAward();

			int currentScene = AppCC.instance.terrainApplicationController().getCurrentScene();
			SceneConfigData sceneData = ConfigDataManagerCenter.getInstance().getData(CONFIG_TERRAIN_SCENE, currentScene) as SceneConfigData;

			//在关卡界面
			if (sceneData.getSceneType() != SCENE_TYPE_COPY)
			{
				return;
			}

			m_curIslandBagid = sceneData.getSceneValue();
			IsLandBagConfigData bagData = ConfigDataManagerCenter.getInstance().getData(CONFIG_COPY_BAG, sceneData.getSceneValue()) as IsLandBagConfigData;

			List<KeyValueVO> starList = bagData.getStarAwardList();

			int curConPsoidx = 0;

			foreach (KeyValueVO kv in starList)
			{
				// Rewards beyond the number of buttons are dropped.
				if (curConPsoidx >= m_starAwardList.Count)
				{
					break;
				}

				UIImageButtonWrapper wrap = m_starAwardList[curConPsoidx];
				UIEffectHookWrapper effect = m_btnEffectList[curConPsoidx];

				wrap.show();

				// The task state is looked up by the reward's value.
				int state = AppCC.instance.taskController.getTaskState(kv.m_value);
				

				if (state == TASK_STATE_CAN_REWARD)
				{
					wrap.m_btnIconSP.spriteName = "copy_box3_normal";
				    effect.show();
				}
				else if (state == TASK_STATE_HAD_COMPLETE)
				{
					wrap.m_btnIconSP.spriteName = "copy_box3_clear";
				}
				else
				{
					wrap.m_btnIconSP.spriteName = "copy_box3_normal";
				}

				wrap.m_btnIconSP.snap();

				wrap.m_userLabel.text = kv.m_key.ToString();
				wrap.setParam(kv.m_key);

				// The cast to float avoids integer truncation. Example: key 6, totleStar 9 and
				// width 300 give xPos 200, so x is -200.
				float xPos = (float)kv.m_key/totleStar * m_totleWidth;


				wrap.x = Mathf.CeilToInt(-(xPos));

				curConPsoidx++;
			}

		}
		#region UIAbstractButtonWrapperEventListener 实现


		public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
		{
			if (wrapper.buttonKey.Equals("award"))
			{
				// Buttons that were never filled carry a null param and are ignored.
				if (null == ((IUIParamWrapper)wrapper).getParam())
				{
					return;
				}
				int starid = (int) ((IUIParamWrapper)wrapper).getParam();

				KeyValueVO aftaskData = new KeyValueVO(0, 0);


				aftaskData.m_key = m_curIslandBagid;
				aftaskData.m_value = starid;

				ApplicationFacade.instance.SendNotification("OPEN_ISLAND_AWARD", aftaskData);
			}
		}

		public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
		{

		}

		public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
		{
		}

		#endregion
	}
}
