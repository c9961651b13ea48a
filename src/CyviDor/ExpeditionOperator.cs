/*
 * Holds the state of an expedition scene: the current gate, the pass and building configs chosen
 * for it, the reward box NPC, the target player NPC, and the callbacks run when each cutscene
 * ends. Assigning whichGate looks up that gate's config data and picks passConfig and
 * buildingConfigPair by index from expeditionSceneConfig. The trigger, road, building and show
 * methods then act on whatever those two fields hold. Each play...Show method either starts a
 * trigger that carries its callback or, when there is nothing to play, calls the callback at once
 * with nulls, so callers chain steps the same way in both cases. expeditionSceneConfig must be set
 * before whichGate changes, because the setter reads its lists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CyviDor
{
	public class ExpeditionOperator
	{
		/// <summary>
		/// Left at the default 0. States are plain ints stored by setState, and leaveScene compares
		/// against this value.
		/// </summary>
		public static int STATE_NONE;
        public static int STATE_FETCH_DATA = 1;
        public static int STATE_DATA_READY = 2;
        public static int STATE_READY_4_NEXT_GATE = 3;
        public static int STATE_ALLREADY_NEXT_GATE = 4;

		public int gateStatus = -1;
		
		public int targetCharID = -1;
		public int targetZoneID = -1;
		public int awardID = -1;
        public int targetWeaponID = -1;
        public int targetPetID = -1;
        
		public int targetLevel = -1;
		public int targetCareer = -1;
		public List<int> targetAvatars = new List<int>();
		public bool isResetScene = true;
		public TreasureNPCObject expeditionBox;
		public DoctorXSceneConfig expeditionSceneConfig;
		/// <summary>
		/// -1 means no gate is selected. The whichGate setter reloads the configs only when the
		/// value changes.
		/// </summary>
		private int m_whichGate = -1;
		public ExpeditionConfigData currentExpeditionConfigData;
		public ExpeditionPassConfig passConfig;
		public ExpeditionBuildingConfigPair buildingConfigPair;
		public UIStatic.UIDelegate<SceneTriggerPoint, object> callbackOpeningShow;
        public UIStatic.UIDelegate<SceneTriggerPoint, object> callbackEndingShow;
        public UIStatic.UIDelegate<SceneTriggerPoint, object> callbackEnterShow;
        public UIStatic.UIDelegate<SceneTriggerPoint, object> callbackPassShow;
        public UIStatic.UIDelegate<SceneTriggerPoint, object> callbackFirstTimeShow;
		public DoctorXNPCObject npcObject;
		public string targetName;
		public Texture2D targetPlayerSliceTexture;

	    public int enterCount = 0;


	    public bool passShowOver = false;
        public bool isBoxOpened;
        public bool isAwardClicked;
        

        /// <summary>
        /// The secondary trigger carries callbackFirstTimeShow, and the main trigger, if set,
        /// starts alongside it with no callback. With no scene config or no secondary trigger, the
        /// callback is called directly so the caller's flow still continues.
        /// </summary>
        public void playFirstEnterShowTime()
        {
            if (null != expeditionSceneConfig && expeditionSceneConfig.firstShowTimeSecondary)
            {
                TriggerManager.instance.startTrigger(9, expeditionSceneConfig.firstShowTimeSecondary, callbackFirstTimeShow);
                if (expeditionSceneConfig.firstShowTimeMain)
                {
                    TriggerManager.instance.startTrigger(9, expeditionSceneConfig.firstShowTimeMain);
                }
            }
            else
            {
                if (null != callbackFirstTimeShow)
                {
                    callbackFirstTimeShow(null, null);
                }
            }

        }

		/// <summary>
		/// Creates the box NPC from its config id on first use and registers it with the terrain as
		/// a static NPC; later calls reuse it. Returns false when the NPC config is missing or when
		/// there is no box or pass box position. Returns true once the box is shown and placed.
		/// isOpened takes precedence over immediately: an opened box is put into state 1, otherwise
		/// immediately chooses initShow over newShow.
		/// </summary>
		public bool showExpeditionBox(bool immediately, bool isOpened = false)
		{
		    if (null == expeditionBox)
		    {
		        int boxResId = GameCommonInfo.EXPEDITION_BOX_ID;
		        NPCConfigData tmpData = ConfigDataManagerCenter.getInstance().getData(8, boxResId) as NPCConfigData;
		        if (null == tmpData)
		        {
		            return false;
		        }
                ISceneNPCObject boxNPC = null;
                boxNPC = ApplicationControllerCenter.getInstance().playerApplicationController().createNPC(boxResId);
                if (boxNPC != null)
                {
                    expeditionBox = boxNPC as TreasureNPCObject;
                    ApplicationControllerCenter.getInstance().terrainApplicationController().addStaticNPC(boxNPC);
                }
            }

            // Placement needs the current pass's box position, so a gate without a pass config can
            // leave a created box unplaced.
            if (null != expeditionBox && passConfig != null && passConfig.boxPosition != null)
            {
                if (isOpened)
                {
                    expeditionBox.setNPCState(1, null);
                }
                else if (immediately)
                {
                    expeditionBox.initShow();
                }
                else
                {
                    expeditionBox.newShow();
                }
                expeditionBox.setPosition(passConfig.boxPosition.position);
                expeditionBox.setRotation(passConfig.boxPosition.localEulerAngles);
                return true;
            }
		    return false;
		}

		public int whichGate
		{
			get { return m_whichGate; }
			set
			{
				// Assigning the current gate again does nothing. resetData writes -1 to the field
				// directly, which makes the next assignment reload.
				if (value != m_whichGate)
				{
					m_whichGate = value;
				    currentExpeditionConfigData = ConfigDataManagerCenter.getExpeditionConfigDataByGate(m_whichGate);
				    // If the gate has no config data, passConfig and buildingConfigPair keep their
				    // previous values.
				    if (currentExpeditionConfigData != null)
				    {
                        // The pass and show IDs are indices into the scene config's lists, and an
                        // out-of-range ID sets the selection to null. For example, with three pass
                        // configs, passID 2 picks passConfig[2] and passID 3 gives null.
                        if (currentExpeditionConfigData.getPassID() >= 0 &&
                                currentExpeditionConfigData.getPassID() < expeditionSceneConfig.passConfig.Count)
                            passConfig = expeditionSceneConfig.passConfig[currentExpeditionConfigData.getPassID()];
                        else
                            passConfig = null;

                        if (currentExpeditionConfigData.getShowID() >= 0 &&
                                currentExpeditionConfigData.getShowID() < expeditionSceneConfig.buildingConfigPair.Count)
                            buildingConfigPair =
                                expeditionSceneConfig.buildingConfigPair[currentExpeditionConfigData.getShowID()];
                        else
                            buildingConfigPair = null;
                    }
				}
			}
		}

        /// <summary>
        /// Does nothing when there is no pass config or no enter trigger. setFightTriggerState
        /// below follows the same rule for the fight trigger.
        /// </summary>
        public void setEnterTriggerState(bool enable)
        {
            if (passConfig && passConfig.enterTrigger)
            {
                passConfig.enterTrigger.gameObject.SetActive(enable);
            }
        }


        public void setFightTriggerState(bool enable)
        {
            if (passConfig && passConfig.fightTrigger)
            {
                passConfig.fightTrigger.gameObject.SetActive(enable);
            }
        }

		/// <summary>
		/// Holds one of the STATE_ values. It is changed only by setState and leaveScene.
		/// </summary>
		int m_state;

		public void setState(int state)
		{
			m_state = state;
		}

		public int getState()
		{
			return m_state;
		}

		/// <summary>
		/// Clears the state and deactivates the target NPC without disposing it, so enterScene can
		/// activate it again. Disposal happens only in resetData.
		/// </summary>
		public void leaveScene()
		{
			if (m_state != STATE_NONE)
			{
				m_state = STATE_NONE;
			}
			if (npcObject != null)
			{
				npcObject.deactivePlayer();
			}
		}

		public void enterScene()
		{
			if (npcObject != null)
			{
				npcObject.activePlayer();
			}
		}
		
		/// <summary>
		/// The roads are cleared using the pass config that is still selected, and the box is only
		/// hidden, so showExpeditionBox can reuse it. m_whichGate is written directly, bypassing
		/// the setter, so passConfig and buildingConfigPair stay as they are until the next gate is
		/// assigned.
		/// </summary>
		public void resetData()
		{
			resetPlayer();
			resetScene();
            resetRoad();
            if (null != expeditionBox)
            {
                expeditionBox.hide();
            }
		    m_whichGate = -1;
		}

        private void resetRoad()
        {
            if (passConfig != null)
            {
                if (passConfig.startRoad)
                {
                    passConfig.startRoad.gameObject.SetActive(false);
                }
                if (passConfig.endRoad)
                {
                    passConfig.endRoad.gameObject.SetActive(false);
                }
            }
        }

		/// <summary>
		/// npcObject is set to null after disposal so later enterScene and leaveScene calls skip
		/// it.
		/// </summary>
		void resetPlayer()
		{
			if (npcObject != null)
			{
				npcObject.disposePlayer();				
			}
			npcObject = null;
		}

		void resetScene()
		{
		}

        /// <summary>
        /// The callback is stored on the building before the cell animation starts, so it is
        /// already in place when the animation reports completion.
        /// </summary>
        public void showSceneBuilding(bool immediately, UIStatic.UIDelegate<object> callback = null)
        {
            if (null != buildingConfigPair && null != buildingConfigPair.sceneBuilding)
            {
                buildingConfigPair.sceneBuilding.gameObject.SetActive(true);
                buildingConfigPair.sceneBuilding.callback4ShowCompleted = callback;
                buildingConfigPair.sceneBuilding.doCellShowAnimation(immediately);
            }
        }

        /// <summary>
        /// The building is set active before the hide animation so the animation can run on an
        /// object that was inactive. This method does not deactivate it afterwards.
        /// </summary>
        public void hideSceneBuilding(bool immediately,UIStatic.UIDelegate<object> callback = null)
        {
            if (null != buildingConfigPair && null != buildingConfigPair.sceneBuilding)
            {
                buildingConfigPair.sceneBuilding.gameObject.SetActive(true);
                buildingConfigPair.sceneBuilding.callback4HideCompleted = callback;
                buildingConfigPair.sceneBuilding.doCellHideAnimation(immediately);
            }
        }

        /// <summary>
        /// Only toggles the battle building active, with no animation.
        /// </summary>
        public void showBattleBuilding(bool immediately)
        {
            if (null != buildingConfigPair && null != buildingConfigPair.battleBuilding)
            {
                buildingConfigPair.battleBuilding.gameObject.SetActive(true);
            }
        }

        public void hideBattleBuilding(bool immediately)
        {
            if (null != buildingConfigPair && null != buildingConfigPair.battleBuilding)
            {
                buildingConfigPair.battleBuilding.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// callbackOpeningShow is tied to the secondary trigger alone. justSecondaryShow suppresses
        /// the main trigger, which otherwise starts with no callback.
        /// </summary>
        public void playOpeningShow(bool justSecondaryShow = false)
        {
            if (null != passConfig && passConfig.startTriggerSecondary)
            {
                TriggerManager.instance.startTrigger(9, passConfig.startTriggerSecondary, callbackOpeningShow);
                if (!justSecondaryShow && null != passConfig.startTriggerMain)
                {
                    TriggerManager.instance.startTrigger(9, passConfig.startTriggerMain);
                }
            }
            else
            {
                if (null != callbackOpeningShow)
                {
                    callbackOpeningShow(null, null);
                }
            }
        }

        /// <summary>
        /// When skip is set or there is no win trigger, callbackEndingShow is called directly with
        /// nulls.
        /// </summary>
        public void playEndingShow(bool skip = false)
        {
            if (!skip && null != passConfig && passConfig.winTrigger)
            {
                TriggerManager.instance.startTrigger(9, passConfig.winTrigger, callbackEndingShow);
            }
            else
            {
                if (null != callbackEndingShow)
                {
                    callbackEndingShow(null, null);
                }
            }
        }

        public void playEnterShow()
        {
            // The object trigger must exist to play anything, and it carries the callback. The
            // camera trigger is optional and starts without one.
            if (null != passConfig && passConfig.enterTriggerPair && passConfig.enterTriggerPair.objectTrigger)
            {
                TriggerManager.instance.startTrigger(9, passConfig.enterTriggerPair.objectTrigger, callbackEnterShow);
                if (null != passConfig.enterTriggerPair.cameraTrigger)
                {
                    TriggerManager.instance.startTrigger(9, passConfig.enterTriggerPair.cameraTrigger);
                }
            }
            else
            {
                if (null != callbackEnterShow)
                {
                    callbackEnterShow(null, null);
                }
            }
        }


        public void playPassShow(bool skip)
        {
            // The flag is cleared before the show or callback runs. No code in this class sets it
            // back to true.
            passShowOver = false;
            if (!skip && null != passConfig && passConfig.nextTrigger)
            {
                TriggerManager.instance.startTrigger(9, passConfig.nextTrigger, callbackPassShow);
            }
            else
            {
                if (null != callbackPassShow)
                {
                    callbackPassShow(null, null);
                }
            }
        }
    }
}
