/*
 * Runs a three-reel weapon draw window with two modes, Type_Ten (normal) and Type_Hot (fast), each
 * with its own lights, effects and background music. A start or gold click sends "WEAPON_DRAW_DO"
 * carrying m_vo, whose key is set to the current mode. saveAward then stores the award message and
 * spins the reels toward the image ids built from it. When the reel with id 3 stops, match effects
 * chain through callbacks into onFinalEffectAllComplete. That method shows the awards and either
 * sends another draw while auto-continue (m_bGoOn) is on, or ends the run in resetGambleState.
 * m_isPlay is set in startReel and cleared there, and while it is set, mode switching and button
 * refreshes are blocked.
 */
namespace CyviDor
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;
	using com.bridano.v2.item;
	using com.bridano.v2.character;

	class WeaponDrawView : UIWindowWrapper, IPromptEventListener, IUIButtonWrapperEventListener, IUIExtReelEventListener
	{				
		public UIImageButtonWrapper m_btnClose;
		public List<UIExtReel> m_reelList;
		/// <summary>
		/// Per-reel durations: x goes to reel 0, y to reel 1 and z to reel 2 (see setReelSpeed).
		/// The fast set halves each normal value, so 1, 2, 3 become 0.5, 1, 1.5.
		/// </summary>
		public Vector3 m_normalReelSpeed = new Vector3(1f,2f,3f);
		public Vector3 m_fastReelSpeed = new Vector3(0.5f,1f,1.5f);
		
		/// <summary>
		/// While true, an automatic Hot-mode continuation that needs gold asks for confirmation
		/// first. An Ok on that prompt sets it false, so later rounds of the same run skip the
		/// prompt; reset() and the gold button set it back to true.
		/// </summary>
		[HideInInspector]
		public bool m_bFirstAskGold = true;
		/// <summary>
		/// Auto-continue flag. It is copied from the check button's notice sprite when a draw is
		/// started, and cleared by the stop button so the chain ends after the current draw.
		/// </summary>
		[HideInInspector]
		public bool m_bGoOn;
		
		public UIImageButtonWrapper m_btnCheckGoOn;
		public UIImageButtonWrapper m_btnSwitch;
		public UISpriteWrapper m_normalNoticeSP;
		public UISpriteWrapper m_highNoticeSP;
		public UIImageButtonWrapper m_btnGold;
		
		public UIImageButtonWrapper m_btnStart;
		public UIImageButtonWrapper m_btnStop;
		public TextFieldWrapper m_itemCountTxt;
		public ButtonHookWrapper m_hookItem;
		
		public TextFieldWrapper m_leftTxt;
		public TextFieldWrapper m_freeTxt;
		
		public List<UIExtNeonLight> m_lightList;
		public List<UIExtNeonLight> m_lightAnimationList;
		public List<UIExtNeonLight> m_kuLouList;
		public List<UIExtNeonLight> m_reelLightList;

		public List<UISpriteWrapper> m_progressLightList;
		
		public UIEffectHookWrapper m_commonEffect;
		public UIEffectHookWrapper m_fastEffect;
		public UIEffectHookWrapper m_matchFullEffect;
		
		public List<UIEffectHookWrapper> m_matchTargetEffects = new List<UIEffectHookWrapper>();
		
		public UIEffectHookWrapper m_gotWeaponEffect;
		
		public UIRoleRenderHookWrapper m_avatar;
		
		public UIImageButtonWrapper m_btnWeapon;
		
		/// <summary>
		/// True from startReel until resetGambleState. setBtnState and the switch and check buttons
		/// ignore input while it is set.
		/// </summary>
		private bool m_isPlay;
		/// <summary>
		/// Lazily loaded by initFinalTargetsConfig (const config 60); its value list holds the
		/// image ids that trigger a match-target effect.
		/// </summary>
		private ConstConfigData m_finalTargetsConfig;
		/// <summary>
		/// TweenAlpha components in the same order as m_progressLightList, filled in onInitWrapper
		/// and driven by play/stopProgressLights.
		/// </summary>
		private List<TweenAlpha> m_progressLightTweenList;
		/// <summary>
		/// One final image id per reel for the current draw, rebuilt in startReel and read when the
		/// reel with id 3 completes.
		/// </summary>
		private List<int> m_finalImageIDList;
		private kWeaponDrawType m_curType = kWeaponDrawType.Type_Ten;
		
		#region sound
		/// <summary>
		/// Audio ids handed to each reel in onInitWrapper; au_matchFull is played separately when
		/// the full-match effect starts.
		/// </summary>
		public String au_stopCommon = String.Empty;
		public String au_stopFinal = String.Empty;
		
		public String au_matchFull = String.Empty;
		
		public String au_realRunning = String.Empty;
		#endregion
		
		/// <summary>
		/// Releases every wrapper through UIWrapperHelper and nulls the field, so no wrapper
		/// reference outlives the window.
		/// </summary>
		protected override void onDispose(bool destroy)
		{
			base.onDispose( destroy );
			
			// Items
			UIWrapperHelper.instance.dispose( m_hookItem, false, destroy, true );
			m_hookItem = null;
			
			UIWrapperHelper.instance.dispose( m_btnSwitch, false, destroy, true );
			m_btnSwitch = null;
			
			UIWrapperHelper.instance.dispose( m_normalNoticeSP, false, destroy, true );
			m_normalNoticeSP = null;
			
			UIWrapperHelper.instance.dispose( m_highNoticeSP, false, destroy, true );
			m_highNoticeSP = null;	
			
			UIWrapperHelper.instance.dispose( m_btnCheckGoOn, false, destroy, true );
			m_btnCheckGoOn = null;	
			
			UIWrapperHelper.instance.dispose( m_btnGold, false, destroy, true );
			m_btnGold = null;
			
			UIWrapperHelper.instance.dispose( m_kuLouList, false, destroy, true );
			m_kuLouList = null;
			
			UIWrapperHelper.instance.dispose( m_lightList, false, destroy, true );
			m_lightList = null;

			
			UIWrapperHelper.instance.dispose( m_lightAnimationList, false, destroy, true );
			m_lightAnimationList = null;

			
			UIWrapperHelper.instance.dispose( m_reelLightList, false, destroy, true );
			m_reelLightList = null;
			
			UIWrapperHelper.instance.dispose( m_reelList, false, destroy, true );
			m_reelList = null;	
			
			UIWrapperHelper.instance.dispose( m_progressLightList, false, destroy, true );
			m_progressLightList = null;
			
			UIWrapperHelper.instance.dispose( m_commonEffect, false, destroy, true );
			m_commonEffect = null;

			
			UIWrapperHelper.instance.dispose( m_fastEffect, false, destroy, true );
			m_fastEffect = null;
			
			
			UIWrapperHelper.instance.dispose( m_matchFullEffect, false, destroy, true );
			m_matchFullEffect = null;
			
			
			UIWrapperHelper.instance.dispose( m_matchTargetEffects, false, destroy, true );
			m_matchTargetEffects = null;	
			
			UIWrapperHelper.instance.dispose( m_gotWeaponEffect, false, destroy, true );
			m_gotWeaponEffect = null;	
			
			UIWrapperHelper.instance.dispose( m_leftTxt, false, destroy, true );
			m_leftTxt = null;	
			
			UIWrapperHelper.instance.dispose( m_freeTxt, false, destroy, true );
			m_freeTxt = null;		
			
			UIWrapperHelper.instance.dispose( m_itemCountTxt, false, destroy, true );
			m_itemCountTxt = null;
			
			UIWrapperHelper.instance.dispose( m_btnStart, false, destroy, true );
			m_btnStart = null;
			
			UIWrapperHelper.instance.dispose( m_btnStop, false, destroy, true );
			m_btnStop = null;
			
			UIWrapperHelper.instance.dispose( m_btnGold, false, destroy, true );
			m_btnGold = null;
			
			UIWrapperHelper.instance.dispose( m_btnSwitch, false, destroy, true );
			m_btnSwitch = null;
			
			UIWrapperHelper.instance.dispose( m_btnClose, false, destroy, true );
			m_btnClose = null;
			
			UIWrapperHelper.instance.dispose( m_avatar, false, destroy, true );
			m_avatar = null;
			
			m_finalTargetsConfig = null;
			
			m_progressLightTweenList.Clear();
		}

		/// <summary>
		/// Wires listeners, assigns each reel its numeric id and audio, hides the item hook, and
		/// caches the progress-light tweens. It must run before reset or any draw, since those read
		/// m_vo and the tween list.
		/// </summary>
		protected override void onInitWrapper()
		{
			base.onInitWrapper();
			
			// Shared payload for every "WEAPON_DRAW_DO" notification; only m_key (the mode)
			// changes between sends, and m_value stays 1.
			m_vo = new KeyValueVO(0,0);
			m_vo.m_value = 1;
			
			m_btnSwitch.addListener(this);
			m_btnCheckGoOn.addListener(this);
			m_btnGold.addListener(this);
			m_btnStart.addListener(this);
			
			m_btnStop.addListener(this);
			
			m_btnWeapon.addListener(this);
			
			foreach(UIExtReel reel in m_reelList)
			{
				// Reel object names must be "ExtReel" followed by an integer, for example
				// "ExtReel2" gives id 2; any other suffix makes int.Parse throw.
				string name = reel.name.Substring("ExtReel".Length);
				int reelId = int.Parse(name);
				
				reel.setParam(reelId);
				reel.addListener(this);
				
				reel.ready();
				
				if(reelId == m_reelList.Count - 1)
				{
					reel.audioId_complete = au_stopFinal;
				}
				else
				{
					reel.audioId_complete = au_stopCommon;
				}
				
				reel.audioId_running = au_realRunning;
			}
			
			m_hookItem.localAlpha = 0f;
			
			// On re-initialisation the existing list is cleared rather than appended to, so its
			// entries keep matching m_progressLightList one to one.
			if(m_progressLightTweenList == null)
			{
				m_progressLightTweenList = new List<TweenAlpha>();
			}
			else
			{
				m_progressLightTweenList.Clear();
			}
			
			int len = m_progressLightList.Count;
			for(int i=0;i<len;i++)
			{
				m_progressLightTweenList.Add(m_progressLightList[i].GetComponent<TweenAlpha>());
			}
		}
		
		/// <summary>
		/// Called by each reel when it stops. It swaps the running sound for the stop sound and
		/// freezes that reel's light, whose index is id minus 1, so reel ids are expected to start
		/// at 1.
		/// </summary>
		public void onUIExtReelComplete(UIExtReel reel)
		{
			int reelId = (int)reel.getParam();
			reel.stopRunningAudio();
			reel.playCompleteAudio();
			// The upper-bound check keeps reelId - 1 inside m_reelLightList.
			if(reelId <= m_reelLightList.Count)
			{
				m_reelLightList[reelId - 1].stop(true);
				m_reelLightList[reelId - 1].setSpriteAlpha(0,1.0f);
			}
			
			// Only the reel with id 3 triggers result evaluation, so the result waits for that
			// reel's stop.
			if(reelId == 3)
			{
				//show
				bool isAllSame = true;
				
				// Collects reel positions, not image ids, whose final image is a target; each
				// position selects the matching entry in m_matchTargetEffects.
				List<int> imgIds = new List<int>();
				
				int l = 0;
				int count = m_finalImageIDList.Count;
				for(l=0;l<count;l++)
				{
					// isAllSame turns false as soon as any entry differs from the first. For a
					// single award, startReel writes three equal ids, so it stays true.
					if(l>0 && m_finalImageIDList[l] !=  m_finalImageIDList[0])
					{
						isAllSame = false;
					}
					
					if(isTargetFinalId(m_finalImageIDList[l]))
					{
						imgIds.Add(l);
					}
				}
				
				// A mixed result goes straight to onFinalEffectAllComplete; an all-same result
				// first goes through the full-match effect in onFinalTargetEffectComplete.
				UIStatic.UIDelegate<UIAbstractEffectHookWrapper> callBack = onFinalEffectAllComplete;
				
				if(isAllSame)
				{
					callBack = onFinalTargetEffectComplete;
				}
				
				if(imgIds.Count > 0)
				{
					count = imgIds.Count;
					for(l=0;l<count;l++)
					{
						// Only the first target effect carries the callback, so the chain
						// continues exactly once even when several effects play. For example, with
						// [1,1,1] and 1 in the target list, positions 0, 1 and 2 all play and only
						// position 0 calls back.
						if(l ==0)
						{
							UIEffectHookWrapper.playEffect(m_matchTargetEffects[imgIds[l]],callBack,false);
						}
						else
						{
							UIEffectHookWrapper.playEffect(m_matchTargetEffects[imgIds[l]],null,false);
						}
					}
				}
				else
				{
					// With no target positions there is no effect to wait for, so the chosen
					// callback is invoked directly with a null wrapper.
					callBack(null);
				}
			}
		}
		
		/// <summary>
		/// Second step of the all-same chain: plays the full-match effect and its sound, then moves
		/// on to onFinalMatchFullEffectComplete.
		/// </summary>
		protected void onFinalTargetEffectComplete(UIAbstractEffectHookWrapper wrapper)
		{
			UIEffectHookWrapper.playEffect(m_matchFullEffect,onFinalMatchFullEffectComplete,false);
			
			ApplicationControllerCenter.getInstance().audioApplicationController().playUISound(au_matchFull, false, false);
		}
		
		/// <summary>
		/// Third step: a single award whose item has function type 5 gets the extra got-weapon
		/// effect before finishing. The return prevents onFinalEffectAllComplete from running
		/// twice; every other case finishes at once.
		/// </summary>
		protected void onFinalMatchFullEffectComplete(UIAbstractEffectHookWrapper wrapper)
		{
			if(m_msg != null)
			{
				ItemConfigData itemconf = null;
				
				List<KeyValueVO> simpleItems = new List<KeyValueVO>();
				
				if (m_msg.awards.Count == 1)
				{
					itemconf = (ItemConfigData)ConfigDataManagerCenter.getInstance().getData(32,m_msg.awards[0].key);
					
					if(itemconf.getFuncType() == 5)
					{
						UIEffectHookWrapper.playEffect(m_gotWeaponEffect,
						                               onFinalEffectAllComplete,false);

						return;
					}
				}
			}
			
			onFinalEffectAllComplete(null);
		}
		
		/// <summary>
		/// Ends a draw run. Global events for the mediator are re-enabled, since startReel may have
		/// disabled them. m_isPlay is cleared before setBtnState, because that method does nothing
		/// while it is set. Mode visuals and reel lights are then restored.
		/// </summary>
		private void resetGambleState()
		{	
			UIRootWrapper.instance.enableGlobalEvent( "WEAPON_DRAW_MEDIATOR" );
			
			m_isPlay = false;
			setBtnState();
			
			autoSwitchMode();
			
			resetReelLights();
		}
		
		/// <summary>
		/// Stops the reel lights and sets each sprite alpha to 0, undoing the alpha of 1 set as
		/// each reel completed.
		/// </summary>
		private void resetReelLights()
		{
			stopLights(m_reelLightList);
			
			int l = 0;
			int count = m_reelLightList.Count;
			for(l=0;l<count;l++)
			{
				m_reelLightList[l].setSpriteAlpha(0,0f);
			}
		}
		
		/// <summary>
		/// Last step of every result chain. Awards are shown, then the run continues only if
		/// auto-continue is on. It stops for a single award, for a full weapon list, or when the
		/// held item count from setLeftItemCount reaches 0 in Type_Ten. In Type_Hot with no items
		/// left, it continues by paying gold.
		/// </summary>
		protected void onFinalEffectAllComplete(UIAbstractEffectHookWrapper wrapper)
		{
			//show aread
			showAward();
			
			if(m_bGoOn)
			{
				// The held item count drives the decision below; setLeftcount only refreshes the
				// remaining-draw text and progress lights.
				int leftCount = setLeftItemCount();
				
				setLeftcount();
				
				if (m_msg.awards.Count == 1)
				{
					resetGambleState();
					return;
				}

				bool isFull = judgeFull();
				
				if (isFull)
				{
					resetGambleState();
					return;
				}
				
				if (leftCount <= 0)
				{
					if (m_curType == kWeaponDrawType.Type_Hot)
					{
						int cGold = AppCC.instance.myPlayerController.getRoleData().getGold();
						int needGold = (int)m_btnGold.m_userLabel.getParam();
						// Gold equal to the price also stops the run: with 100 gold and a price of
						// 100 the run ends.
						if(cGold <= needGold)
						{
							resetGambleState();
							return;
						}
						// The first continuation asks through a prompt tagged "startGoldGoOn", and
						// onPromptResponse then sends the draw or ends the run. Later
						// continuations send straight away.
						if(m_bFirstAskGold == true)
						{
							String msg = LanguageConfig.instance.getCommonString(819, new object[]{needGold});
							ApplicationControllerCenter.getInstance().promptApplicationController().showPromptMessageBox(msg,string.Empty,
							                                                                                             "startGoldGoOn",PromptDefine.ButtonStyle.Ok | PromptDefine.ButtonStyle.Cancel,this,PromptDefine.AudioStyle.Confirm);
						}
						else
						{
							m_vo.m_key = (int)m_curType;
							ApplicationFacade.getInstance().SendNotification("WEAPON_DRAW_DO",m_vo);
						}
					}
					else
					{
						resetGambleState();
					}

				}
				else
				{
					m_vo.m_key = (int)m_curType;
					ApplicationFacade.getInstance().SendNotification("WEAPON_DRAW_DO",m_vo);
				}
			}
			else
			{
				resetGambleState();
			}
		}
		
		/// <summary>
		/// Returns false when const config 60 is not available, so no target effects play and the
		/// chain goes straight to its callback.
		/// </summary>
		protected bool isTargetFinalId(int id)
		{
			initFinalTargetsConfig();
			if(m_finalTargetsConfig == null)
			{
				return false;
			}
			
			return m_finalTargetsConfig.getValueList().Contains(id);
		}
		
		protected void initFinalTargetsConfig()
		{
			if(m_finalTargetsConfig == null)
			{
				m_finalTargetsConfig = ConfigDataManagerCenter.getConstConfig(60);
			}
		}
		
		/// <summary>
		/// A visible notice sprite on the check button means auto-continue is on, which selects the
		/// fast durations. m_reelList needs at least three reels.
		/// </summary>
		private void setReelSpeed( )
		{
			if(m_btnCheckGoOn.m_noticeSP.visible)
			{
				m_reelList[0].duration = m_fastReelSpeed.x;
				m_reelList[1].duration = m_fastReelSpeed.y;
				m_reelList[2].duration = m_fastReelSpeed.z;
			}
			else
			{
				m_reelList[0].duration = m_normalReelSpeed.x;
				m_reelList[1].duration = m_normalReelSpeed.y;
				m_reelList[2].duration = m_normalReelSpeed.z;
			}
		}
		
		/// <summary>
		/// Picks Type_Hot when the player holds at least the amount of the item named in the Hot
		/// config's consume entry, and Type_Ten otherwise.
		/// </summary>
		private void defaultSelect()
		{
			m_curType = kWeaponDrawType.Type_Ten;
			
			WeaponDrawConfigData cData = (WeaponDrawConfigData)ConfigDataManagerCenter.getInstance().getData(162, (int)kWeaponDrawType.Type_Hot);
			KeyValueVO vo = ConsumeUtility.getComsumeListSubsFirstVO(cData.getOneConsume().m_key,cData.getOneConsume().m_value);
			
			int cCount = ConsumeUtility.getMyCountBy(vo.m_key,string.Empty);
			
			if (cCount >= vo.m_value)
			{
				m_curType = kWeaponDrawType.Type_Hot;
			}
			else
			{
				m_curType = kWeaponDrawType.Type_Ten;
			}
		}
		
		/// <summary>
		/// Returns the window to idle: flags reset, reels, lights and effects stopped, texts and
		/// buttons cleared. The mode is re-chosen by defaultSelect before clearMode stops the
		/// background music.
		/// </summary>
		public void reset()
		{
			m_bGoOn = false;
			m_bFirstAskGold = true;
			
			setReelSpeed();
			
			stopReels(m_reelList);
			stopLights(m_lightAnimationList,true);	
			stopLights(m_lightList);
			stopLights(m_kuLouList);
			
			resetReelLights();
			
			UIEffectHookWrapper.stopAndHideEffect(m_commonEffect,true);
			UIEffectHookWrapper.stopAndHideEffect(m_fastEffect,true);
			UIEffectHookWrapper.stopAndHideEffect(m_matchFullEffect,true);
			UIEffectHookWrapper.stopAndHideEffects(m_matchTargetEffects);
			UIEffectHookWrapper.stopAndHideEffect(m_gotWeaponEffect,true);
			
			hideProgressLights();
			
			defaultSelect();
			
			m_isPlay = false;
			
			m_itemCountTxt.m_label.text = string.Empty;
			m_itemCountTxt.m_content.text = string.Empty;
			m_itemCountTxt.m_content2.text = string.Empty;
			
			m_btnStart.hide();
			m_btnStop.hide();
			m_btnSwitch.hide();
			
			m_btnSwitch.m_noticeSP.hide();
			m_btnSwitch.m_btnIconSP.hide();
			
			m_highNoticeSP.hide();
			m_normalNoticeSP.hide();
			
			m_btnCheckGoOn.m_noticeSP.hide();
			
			m_leftTxt.m_label.text = string.Empty;
			m_leftTxt.m_content.text = string.Empty;
			
			m_freeTxt.hide();
			
			clearMode();
		}
		
		/// <summary>
		/// Each light is shown before it is started, since the stop helpers may have hidden it.
		/// </summary>
		private void playLights(List<UIExtNeonLight> list)
		{
			int count = list.Count;
			for(int l=0;l<count;l++)
			{
				list[l].show();
				list[l].start();
			}
		}
		
		private void playLightAnimations(List<UIExtNeonLight> list)
		{
			int count = list.Count;
			for(int l=0;l<count;l++)
			{
				list[l].show();
				list[l].startAnimation();
			}
		}
		
		/// <summary>
		/// With hide set, the lights are also hidden; switchToFastMode uses this for the plain
		/// lights, while normal mode hides the animated ones.
		/// </summary>
		private void stopLights(List<UIExtNeonLight> list,bool hide = false)
		{
			int count = list.Count;
			for(int l=0;l<count;l++)
			{
				list[l].stop();
				
				if(hide)
				{
					list[l].hide();
				}
			}
		}
		
		/// <summary>
		/// Out-of-range indices are ignored instead of throwing.
		/// </summary>
		private void stopLightAt(List<UIExtNeonLight> list,int index)
		{
			if( index < 0 || index >= list.Count)
			{
				return;
			}
			
			list[index].stop();
		}
		
		private void playReels(List<UIExtReel> list)
		{
			int count = list.Count;
			for(int l=0;l<count;l++)
			{
				list[l].start();
			}
		}
		
		/// <summary>
		/// Calls ready() before stop() on every reel, the same sequence onInitWrapper applies to a
		/// new reel.
		/// </summary>
		private void stopReels(List<UIExtReel> list)
		{
			int count = list.Count;
			for(int l=0;l<count;l++)
			{
				list[l].ready();
				list[l].stop();
			}
		}
		
		/// <summary>
		/// Normal-mode presentation: background music 11, plain lights, the common effect, and
		/// progress tweens and kuLou lights stopped. switchToFastMode is its mirror with music 12.
		/// </summary>
		private void switchToNormalMode()
		{
			ApplicationControllerCenter.getInstance().audioApplicationController().playBGMByUI(11,AudioPlayer.StartMode.Immediate,AudioPlayer.StopMode.Immediate);
			

			stopLights(m_lightAnimationList,true);	
			playLights(m_lightList);
			
			UIEffectHookWrapper.stopAndHideEffect(m_fastEffect,true);
			UIEffectHookWrapper.playEffect(m_commonEffect);
			
			
			
			stopProgressLights();
			stopLights(m_kuLouList);
		}
		
		private void switchToFastMode()
		{
			ApplicationControllerCenter.getInstance().audioApplicationController().playBGMByUI(12,
			                                                                                  AudioPlayer.StartMode.Immediate,
			                                                                                  AudioPlayer.StopMode.Immediate);
			
			
			stopLights(m_lightList,true);
			playLightAnimations(m_lightAnimationList);
			
			UIEffectHookWrapper.stopAndHideEffect(m_commonEffect,true);
			UIEffectHookWrapper.playEffect(m_fastEffect);
			
			playProgressLights();
			playLights(m_kuLouList);
		}
		
		/// <summary>
		/// Applies the presentation for m_curType; called after any mode change or the end of a
		/// run.
		/// </summary>
		public void autoSwitchMode()
		{
			if(m_curType == kWeaponDrawType.Type_Ten)
			{
				switchToNormalMode();
			}
			else
			{
				switchToFastMode();
			}
		}
		
		/// <summary>
		/// Stops both background tracks whatever the mode; only the order of the two calls depends
		/// on m_curType.
		/// </summary>
		public void clearMode()
		{
			if(m_curType == kWeaponDrawType.Type_Ten)
			{
				ApplicationControllerCenter.getInstance().audioApplicationController().stopBGMByUI(11);
				
				ApplicationControllerCenter.getInstance().audioApplicationController().stopBGMByUI(12);
			}
			else
			{
				ApplicationControllerCenter.getInstance().audioApplicationController().stopBGMByUI(12);
				
				ApplicationControllerCenter.getInstance().audioApplicationController().stopBGMByUI(11);
			}
		}
		
		/// <summary>
		/// Updates the free-draw text for the current mode and records in m_freeTxt's param whether
		/// a free draw is ready, 1 for ready and 0 otherwise. A cdlong of 0 means ready, a positive
		/// value is a countdown, and a negative value hides the text.
		/// </summary>
		public void setFreeCdTxt()
		{
			
			WeaponDrawConfigData cData = (WeaponDrawConfigData)ConfigDataManagerCenter.getInstance().getData(162, (int)m_curType);
			ClientWeaponDrawInfo drawInfo = ApplicationControllerCenter.getInstance().itemController.getWeaponDraw(m_curType);
			
			// The flag is cleared first so a stale 1 never survives a mode change; setBtnState
			// reads it as hasFree.
			m_freeTxt.setParam(0);
			
			if(drawInfo.cdlong >= 0)
			{
				m_freeTxt.show();
				
				int cd = drawInfo.cdlong;
				if(cd > 0)
				{
					string tempStr = GameFunction.getCountDownStr(cd);
					
					m_freeTxt.m_label.text = LanguageConfig.instance.getCommonString(878,tempStr);
				}
				else
				{
					m_freeTxt.m_label.text =  LanguageConfig.instance.getCommonString(879);
					m_freeTxt.setParam(1);
				}
			}
			else
			{
				m_freeTxt.hide();
			}
		}
		
		/// <summary>
		/// Computes the remaining draws as totalCount minus drawInfo.index minus 1. With 10 total
		/// and index 3, that gives 6, shown as "NO.06", and 4 progress lights are lit. It also
		/// refreshes the free-draw text, so callers that read m_freeTxt's param must call this
		/// first.
		/// </summary>
		public int setLeftcount()
		{
			WeaponDrawConfigData cData = (WeaponDrawConfigData)ConfigDataManagerCenter.getInstance().getData(162, (int)m_curType);
			int totalCount = cData.getTotleDropCount();
			
			ClientWeaponDrawInfo drawInfo = ApplicationControllerCenter.getInstance().itemController.getWeaponDraw(m_curType);
			int leftCount = totalCount - drawInfo.index - 1;
			
			showProgressLight(m_curType,leftCount,totalCount);
			
			if(leftCount <= 0)
			{
				if (m_curType == kWeaponDrawType.Type_Ten)
				{
					m_leftTxt.m_content.text = LanguageConfig.instance.getCommonString(854);
				}
				else
				{
					m_leftTxt.m_content.text = LanguageConfig.instance.getCommonString(734);
				}
				
				m_leftTxt.m_label.text = StringUtils.combine("NO.00");
			}
			else
			{
				if (m_curType == kWeaponDrawType.Type_Ten)
				{
					m_leftTxt.m_content.text = LanguageConfig.instance.getCommonString(853,new object[]{leftCount});
				}
				else
				{
					m_leftTxt.m_content.text = LanguageConfig.instance.getCommonString(733,new object[]{leftCount});
				}
				
				// Pads to two digits: 6 becomes "NO.06" and 12 becomes "NO.12". Zero or less
				// always shows "NO.00".
				if (leftCount >= 10)
				{
					m_leftTxt.m_label.text = StringUtils.combine("NO.", leftCount);
				}
				else
				{
					m_leftTxt.m_label.text = StringUtils.combine("NO.0", leftCount);
				}
			}
			
			setFreeCdTxt();
			
			return leftCount;
		}
		
		/// <summary>
		/// Lights showCount = totalCount - leftCount progress sprites. Type_Ten fills from index 0
		/// and needs totalCount no larger than the list. Type_Hot fills symmetric pairs from both
		/// ends: with 10 sprites and showCount 3, indices 0, 1, 2 and 9, 8, 7 light up.
		/// </summary>
		protected void showProgressLight(kWeaponDrawType type,int leftCount,int totalCount)
		{
			int showCount = totalCount - leftCount;
			
			if(type == kWeaponDrawType.Type_Ten)
			{
				for(int i=0;i<totalCount;i++)
				{
					if(i < showCount)
					{
						m_progressLightList[i].show();
					}
					else
					{
						m_progressLightList[i].hide();
					}
				}
			}
			else
			{
				// halfLen rounds up, so with an odd count such as 9 the loop reaches index 4,
				// which mirrors onto itself.
				int halfLen = Mathf.CeilToInt(m_progressLightList.Count * 0.5f);
				
				int count = halfLen;
				
				for(int i=0; i < count;i++)
				{
					if(i < showCount)
					{
						m_progressLightList[i].show();
						
						m_progressLightList[m_progressLightList.Count - 1 - i].show();
					}
					else
					{
						m_progressLightList[i].hide();
						
						m_progressLightList[m_progressLightList.Count - 1 -i].hide();
					}
				}
			}
		}
		
		protected void hideProgressLights()
		{
			int len = m_progressLightList.Count;
			for(int i=0;i<len;i++)
			{
				m_progressLightList[i].hide();
			}
		}
		
		protected void playProgressLights()
		{
			int len = m_progressLightTweenList.Count;
			int i = 0;
			for(i=0;i<len;i++)
			{
				m_progressLightTweenList[i].ResetToBeginning();
				
				m_progressLightTweenList[i].PlayForward();
			}
		}
		
		protected void stopProgressLights()
		{
			int len = m_progressLightTweenList.Count;
			int i = 0;
			for(i=0;i<len;i++)
			{
				m_progressLightTweenList[i].enabled = false;
				
				m_progressLightTweenList[i].ResetToBeginning();
			}
		}
		
		/// <summary>
		/// Shows the player's count of the current mode's consume item split into hundreds, tens
		/// and units, and returns the count. For example, 257 shows as 2, 5 and 7; 1234 shows as
		/// 12, 3 and 4, because the hundreds part is not capped.
		/// </summary>
		private int setLeftItemCount()
		{
			WeaponDrawConfigData cData = (WeaponDrawConfigData)ConfigDataManagerCenter.getInstance().getData(162, (int)m_curType);
			
			int restCount = 0;
			
			if (m_curType == kWeaponDrawType.Type_Ten)
			{
				KeyValueVO vo = ConsumeUtility.getComsumeListFirstVO(cData.getOneConsume().m_key,cData.getOneConsume().m_value);
				int cCount = ConsumeUtility.getMyCountBy(vo.m_key,string.Empty);
				
				restCount = cCount;
				
				int cHundredCount = cCount / 100;
				
				int cTenCount = (cCount - (cHundredCount * 100)) / 10;
				
				int cSingleCount = cCount - cTenCount *10 - cHundredCount * 100;
				
				m_itemCountTxt.m_label.text = cHundredCount.ToString();
				m_itemCountTxt.m_content.text = cTenCount.ToString();
				m_itemCountTxt.m_content2.text = cSingleCount.ToString();
			}
			else
			{
				KeyValueVO vo = ConsumeUtility.getComsumeListSubsFirstVO(cData.getOneConsume().m_key,cData.getOneConsume().m_value);
				int cCount = ConsumeUtility.getMyCountBy(vo.m_key,string.Empty);
				restCount = cCount;
				
				int cHundredCount = cCount / 100;
				
				int cTenCount = (cCount - (cHundredCount * 100)) / 10;
				
				int cSingleCount = cCount - cTenCount *10 - cHundredCount * 100;
				
				m_itemCountTxt.m_label.text = cHundredCount.ToString();
				m_itemCountTxt.m_content.text = cTenCount.ToString();
				m_itemCountTxt.m_content2.text = cSingleCount.ToString();
			}
			
			return restCount;
		}
		
		/// <summary>
		/// Marks the other mode as playable: in Type_Ten it checks the Hot config and may show
		/// m_highNoticeSP, and in Type_Hot it checks the Ten config and may show m_normalNoticeSP.
		/// The sprite shows when the player holds enough of that mode's item or that mode's
		/// cooldown is exactly 0.
		/// </summary>
		public void judgeCanDoState()
		{
			m_highNoticeSP.hide();
			m_normalNoticeSP.hide();
			
			UISpriteWrapper sp = null;
			WeaponDrawConfigData cData = null;
			KeyValueVO vo = null;
			
			ClientWeaponDrawInfo drawInfo = null;
			
			if (m_curType == kWeaponDrawType.Type_Ten)
			{
				cData = (WeaponDrawConfigData)ConfigDataManagerCenter.getInstance().getData(162, (int)kWeaponDrawType.Type_Hot);
				
				vo = ConsumeUtility.getComsumeListSubsFirstVO(cData.getOneConsume().m_key,cData.getOneConsume().m_value);
				
				sp = m_highNoticeSP;
				
				drawInfo = ApplicationControllerCenter.getInstance().itemController.getWeaponDraw(kWeaponDrawType.Type_Hot);
			}
			else
			{
				cData = (WeaponDrawConfigData)ConfigDataManagerCenter.getInstance().getData(162, (int)kWeaponDrawType.Type_Ten );
				
				
				vo = ConsumeUtility.getComsumeListFirstVO(cData.getOneConsume().m_key,cData.getOneConsume().m_value);
				
				sp = m_normalNoticeSP;
				
				drawInfo = ApplicationControllerCenter.getInstance().itemController.getWeaponDraw(kWeaponDrawType.Type_Ten);
			}
			
			int cCount = ConsumeUtility.getMyCountBy(vo.m_key,string.Empty);
			
			bool hasFree = false;
			
			if(drawInfo != null && drawInfo.cdlong == 0)
			{
				hasFree = true;
			}
			
			if(cCount >= vo.m_value || hasFree)
			{
				sp.show();
			}
		}
		
		/// <summary>
		/// Rebuilds buttons and counters for the current mode and does nothing during a draw.
		/// setLeftcount runs first because it sets the free-draw flag read just after. The check
		/// button needs system 147 open and, in Type_Hot, the VIP level's auto-draw permission.
		/// </summary>
		public void setBtnState()
		{
			if(m_isPlay)
			{
				return;
			}
			
			setLeftcount();
			
			judgeCanDoState();
			
			int hasFree = (int)m_freeTxt.getParam();
			
			WeaponDrawConfigData cData = (WeaponDrawConfigData)ConfigDataManagerCenter.getInstance().getData(162, (int)m_curType);
			
			KeyValueVO vo = ConsumeUtility.getComsumeListFirstVO(cData.getOneConsume().m_key,cData.getOneConsume().m_value);
			
			int cCount = ConsumeUtility.getMyCountBy(vo.m_key,string.Empty);
			
			m_btnSwitch.show();
			m_btnSwitch.enabled = true;
			
			m_btnCheckGoOn.enabled = true;
			
			m_btnStart.show();
			m_btnStop.hide();
			
			bool globalSwitchOn = AppCC.instance.myPlayerController.isSysOpen(147);
			
			if(globalSwitchOn)
			{
				m_btnCheckGoOn.show();
			}
			else
			{
				m_btnCheckGoOn.hide();
			}
			
			if (m_curType == kWeaponDrawType.Type_Ten)
			{
				
				UIUtility.hookLazyObjectWithWords(vo.m_key,string.Empty,m_hookItem);
				
				m_btnSwitch.m_noticeSP.hide();
				m_btnSwitch.m_btnIconSP.show();

				m_btnGold.hide();
				
				m_itemCountTxt.m_SP.spriteName = "daibi";
				
				int cHundredCount = cCount / 100;
				
				int cTenCount = (cCount - (cHundredCount * 100)) / 10;
				
				int cSingleCount = cCount - cTenCount *10 - cHundredCount * 100;
				
				m_itemCountTxt.m_label.text = cHundredCount.ToString();
				m_itemCountTxt.m_content.text = cTenCount.ToString();
				m_itemCountTxt.m_content2.text = cSingleCount.ToString();
				
				// In Type_Ten, start is enabled when the player holds enough items or a free draw
				// is ready; otherwise the digits flash and start is disabled.
				if(cCount < vo.m_value)
				{
					if(hasFree > 0)
					{
						m_itemCountTxt.m_label.setOrignalColor();
						m_itemCountTxt.m_content.setOrignalColor();
						m_itemCountTxt.m_content2.setOrignalColor();

						m_btnStart.isEnabled = true;
					}
					else
					{
						m_itemCountTxt.m_label.startErrorFlash();
						m_itemCountTxt.m_content.startErrorFlash();
						m_itemCountTxt.m_content2.startErrorFlash();
						
						m_btnStart.isEnabled = false;
					}
				
				}
				else
				{
					m_itemCountTxt.m_label.setOrignalColor();
					m_itemCountTxt.m_content.setOrignalColor();
					m_itemCountTxt.m_content2.setOrignalColor();


					m_btnStart.isEnabled = true;
				}
			}
			else
			{
				int roleVip = AppCC.instance.myPlayerController.getRoleData().getVipLevel();
				VipConfigData vipConfig = (VipConfigData)ConfigDataManagerCenter.getInstance().getData(56,roleVip);
				bool autoBuy = vipConfig.canAutoDrawWeapon();
				
				if(!autoBuy)
				{
					m_btnCheckGoOn.hide();
				}
				
				m_btnSwitch.m_noticeSP.show();
				m_btnSwitch.m_btnIconSP.hide();
				
				m_itemCountTxt.m_SP.spriteName = "daibi2";
				
				KeyValueVO vo2 = ConsumeUtility.getComsumeListSubsFirstVO(cData.getOneConsume().m_key,cData.getOneConsume().m_value);
				
				int gapCount = ConsumeUtility.getMyCountBy(vo2.m_key,string.Empty);
				
				UIUtility.hookLazyObjectWithWords(vo2.m_key,string.Empty,m_hookItem);
				
				int cHundredCount = gapCount / 100;
				
				int cTenCount = (gapCount - (cHundredCount * 100)) / 10;
				
				int cSingleCount = gapCount - cTenCount *10 - cHundredCount * 100;
				
				m_itemCountTxt.m_label.text = cHundredCount.ToString();
				m_itemCountTxt.m_content.text = cTenCount.ToString();
				m_itemCountTxt.m_content2.text = cSingleCount.ToString();
				
				// In Type_Hot, vo's required value is kept in the gold button's param;
				// onFinalEffectAllComplete and the gold click read it back as the gold price.
				m_btnGold.m_userLabel.setParam(vo.m_value);
				
				// Without enough of the Hot item and no free draw, start is hidden and the gold
				// button replaces it. That button is enabled only when the player holds at least
				// vo.m_value of vo's item.
				if(gapCount < vo2.m_value)
				{
					if(hasFree > 0)
					{
						m_itemCountTxt.m_label.setOrignalColor();
						m_itemCountTxt.m_content.setOrignalColor();
						m_itemCountTxt.m_content2.setOrignalColor();

						m_btnStart.isEnabled = true;
						m_btnGold.hide();
					}
					else
					{
						
						m_itemCountTxt.m_label.startErrorFlash();
						m_itemCountTxt.m_content.startErrorFlash();
						m_itemCountTxt.m_content2.startErrorFlash();

						m_btnGold.show();
						
						m_btnStart.hide();
						
						
						m_btnGold.m_userLabel.text = StringUtils.combine("x", vo.m_value.ToString());
						
						if(cCount < vo.m_value)
						{
							m_btnGold.m_userLabel.startErrorFlash();
							
							m_btnGold.isEnabled = false;
						}
						else
						{
							m_btnGold.m_userLabel.setOrignalColor();
							
							m_btnGold.isEnabled = true;
						}
					}
				}
				else
				{
					m_itemCountTxt.m_label.setOrignalColor();
					m_itemCountTxt.m_content.setOrignalColor();
					m_itemCountTxt.m_content2.setOrignalColor();
					
					m_btnGold.hide();
					m_btnStart.show();
					
					m_btnStart.isEnabled = true;
				}
			}
		}
		
		/// <summary>
		/// Latest award notification, kept for startReel, the result chain and showAward.
		/// </summary>
		private MessageAwardDropNoti m_msg;
		
		/// <summary>
		/// The award is known before the spin: storing it and starting the reels right away lets
		/// the reels stop on images built from it.
		/// </summary>
		public void saveAward(MessageAwardDropNoti msg)
		{
			m_msg = msg;
			
			startReel();
		}
		
		public void showAward()
		{
			if(m_msg == null)
			{
				return;
			}
			
			showAwardCommonTips(m_msg.awards);
		}
		
		/// <summary>
		/// Shows one float-up prompt per award with a positive value. Awards with no item config
		/// are skipped unless isShowNumValue accepts their key.
		/// </summary>
		public void showAwardCommonTips(List<AttrKeyValue> awards)
		{
			ItemConfigData itemconf = null;
			
			List<KeyValueVO> simpleItems = new List<KeyValueVO>();
			
			foreach(AttrKeyValue item in awards)
			{
				if (item.value <=0)
				{
					continue;
				}
				
				itemconf = (ItemConfigData)ConfigDataManagerCenter.getInstance().getData(32,item.key);
				
				if(itemconf == null)
				{
					if(!ConfigDataUtility.isShowNumValue(item.key))
					{
						continue;
					}
				}
				
				simpleItems.Clear();
				simpleItems.Add(new KeyValueVO(item.key,item.value));
				
				AppCC.instance.promptController.showPromptItemBoxFloatUp(simpleItems[0],PromptDefine.AudioStyle.Item);
			}
		}
		
		/// <summary>
		/// Locks the mode controls and marks the draw as playing. Without auto-continue, global
		/// events for the mediator are disabled until resetGambleState. With auto-continue, the
		/// stop button replaces start and gold so the user can end the chain.
		/// </summary>
		public void startReel()
		{
			m_btnSwitch.enabled = false;
			
			m_btnCheckGoOn.enabled = false;
			
			m_isPlay = true;
			
			if(!m_bGoOn)
			{
				UIRootWrapper.instance.disableGlobalEvent( "WEAPON_DRAW_MEDIATOR" );
			}
			else
			{
				UIRootWrapper.instance.enableGlobalEvent( "WEAPON_DRAW_MEDIATOR" );
				
				if(m_btnGold.visible)
				{
					m_btnGold.hide();
				}
				if(m_btnStart.visible)
				{
					m_btnStart.hide();
				}
				
				if(!m_btnStop.visible)
				{
					m_btnStop.show();
				}
			}
			
			if(m_finalImageIDList == null)
			{
				m_finalImageIDList = new List<int>();
			}
			else
			{
				m_finalImageIDList.Clear();
			}
			
			
			
			int imgId = 0;
			
			// Every image id is 1. A single award fills three entries so all reels match, and
			// multiple awards give one entry per award. The reel loop below indexes this list by
			// reel position, so a multi-award message needs at least as many awards as there are
			// reels.
			if(m_msg.awards.Count == 1)
			{
				WeaponConfigData wData = (WeaponConfigData)ConfigDataManagerCenter.getInstance().getData(48,m_msg.awards[0].key);
				
				imgId = 1;
				
				m_finalImageIDList.Add(imgId);
				m_finalImageIDList.Add(imgId);
				m_finalImageIDList.Add(imgId);
			}
			else
			{
				foreach(AttrKeyValue item in m_msg.awards)
				{
					ItemConfigData itemconf = (ItemConfigData)ConfigDataManagerCenter.getInstance().getData(32,item.key);
					
					int functSubType = itemconf.getFunSubType();
					
					WeaponConfigData wData = (WeaponConfigData)ConfigDataManagerCenter.getInstance().getData(48,functSubType);

					imgId = 1;
					
					m_finalImageIDList.Add(imgId);
				}
			}
			
			
			
			int reelCount = 0;
			
			foreach(UIExtReel reel in m_reelList)
			{
				int imgId2 = m_finalImageIDList[reelCount];
				
				reel.setFinalImageId(imgId2);
				reel.start();
				
				// Only the last reel in the list starts the running sound, so one loop plays for
				// the whole spin; onUIExtReelComplete stops it per reel.
				if(reelCount == m_reelList.Count - 1)
				{
					reel.playRunningAudio();
				}
				
				reelCount++;
			}
			
			playLights(m_reelLightList);
		}
		
		/// <summary>
		/// The weapon list is full when its size reaches the first value of const config 34. For
		/// example, with a limit of 50, the 50th weapon makes it full, and prompt 817 is shown
		/// before returning true.
		/// </summary>
		private bool judgeFull()
		{
			ConstConfigData cconf = ConfigDataManagerCenter.getConstConfig(34);
			
			int maxLen = cconf.getFirstIntValue();
			
			List<ClientWeapon> weaponList = ApplicationControllerCenter.getInstance().itemController.getALLWeaponList();
			
			int currLen = weaponList.Count;
			
			if(currLen >= maxLen)
			{
				string msg = LanguageConfig.instance.getCommonString(817);
				AppCC.instance.promptController.showPromptGuideBox(msg,true,PromptDefine.AudioStyle.Common);
				
				
				return true;
			}
			
			return false;
		}
		
		KeyValueVO m_vo;
		
		/// <summary>
		/// param is the tag string passed to showPromptMessageBox. Ok on "startGoldGoOn" stops
		/// later rounds from asking and sends the draw; any other button on that prompt ends the
		/// run.
		/// </summary>
		public void onPromptResponse(PromptDefine.ButtonStyle buttonStyle,object param) 
		{
			string p = (string)param;

			if(buttonStyle == PromptDefine.ButtonStyle.Ok)
			{
				if(p.Contains("startGoldGoOn"))
				{
					m_bFirstAskGold = false;
					
					m_vo.m_key = (int)m_curType;
					ApplicationFacade.getInstance().SendNotification("WEAPON_DRAW_DO",m_vo);
				}
			}
			else
			{
				if(p.Contains("startGoldGoOn"))
				{
					resetGambleState();
				}
			}
		}
		
		public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
		{
			// Start is refused while the weapon list is full. Auto-continue needs the check button
			// both visible and ticked, since a hidden but ticked button must not chain draws.
			if(wrapper.Equals(m_btnStart))
			{
				bool isFull = judgeFull();
				
				if (isFull)
				{
					return;
				}
				
				m_bGoOn = false;
				
				if(m_btnCheckGoOn.m_noticeSP.visible && m_btnCheckGoOn.visible)
				{
					m_bGoOn = true;
				}
				
				m_vo.m_key = (int)m_curType;
				
				ApplicationFacade.getInstance().SendNotification("WEAPON_DRAW_DO",m_vo);
			}
			else if(wrapper.Equals(m_btnGold))
			{
				// A manual gold click starts a fresh run, so the first-ask flag is reset. Only a
				// Hot-mode run with auto-continue asks for confirmation; otherwise the draw is
				// sent directly.
				m_bFirstAskGold = true;

				m_bGoOn = false;
				
				if(m_btnCheckGoOn.m_noticeSP.visible && m_btnCheckGoOn.visible)
				{
					m_bGoOn = true;
				}

				//check gold
				if(m_curType == kWeaponDrawType.Type_Hot && m_bGoOn)
				{
					int needGold = (int)m_btnGold.m_userLabel.getParam();
					String msg = LanguageConfig.instance.getCommonString(819, new object[]{needGold});
					ApplicationControllerCenter.getInstance().promptApplicationController().showPromptMessageBox(msg,string.Empty,
					                                                                                             "startGoldGoOn",PromptDefine.ButtonStyle.Ok | PromptDefine.ButtonStyle.Cancel,this,PromptDefine.AudioStyle.Confirm);
				}
				else
				{
					m_vo.m_key = (int)m_curType;
					ApplicationFacade.getInstance().SendNotification("WEAPON_DRAW_DO",m_vo);
				}
			}
			else if(wrapper.Equals(m_btnSwitch))
			{
				// Switching mid-draw is ignored; after a switch, the buttons and presentation are
				// rebuilt for the new mode.
				if(m_isPlay){return;}
				
				if(m_curType == kWeaponDrawType.Type_Hot)
				{
					m_curType = kWeaponDrawType.Type_Ten;
				}
				else
				{
					m_curType = kWeaponDrawType.Type_Hot;
				}
				
				setBtnState();
				
				autoSwitchMode();
			}
			else if(wrapper.Equals(m_btnStop))
			{
				// Only clears the auto-continue flag; the current spin finishes, and
				// onFinalEffectAllComplete then ends the run.
				m_bGoOn = false;
				
				m_btnStop.hide();
			}
			else if(wrapper.Equals(m_btnCheckGoOn))
			{
				if(m_isPlay){return;}
				
				// The notice sprite's visibility is the stored auto-continue choice, and
				// setReelSpeed reads it to pick reel durations.
				if(m_btnCheckGoOn.m_noticeSP.visible)
				{
					m_btnCheckGoOn.m_noticeSP.hide();
				}
				else
				{
					m_btnCheckGoOn.m_noticeSP.show();
				}
				
				setReelSpeed();
			}
			else if( wrapper.Equals( m_btnWeapon ) )
			{
				GameFunction.showMediator("WEAPON_MEDIATOR");
			}
		}
		
		/// <summary>
		/// Double clicks and presses need no handling here; the listener interface requires these
		/// methods.
		/// </summary>
		public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
		{
		}
		
		public void onUIButtonWrapperPress(IUIButtonWrapper wrapper,bool pressed)
		{
		}
		
	}
}
