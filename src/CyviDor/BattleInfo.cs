/*
 * Drives the battle-prep panel that shows the player's head and network icons, HP/MP progress
 * bars, an SP bar with "full" effects, the gold/treasure/exp counters and the team voice buttons.
 * initView resets the click state, hides the SP elements and wires the voice buttons, and
 * setDetails fills the icon and bars from a RoleData. The animated setters (the "From" methods)
 * look up a tween component on the target's game object on first use, add one if none exists,
 * cache it in a field and restart it on each call. Voice button clicks flip global ear/mic flags,
 * then setTeamVoiceState reads those flags back to start or end the runtime voice session and grey
 * the icons. onDispose releases every wrapper and drops the cached tweens and callback.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace CyviDor
{
	/// <summary>
	/// 战斗前的准备信息界面(主界面左下区域显示)
	/// </summary>
	public class BattleInfo : UIWrapper,IUIButtonWrapperEventListener
	{
		public UISpriteWrapper m_background;

		public UISpriteWrapper m_headIcon;

		public UISpriteWrapper m_netIcon;

		public UILabelWrapper m_hpTitle;

		public UIProgressBarWrapper m_hpBar;

		public UILabelWrapper m_mpTitle;

		public UIProgressBarWrapper m_mpBar;

		public UISpriteWrapper m_spBar;

		public UILabelWrapper m_spCDLabel;

		public UIEffectHookWrapper m_spBecomeFullEffect;

		public UIEffectHookWrapper m_spFullEffect;

		public UISpriteWrapper m_goldIcon;

		public UILabelWrapper m_goldValue;

		public UISpriteWrapper m_treasureIcon;

		public UILabelWrapper m_treasureValue;

		public UISpriteWrapper m_expIcon;

		public UILabelWrapper m_expValue;

		/// <summary>
		/// Container for the two voice buttons; initView only wires the buttons when it is
		/// assigned, and setTeamVoiceState shows or hides it depending on the team's battle type.
		/// </summary>
		public UIWrapper m_teamVoiceCon;

		/// <summary>
		/// Clicks on these two buttons arrive in onUIButtonWrapperClick, which tells them apart
		/// with Equals and toggles TEAM_CAN_EAR or TEAM_CAN_MIC respectively.
		/// </summary>
		public UIImageButtonWrapper m_btnEar;
		public UIImageButtonWrapper m_btnVoice;

		/// <summary>
		/// Set by setDetails and cleared in onDispose; HideInInspector keeps it out of the Unity
		/// inspector even though it is public.
		/// </summary>
		[HideInInspector]
		public RoleData targetRoleData;

		/// <summary>
		/// 是否启用点击
		/// </summary>
		private bool m_enableClick;

		/// <summary>
		/// 界面被点击回调
		/// </summary>
		private UIStatic.UIDelegate<bool> m_clickCallback;

		/// <summary>
		/// 金币数量变化闪动效果
		/// </summary>
		private TweenNumber m_coinTween;

		/// <summary>
		/// 经验数量变化闪动效果
		/// </summary>
		private TweenNumber m_pointTween;

		/// <summary>
		/// HP变化闪动效果
		/// </summary>
		private TweenNumber m_hpTween;

		/// <summary>
		/// MP变化闪动效果
		/// </summary>
		private TweenNumber m_mpTween;

		/// <summary>
		/// SP变化闪动效果
		/// </summary>
		private TweenPercent m_spTween;

		#region 常量

		/// <summary>
		/// 数值变化锚点变化速度
		/// </summary>
		public const float VALUE_MOVE_SPEED = 0.001f;

		/// <summary>
		/// SP最小百分比
		/// </summary>
		private float m_spMin = 0.33f;
		/// <summary>
		/// SP最大百分比
		/// </summary>
		private float m_spMax = 0.9f;

		/// <summary>
		/// 血量变化闪动的速度
		/// </summary>
		public const float PERCENT_MOVE_SPEED = 2f;

		#endregion

		/// <summary>
		/// Base disposal runs first, then each wrapper goes through UIWrapperHelper and its field
		/// is nulled. The tween fields are only dropped here because they are components on those
		/// wrappers' game objects rather than objects this class creates separately.
		/// </summary>
		protected override void onDispose(bool destroy)
		{
			base.onDispose(destroy);
			UIWrapperHelper.instance.dispose(m_teamVoiceCon, false, destroy, true);
			m_teamVoiceCon = null;
			UIWrapperHelper.instance.dispose(m_btnEar, false, destroy, true);
			m_btnEar = null;
			UIWrapperHelper.instance.dispose(m_btnVoice, false, destroy, true);
			m_btnVoice = null;
			UIWrapperHelper.instance.dispose(m_background, false, destroy, true);
			m_background = null;
			UIWrapperHelper.instance.dispose(m_headIcon, false, destroy, true);
			m_headIcon = null;
			UIWrapperHelper.instance.dispose(m_netIcon, false, destroy, true);
			m_netIcon = null;
			UIWrapperHelper.instance.dispose(m_hpTitle, false, destroy, true);
			m_hpTitle = null;
			UIWrapperHelper.instance.dispose(m_hpBar, false, destroy, true);
			m_hpBar = null;
			UIWrapperHelper.instance.dispose(m_mpTitle, false, destroy, true);
			m_mpTitle = null;
			UIWrapperHelper.instance.dispose(m_mpBar, false, destroy, true);
			m_mpBar = null;
			UIWrapperHelper.instance.dispose(m_spBar, false, destroy, true);
			m_spBar = null;
			UIWrapperHelper.instance.dispose(m_spCDLabel, false, destroy, true);
			m_spCDLabel = null;
			UIWrapperHelper.instance.dispose(m_spBecomeFullEffect, false, destroy, true);
			m_spBecomeFullEffect = null;
			UIWrapperHelper.instance.dispose(m_spFullEffect, false, destroy, true);
			m_spFullEffect = null;
			UIWrapperHelper.instance.dispose(m_goldIcon, false, destroy, true);
			m_goldIcon = null;
			UIWrapperHelper.instance.dispose(m_goldValue, false, destroy, true);
			m_goldValue = null;
			UIWrapperHelper.instance.dispose(m_treasureIcon, false, destroy, true);
			m_treasureIcon = null;
			UIWrapperHelper.instance.dispose(m_treasureValue, false, destroy, true);
			m_treasureValue = null;
			UIWrapperHelper.instance.dispose(m_expIcon, false, destroy, true);
			m_expIcon = null;
			UIWrapperHelper.instance.dispose(m_expValue, false, destroy, true);
			m_expValue = null;
			targetRoleData = null;
			m_clickCallback = null;
			m_coinTween = null;
			m_pointTween = null;
			m_hpTween = null;
			m_mpTween = null;
			m_spTween = null;
		}

		/// <summary>
		/// 初始化显示的元素
		/// </summary>
		public void initView()
		{
			// Resetting to false makes the next setEnableClick(true) count as a rising edge, so
			// the become-full effect plays again.
			m_enableClick = false;
			
			// clearCDLabel writes m_spCDLabel without a null check, so that label must be assigned
			// even though the lines below guard it.
			clearCDLabel();
			
			if( m_spBar != null )
			{
				m_spBar.hide();
			}
			
			if( m_spCDLabel != null )
			{
				m_spCDLabel.hide();
			}
			
			if( m_spBecomeFullEffect != null )
			{
				m_spBecomeFullEffect.hide();
			}
			
			if( m_spFullEffect != null )
			{
				m_spFullEffect.hide();
			}

			if (m_teamVoiceCon != null)
			{
				// When the container exists, both buttons are expected to be assigned; registering
				// this instance routes their clicks to onUIButtonWrapperClick.
				m_btnEar.addListener(this);
				m_btnVoice.addListener(this);
				setTeamVoiceState();
			}
		}
		
		/// <summary>
		/// 显示资源相关的UI
		/// </summary>
		public void showPropView()
		{
			// Assumes all six resource wrappers are assigned; hidePropView has the same
			// precondition.
			m_goldIcon.show();
			m_goldValue.show();

			m_expIcon.show();
			m_expValue.show();

			m_treasureIcon.show();
			m_treasureValue.show();
		}
		
		/// <summary>
		/// 隐藏资源相关的UI
		/// </summary>
		public void hidePropView()
		{
			m_goldIcon.hide();
			m_goldValue.hide();
			
			m_expIcon.hide();
			m_expValue.hide();
			
			m_treasureIcon.hide();
			m_treasureValue.hide();
		}

		/// <summary>
		/// 设置界面详情
		/// </summary>
		/// <param name="roleData"> 角色数据 </param>
		public void setDetails(RoleData roleData)
		{
			// Current HP and MP are cast to int before being handed to the bars, while the maxima
			// are passed as returned by RoleData.
			targetRoleData = roleData;

			// 获取头像图片
			m_headIcon.spriteName = RoleData.getCareerHeadStr(roleData.getCareer());
		    // 设置角色血量
			setHp((int)roleData.getCurrentHP(), roleData.getHP());
			// 设置角色蓝量
			setMp((int)roleData.getCurrentMP(), roleData.getMP());
		}


		/// <summary>
		/// 切换到普通职业图标
		/// </summary>
		public void switchToCommonIcons()
		{
		}
		
		/// <summary>
		/// 切换到修行职业图标
		/// </summary>
		public void switchToXiuXingIcons()
		{
		}
		
		/// <summary>
		/// 设置金币
		/// </summary>
		public void setGold(int value)
		{
			m_goldValue.text = value.ToString();
		}

		/// <summary>
		/// 设置积分
		/// </summary>
		public void setTreasure(int value, int total)
		{
			// Shows the pair as "value/total", for example 3 and 10 become "3/10".
			m_treasureValue.text = string.Format("{0}/{1}", value, total);
		}

		public void clearTreasure()
		{
			m_treasureValue.text = string.Empty;
		}

		/// <summary>
		/// 设置经验
		/// </summary>
		public void setExp(int value)
		{
			m_expValue.text = value.ToString();
		}

		/// <summary>
		/// 设置金币的历程变化
		/// </summary>
		/// <param name="from"> 开始 </param>
		/// <param name="to"> 结束 </param>
		public void setGoldFrom(int from, int to)
		{
			// 控制金币 
			int tFrom;
			// The tween starts from the number already shown in the label; from is used only when
			// the label text does not parse as an int, such as when it is empty.
			if (!int.TryParse(m_goldValue.text, out tFrom))
			{
				tFrom = from;
			}

			// No tween is started when the shown value already equals the target.
			if (tFrom == to)
			{
				return;
			}

			// The component is fetched once, added only if the game object lacks one, and then
			// reused from the field on later calls.
			if (m_coinTween == null)
			{
				m_coinTween = m_goldValue.gameObject.GetComponent<TweenNumber>();
			}

			if (m_coinTween == null)
			{
				m_coinTween = m_goldValue.gameObject.AddComponent<TweenNumber>();
			}

			m_coinTween.from = tFrom;
			m_coinTween.to = to;
			// Duration uses from and to rather than the shown value: from 0 to 500 gives 0.001 *
			// 500 = 0.5 seconds.
			m_coinTween.duration = VALUE_MOVE_SPEED * Mathf.Abs(from - to);

			// Resetting before playing restarts the count from tFrom even if an earlier tween is
			// still running.
			m_coinTween.ResetToBeginning();
			m_coinTween.PlayForward();
		}

		/// <summary>
		/// 设置积分的历程变化
		/// </summary>
		/// <param name="from"> 开始 </param>
		/// <param name="to"> 结束 </param>
		public void setTreasureFrom(int from, int to)
		{
			// Treasure animation is left to the label's own setDynamicNum with from and to rather
			// than a cached TweenNumber.
			m_treasureValue.setDynamicNum(from, to, 0.5f, 0f, null, null, false);
		}

		/// <summary>
		/// 设置经验的历程变化
		/// </summary>
		/// <param name="from"> 开始 </param>
		/// <param name="to"> 结束 </param>
		public void setExpFrom(int from, int to)
		{
			// 控制经验 
			int tFrom;
			// Same scheme as setGoldFrom: start from the shown number, fall back to from, and skip
			// when nothing changes.
			if (!int.TryParse(m_expValue.text, out tFrom))
			{
				tFrom = from;
			}
			
			if (tFrom == to)
			{
				return;
			}
			
			if (m_pointTween == null)
			{
				m_pointTween = m_expValue.gameObject.GetComponent<TweenNumber>();
			}
			
			if (m_pointTween == null)
			{
				m_pointTween = m_expValue.gameObject.AddComponent<TweenNumber>();
			}
			
			m_pointTween.from = tFrom;
			m_pointTween.to = to;
			m_pointTween.duration = VALUE_MOVE_SPEED * Mathf.Abs(from - to);
			
			m_pointTween.ResetToBeginning();
			m_pointTween.PlayForward();
		}
		
		/// <summary>
		/// 设置角色的血量
		/// </summary>
		/// <param name="value"> 该角色的血量 </param>
		/// <param name="total"> 该角色的总血量 </param>
		public void setHp(int value,int total)
		{
			// Sets the bar range to 0..total with value as its current value; no tween is
			// involved.
			m_hpBar.setValue(value, 0, total, false);
		}
		
		/// <summary>
		/// 设置角色的蓝量
		/// </summary>
		/// <param name="value"> 该角色的蓝量 </param>
		/// <param name="total"> 该角色的总蓝量 </param>
		public void setMp(int value,int total)
		{
			m_mpBar.setValue(value, 0, total, false);
		}

		/// <summary>
		/// SP always goes through the animated path.
		/// </summary>
		public void setSp(int value, int total)
		{
			setSPFrom(value, total);
		}
		
		/// <summary>
		/// 历程变化该角色的血量
		/// </summary>
		/// <param name="value"> 该角色的血量 </param>
		/// <param name="total"> 该角色的总血量 </param>
		public void setHPFrom(int value,int total, bool directly = false)
		{
			if (directly)
			{
				// Disabling a running tween stops it from overwriting the value that is about to
				// be set directly.
				if (m_hpTween != null)
				{
					m_hpTween.enabled = false;
				}
				m_hpBar.setValue(value, 0, total, true);
			}
			else
			{
				// A changed maximum is applied first while the current value is kept, so
				// getCurrentPercent below is measured against the new total.
				if (m_hpBar.getMaxValue() != total)
				{
					m_hpBar.setValue(m_hpBar.getCurrentValue(), m_hpBar.getMinValue(), total, false);
				}
				if (value == m_hpBar.getCurrentValue())
				{
					return;
				}

				if (m_hpTween == null)
				{
					m_hpTween = m_hpBar.gameObject.GetComponent<TweenNumber>();
				}
				
				if (m_hpTween == null)
				{
					m_hpTween = m_hpBar.gameObject.AddComponent<TweenNumber>();
				}
				
				m_hpTween.from = m_hpBar.getCurrentValue();
				m_hpTween.to = value;
				
				// Duration scales with the percentage distance, so a full-bar swing takes
				// PERCENT_MOVE_SPEED = 2 seconds. Example: total 1000, bar at 80%, value 300 gives
				// |0.3 - 0.8| * 2 = 1 second.
				m_hpTween.duration = PERCENT_MOVE_SPEED * Mathf.Abs(value / (float)total - m_hpBar.getCurrentPercent());
				
				m_hpTween.ResetToBeginning();
				m_hpTween.PlayForward();
			}
		}
		
		/// <summary>
		/// 历程变化该角色的蓝量
		/// </summary>
		/// <param name="value"> 该角色的蓝量 </param>
		/// <param name="total"> 该角色的总蓝量 </param>
		public void setMPFrom(int value,int total)
		{
			// Same rescale-then-tween sequence as the HP path, but with no direct option.
			if (m_mpBar.getMaxValue() != total)
			{
				m_mpBar.setValue(m_mpBar.getCurrentValue(), m_mpBar.getMinValue(), total, false);
			}
			if (value == m_mpBar.getCurrentValue())
			{
				return;
			}
			
			if( m_mpTween == null )
			{
				m_mpTween = m_mpBar.gameObject.GetComponent<TweenNumber>();
			}
			
			if( m_mpTween == null )
			{
				m_mpTween = m_mpBar.gameObject.AddComponent<TweenNumber>();
			}
			
			m_mpTween.from = m_mpBar.getCurrentValue();
			m_mpTween.to = value;
			
			m_mpTween.duration = PERCENT_MOVE_SPEED * Mathf.Abs(value/(float)total - m_mpBar.getCurrentPercent());
			
			m_mpTween.ResetToBeginning();
			m_mpTween.PlayForward();
		}

		public void setSPFrom(int value, int total)
		{
			// Float division keeps the fraction, so 30 of 100 gives 0.3 instead of integer 0.
			setSPFrom((float) value/total);
		}
		
		/// <summary>
		/// 历程变化该角色的SP
		/// </summary>
		/// <param name="percent"> 该角色的SP百分比 </param>
		public void setSPFrom(float percent)
		{
			if (m_spTween == null)
			{
				m_spTween = m_spBar.gameObject.GetComponent<TweenPercent>();
			}

			if (m_spTween == null)
			{
				m_spTween = m_spBar.gameObject.AddComponent<TweenPercent>();
			}

			// A still-running SP tween is forced to its end on the bar before the new one is
			// configured.
			if (m_spTween.enabled)
			{
				m_spBar.forceEndTween();
			}

			// Animation runs only when percent is at least 0.1 above m_spMin (0.33), so below 0.43
			// nothing moves. At 0.7 or more above the minimum the duration is 0.1 seconds.
			// Otherwise it is 0.02 per whole tenth: 0.9 gives (int)5.7 = 5, so 0.1 seconds, and
			// 0.5 gives (int)1.7 = 1, so 0.02 seconds.
			if ((percent - m_spMin) >= 0.1f)
			{
				if ((percent - m_spMin) >= 0.7f)
				{
					m_spTween.duration = PERCENT_MOVE_SPEED / 20f;
				}
				else
				{
					m_spTween.duration = PERCENT_MOVE_SPEED / 100f * (int)((percent - m_spMin) * 10);
				}
				// Each run starts from m_spMin, not from the bar's current fill.
				m_spTween.from = m_spMin;
				m_spTween.to = percent;
				// A completion delegate is added on every run; onSpTweenComplete removes it again
				// when it fires.
				m_spTween.onFinished.Add(new EventDelegate(this,"onSpTweenComplete"));
				
				m_spTween.ResetToBeginning();
				m_spTween.PlayForward();
			}
		}

		/// <summary>
		/// Every finished SP tween sets FRESHMAN_BOSS_GUIDE to 2 and posts
		/// GUIDE_BATTLE_BOSS_SP_END.
		/// </summary>
		protected void onSpTweenComplete()
		{
			EventDelegate.Remove(m_spTween.onFinished, onSpTweenComplete);
			GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.FRESHMAN_BOSS_GUIDE, 2);
			ApplicationFacade.getInstance().SendNotification("GUIDE_BATTLE_BOSS_SP_END");
		}
		
		/// <summary>
		/// 设置每次点击的回调
		/// </summary>
		/// <param name="callback"> 点击回调函数 </param>
		public void setClickCallback(UIStatic.UIDelegate<bool> callback)
		{
			m_clickCallback = callback;
		}
		
		/// <summary>
		/// 设置每次点击按钮回调是否有效
		/// </summary>
		/// <param name="value"> true表示可以点击 </param>
		public void setEnableClick(bool value)
		{
			// Only transitions act. A false-to-true change plays the one-shot become-full effect
			// and shows the persistent full effect, and a true-to-false change hides the
			// persistent one. Setting the same value again changes nothing visible.
			if (!m_enableClick && value)
			{
				if (m_spBecomeFullEffect != null)
				{
					m_spBecomeFullEffect.play(string.Empty);
				}
				
				if (m_spFullEffect != null)
				{
					m_spFullEffect.show();
				}
			}
			else if (m_enableClick && !value)
			{
				if (m_spFullEffect != null)
				{
					m_spFullEffect.hide();
				}
			}
			
			m_enableClick = value;
		}
		
		/// <summary>
		/// 设置特殊技能的CD文字
		/// </summary>
		/// <param name="value"> 特殊技能可以放出时间 </param>
		public void setCDLabel(string value)
		{
			m_spCDLabel.text = value;
		}
		
		/// <summary>
		/// 清空特殊技能CD文字
		/// </summary>
		public void clearCDLabel()
		{
			m_spCDLabel.text = string.Empty;
		}
		
		/// <summary>
		/// 更新网络状态
		/// </summary>
		/// <param name="state"> 网络状态 </param>
		public void updateNetState(int state)
		{
			// Which icon is shown for each state is decided by UIUtility.applyNetStateIcon.
			UIUtility.applyNetStateIcon(m_netIcon,state);
		}
		
		/// <summary>
		/// 是否显示网络状态图片
		/// </summary>
		public void showNetIcon(bool value)
		{
			if( m_netIcon == null )
			{
				return;
			}
			
			if( value )
			{
				m_netIcon.show();
			}
			else
			{
				m_netIcon.hide();
			}
		}
		
		/// <summary>
		/// 处理所有点击事件
		/// </summary>
		/// <param name="press"> 按压状态 </param>
		void OnPress(bool press)
		{
			// Only press-down is blocked while clicks are disabled; a release (press false) is
			// always forwarded to the callback.
			if (press && !m_enableClick)
			{
				return;
			}
			
			if (m_clickCallback != null)
			{
				m_clickCallback(press);
			}
		}

		/// <summary>
		/// Voice is allowed only when the player has a team and that team's battle config has fight
		/// type 2, 4, 5 or 7. Otherwise the container is hidden and the method returns before
		/// touching the voice session or sending the notification.
		/// </summary>
		public void setTeamVoiceState()
		{
			// 开启组队语音
			var team = AppCC.instance.teamController.getMyTeam();
			bool bCanVoice = false;

			//组队语音只有在[战斗类型]里面才可以开启
			if (team != null)
			{
				// The as-cast means a missing or differently typed config yields null, which
				// leaves voice disabled.
				var battleData = CDMC.instance.getData((int)ConfigDataType.BATTLE, team.battleid) as BattleConfigData;
				if (battleData != null)
				{
					if (battleData.getFightType() == 2
					    || battleData.getFightType() == 4
					    || battleData.getFightType() == 5
					    || battleData.getFightType() == 7)
					{
						bCanVoice = true;
					}
				}
			}

			if (!bCanVoice)
			{
				m_teamVoiceCon.hide();
				return;
			}

			// The session id stored in global state is cast to string and passed to
			// StartRuntimeVoice.
			var _teamid = (string)GlobalStateCenter.getInstance().getGlobalStateObject(GlobalStateCenter.StateType.TEAM_VOICE_SESSION);
			// 显示语音按钮
			m_teamVoiceCon.show();
			bool bCanEar = GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.TEAM_CAN_EAR);
			bool bCanMic = GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.TEAM_CAN_MIC);
			// Turning off listening also greys the mic. The runtime voice session starts only when
			// both ear and mic are on, and it ends otherwise.
			if (bCanEar)
			{
				UIUtility.recoverColorUISprite(m_btnEar.m_btnIconSP);
				if (bCanMic)
				{
					Debug.Log("StartRuntimeVoice:" + _teamid);
					RongyunFactory.rongyunHelper.StartRuntimeVoice(2, _teamid);
					UIUtility.recoverColorUISprite(m_btnVoice.m_btnIconSP);
				}
				else
				{
					Debug.Log("EndRuntimeVoice:" + _teamid);
					RongyunFactory.rongyunHelper.EndRuntimeVoice();
					UIUtility.grayColorUISprite(m_btnVoice.m_btnIconSP);
				}
			}
			else
			{
				Debug.Log("EndRuntimeVoice:" + _teamid);
				RongyunFactory.rongyunHelper.EndRuntimeVoice();
				UIUtility.grayColorUISprite(m_btnEar.m_btnIconSP);
				UIUtility.grayColorUISprite(m_btnVoice.m_btnIconSP);
			}

			// Sent after every pass that gets past the fight-type check, whichever way the session
			// was switched.
			ApplicationFacade.getInstance().SendNotification("JUDGE_TEAM_VOICE");
		}
		
		public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
		{
			// Toggles listening. Turning it off also forces TEAM_CAN_MIC to false, so the mic can
			// never stay on without listening. The prompt text depends on the new state, and
			// setTeamVoiceState then applies both flags.
			if (m_btnEar.Equals(wrapper))
			{
				bool bCanEar = GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.TEAM_CAN_EAR);
				bool bNewValue = !bCanEar;
				GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.TEAM_CAN_EAR, bNewValue);
				if (!bNewValue)
				{
					GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.TEAM_CAN_MIC, false);
					// 关闭麦克风
					string tips = LanguageConfig.instance.getCommonString(LanguageConfig.ERROR_MSG_2448);
					AppCC.instance.promptController.showSimplePromptFloatUpBox(tips, PromptDefine.AudioStyle.Item);
				}
				else
				{
					string tips = LanguageConfig.instance.getCommonString(LanguageConfig.ERROR_MSG_2447);
					AppCC.instance.promptController.showSimplePromptFloatUpBox(tips, PromptDefine.AudioStyle.Item);
				}
				setTeamVoiceState();
			}
			else if (m_btnVoice.Equals(wrapper))
			{
				// Toggles the mic. Turning it on also switches listening on if needed, so the
				// following setTeamVoiceState starts the voice session.
				bool bCanMic = GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.TEAM_CAN_MIC);
				bool bNewValue = !bCanMic;
				GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.TEAM_CAN_MIC, bNewValue);
				if (!bNewValue)
				{
					GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.TEAM_CAN_MIC, false);
					// 关闭麦克风
					string tips = LanguageConfig.instance.getCommonString(LanguageConfig.ERROR_MSG_2449);
					AppCC.instance.promptController.showSimplePromptFloatUpBox(tips, PromptDefine.AudioStyle.Item);
				}
				else
				{
					bool bCanEar = GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.TEAM_CAN_EAR);
					if (!bCanEar)
					{
						GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.TEAM_CAN_EAR, true);
					}
					
					string tips = LanguageConfig.instance.getCommonString(LanguageConfig.ERROR_MSG_2450);
					AppCC.instance.promptController.showSimplePromptFloatUpBox(tips, PromptDefine.AudioStyle.Item);
				}
				setTeamVoiceState();
			}
		}

		/// <summary>
		/// Required by IUIButtonWrapperEventListener; double clicks are ignored.
		/// </summary>
		public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
		{
			
		}

		/// <summary>
		/// Required by the listener interface; press events from the voice buttons are ignored.
		/// </summary>
		public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
		{
			
		}

	}
}
