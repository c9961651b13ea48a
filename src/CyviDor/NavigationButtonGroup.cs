/*
 * Manages a group of navigation buttons whose visibility depends on a list of disabled keys, and
 * animates a disabled button into view when it is activated. The disabled list is filled by
 * addDisableButton or by updateButtonStates, which hides buttons whose system is not open or
 * cannot be shown. activeButton takes a key out of that list, lays the group out before and after
 * the change, slides the displaced buttons with position tweens and, when the watched slide ends,
 * scales the new button in. A shrink state hides shrinkable buttons: setShrink applies it at once
 * and toggleShrinkButtons does it with staggered tweens.
 */
namespace CyviDor
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;

	// 导航按钮组
	public class NavigationButtonGroup : UIWrapperGroup<NavigationButton>
	{
		// 系统下的按钮的名字,需要跟NavigationGroup里面的名字一致
		// 按系统UISortType排序
		public const string BUTTON_KEY_ROLE					= "role";
		public const string BUTTON_KEY_SKILL				= "skill";
		public const string BUTTON_KEY_PET					= "pet";
		public const string BUTTON_KEY_WEAPON				= "weapon";
		public const string BUTTON_KEY_MAGIC				= "magic";
		public const string BUTTON_KEY_COMPOSE				= "compose";
		public const string BUTTON_KEY_DECORATE				= "decorate";
		public const string BUTTON_KEY_SEA					= "sea";
		public const string BUTTON_KEY_CITY					= "city";
		public const string BUTTON_KEY_BAG					= "bag";
		public const string BUTTON_KEY_TASK					= "task";
		public const string BUTTON_KEY_LING_SHOU			= "lingshou";
		public const string BUTTON_KEY_FIRST				= "firstpay";
		public const string BUTTON_KEY_KAIFU				= "kaifu";
		public const string BUTTON_KEY_7DAY					= "7day";
		public const string BUTTON_KEY_STONE				= "stone";
		public const string BUTTON_KEY_REACT				= "act";
		public const string BUTTON_KEY_PK					= "pk";
		public const string BUTTON_KEY_RISK					= "risk";
		public const string BUTTON_KEY_FB					= "facebook";
		public const string BUTTON_KEY_JINGJI				= "jingji";
		public const string BUTTON_KEY_FRIEND				= "friend";
		public const string BUTTON_KEY_MAIL					= "mail";
		public const string BUTTON_KEY_ACTIVE				= "active";
		public const string BUTTON_KEY_GANG					= "gang";
		public const string BUTTON_KEY_CHAT					= "chat";
		public const string BUTTON_KEY_SHOP					= "shop";
		public const string BUTTON_KEY_AVATAR				= "avatar";
		public const string BUTTON_KEY_BOAT					= "boat";
		public const string BUTTON_KEY_SIGN					= "sign";
		public const string BUTTON_KEY_SET					= "set";
		public const string BUTTON_KEY_LABA					= "laba";
		public const string BUTTON_KEY_RANK					= "rank";
		public const string BUTTON_KEY_BAND					= "band";
		public const string BUTTON_KEY_DAY_FIGHT			= "dayfight";
		public const string BUTTON_KEY_SHRINK				= "shrink";
		public const string BUTTON_KEY_XUEYUAN				= "xueyuan";
		public const string BUTTON_KEY_YUANZHENG			= "yuanzheng";
		public const string BUTTON_KEY_GONGGAO				= "gonggao";
		public const string BUTTON_KEY_JIANYU				= "jianyu";
		public const string BUTTON_KEY_JINGJICHANG			= "jingjichang";
		public const string BUTTON_KEY_MIJING				= "mijing";
		public const string BUTTON_KEY_XIUXING				= "xiuxing";
		public const string BUTTON_KEY_DOLL					= "doll";
		public const string BUTTON_KEY_PET_COPY				= "petcopy";
		public const string BUTTON_KEY_ACTIVITY				= "activity";
		public const string BUTTON_KEY_HUODONG				= "huodong";

		/// <summary>
		/// Button waiting to scale in after the other buttons finish sliding; null when the scale
		/// animation starts at once.
		/// </summary>
		private NavigationButton m_animateButton;
		/// <summary>
		/// Scale tween currently playing; its finish handler is onAnimationComplete.
		/// </summary>
		private TweenScale m_animateTween;
		/// <summary>
		/// The one slide tween whose finish triggers onMoveComplete; the other slides run
		/// unwatched.
		/// </summary>
		private TweenPosition m_moveTween;
		/// <summary>
		/// Completion callback for the latest activeButton call, run once from onAnimationComplete.
		/// </summary>
		private EventDelegate.Callback m_activeCallback;

		/// <summary>
		/// A key is added at most once here, because every adding path checks Contains first.
		/// </summary>
		private List<string> m_disableButtonList = new List<string>();
		/// <summary>
		/// Subset of the disabled keys; activeButton refuses these keys.
		/// </summary>
		private List<string> m_noUseButtonList = new List<string>();

		// 当前是否收缩
		private bool m_shrinkNow;
		/// <summary>
		/// Set when a button is activated while the group is shrunk, so the next extend lays the
		/// buttons out again before tweening them.
		/// </summary>
		private bool m_resortOnExtend;

		public NavigationButtonGroup() : base()
		{
		}

		/// <summary>
		/// Calls the base first, then disposes the pending animate button through the helper and
		/// drops the tween and callback references, so no later tween finish can act on them.
		/// </summary>
		protected override void onDispose(bool destroy)
		{
			base.onDispose(destroy);

			UIWrapperHelper.instance.dispose(m_animateButton, false, destroy, true);

			m_animateButton = null;
			m_animateTween = null;
			m_moveTween = null;

			m_activeCallback = null;
		}

		// 添加禁用的按鈕,如noUse为true,按钮位置显示为X号图标
		public void addDisableButton(string key, bool noUse = false)
		{
			// noUse is recorded only when the key is newly disabled; calling again for a key that
			// is already disabled with noUse true leaves it usable.
			if(!m_disableButtonList.Contains(key))
			{
				this.m_disableButtonList.Add(key);
				if(noUse && !m_noUseButtonList.Contains(key))
				{
					this.m_noUseButtonList.Add(key);
				}
			}
		}

		// 移除禁用的按鈕
		public void removeDisableButton(string key)
		{
			// Clears the key from both lists, so a removed key is neither hidden by
			// updateButtonStates nor refused by activeButton.
			if(m_disableButtonList.Contains(key))
			{
				this.m_disableButtonList.Remove(key);
			}
			if(m_noUseButtonList.Contains(key))
			{
				this.m_noUseButtonList.Remove(key);
			}
		}

		// 清除禁用的按鈕
		public void clearDisableButton()
		{
			this.m_disableButtonList.Clear();
			this.m_noUseButtonList.Clear();
		}

		// 这是禁用的按钮吗?
		public bool isDisableButton(string key)
		{
			return m_disableButtonList.Contains(key);
		}

		// 是不可用的按钮吗?
		public bool isNoUseButton(string key)
		{
			return m_noUseButtonList.Contains(key);
		}

		// 包含了一个按钮吗?
		public bool containsButton(int systemId, bool guideMode)
		{
			List<NavigationButton> buttons = getChildren();
			int count = buttons.Count;
			for (int i = 0; i < count; ++i)
			{
				// Outside guide mode, buttons flagged guideOpen are treated as absent.
				if (!guideMode && buttons[i].guideOpen)
				{
					continue;
				}
				if (buttons[i].systemId == systemId)
				{
					return true;
				}
			}

			return false;
		}

		// 激活按钮
		public bool activeButton(int systemId, IUIButtonWrapperEventListener listener, EventDelegate.Callback onActiveComplete = null)
		{
			// Stored before the lookups, so a call that returns false still replaces any pending
			// callback.
			m_activeCallback = onActiveComplete;

			NavigationButton buttonWrapper = getButtonBySystemId(systemId);
			if(buttonWrapper == null)
			{
				return false;
			}

			// Buttons marked noUse are never activated, and the listener is not attached to them.
			if(isNoUseButton(buttonWrapper.buttonKey))
			{
				return false;
			}

			// 这里才监听,前面的这些可能不需要监听
			buttonWrapper.addListener(listener);

			return activeButtonInner(buttonWrapper);
		}

		// 激活按钮
		public bool activeButton(string key, IUIButtonWrapperEventListener listener, EventDelegate.Callback onActiveComplete = null)
		{
			m_activeCallback = onActiveComplete;

			// 找到名字是这个的按钮
			NavigationButton buttonWrapper = getButtonByKey(key);
			if (buttonWrapper == null)
			{
				return false;
			}

			if (isNoUseButton(buttonWrapper.buttonKey))
			{
				return false;
			}

			// 添加监听
			buttonWrapper.addListener(listener);

			// 激活这个按钮吧
			return activeButtonInner(buttonWrapper);
		}

		// 重新排序
		public override void resort()
		{
			base.resort();

			// A full re-layout makes the pending extend re-layout unneeded.
			m_resortOnExtend = false;
		}

		// 重新排序孩子
		protected override void onResortChild(NavigationButton child)
		{
			base.onResortChild(child);

			// Records the position the base handling gave the child, so later tweens use it.
			child.doCachePosition();
		}

		// 激活按钮并播放动画
		protected bool activeButtonInner(NavigationButton button)
		{
			// Only a button that is still disabled can be activated; an already visible one
			// returns false with no animation.
			if(!m_disableButtonList.Contains(button.buttonKey))
			{
				return false;
			}

			// 收缩?
			if(m_shrinkNow && button.canShrink)
			{
				button.transform.localScale = Vector3.zero;
				this.m_disableButtonList.Remove(button.buttonKey);

				m_resortOnExtend = true;

				button.hide();
				onAnimationComplete();
				return true;
			}

			List<NavigationButton> oldChildren = new List<NavigationButton>();
			List<Vector3> oldPositions = new List<Vector3>();
			// Takes the layout before the button is shown, so the old positions exclude it.
			resortValues(oldChildren, oldPositions);

			button.transform.localScale = Vector3.zero;
			button.show();
			this.m_disableButtonList.Remove(button.buttonKey);

			List<NavigationButton> children = new List<NavigationButton>();
			List<Vector3> positions = new List<Vector3>();
			// Takes the layout again with the button shown; comparing the two gives each displaced
			// button its start and end.
			resortValues(children, positions);

			int buttonIndex = children.IndexOf(button);

			// 将按钮移动到新位置,做个动画
			button.transform.localPosition = positions[buttonIndex];
			// The new button is placed at its final slot right away at zero scale, so it only
			// needs the scale animation.
			button.doCachePosition(positions[buttonIndex]);

			// 如果按钮是在头部位置,就不移动其它按钮,直接做动画
			if(buttonIndex == 0 || (layoutReverse && buttonIndex == children.Count - 1))
			{
				this.m_animateButton = null;
				animateButton(button);
			}
			else
			{
				this.m_animateButton = button;

				int size = children.Count;

				// 移动其它按钮
				m_moveTween = null;
				if (layoutReverse)
				{
					// Reversed layout: the buttons after the new one shift. For example, with 5
					// children, buttonIndex 1 and 4 old positions, i = 2, 3, 4 give moveIndex 2,
					// 1, 0 and slide from old[1], old[2], old[3] to new[2], new[3], new[4].
					int moveIndex = 0;
					for (int i = buttonIndex + 1; i < size; ++i)
					{
						moveIndex = size - 1 - i;
						// Only the last button's tween reports completion, which then starts the
						// scale animation.
						if (i == size - 1)
						{
							this.m_moveTween = moveButton(children[i], oldPositions[oldPositions.Count - 1 - moveIndex], positions[positions.Count - 1 - moveIndex]);
							EventDelegate.Add(m_moveTween.onFinished, onMoveComplete);
						}
						else
						{
							moveButton(children[i], oldPositions[oldPositions.Count - 1 - moveIndex], positions[positions.Count - 1 - moveIndex]);
						}
					}
				}
				else 
				{
					// Normal layout: the buttons before the new one shift. For example, with
					// buttonIndex 2, children 0 and 1 slide from oldPositions[0] and [1] to
					// positions[0] and [1], and only child 0's tween is watched.
					for (int i = 0; i < buttonIndex; ++i)
					{
						if (i == 0)
						{
							this.m_moveTween = moveButton(children[i], oldPositions[i], positions[i]);
							EventDelegate.Add(m_moveTween.onFinished, onMoveComplete);
						}
						else
						{
							moveButton(children[i], oldPositions[i], positions[i]);
						}
					}
				}
			}

			return true;
		}

		// 获取名字是xxx的按钮
		public NavigationButton getButtonByKey(string key)
		{
			List<NavigationButton> buttons = getChildren();
			int count = buttons.Count;
			for(int i = 0; i < count; ++i)
			{
				// Returns the first match, or null when no child has this key.
				if(buttons[i].buttonKey.Equals(key))
				{
					return buttons[i];
				}
			}

			return null;
		}

		// 根据系统Id获取按钮
		public NavigationButton getButtonBySystemId(int sysId)
		{
			List<NavigationButton> buttons = getChildren();
			int count = buttons.Count;
			for(int i = 0; i < count; ++i)
			{
				if(buttons[i].systemId == sysId)
				{
					return buttons[i];
				}
			}
			
			return null;
		}

		// 按钮名字是xxx的按钮的索引
		public int indexOfButton(List<NavigationButton> list, string key)
		{
			int count = list.Count;
			for(int i = 0; i < count; ++i)
			{
				if(list[i].buttonKey.Equals(key))
				{
					return i;
				}
			}

			return -1;
		}

		protected TweenPosition moveButton(NavigationButton button, Vector3 startPosition, Vector3 destPosition)
		{
			// A new tween is created with a 0.5 s duration that ignores the time scale. A reused
			// tween keeps its own settings and is reset to its start so the new from value takes
			// effect.
			TweenPosition tween = button.gameObject.GetComponent<TweenPosition>();
			if(tween == null)
			{
				tween = button.gameObject.AddComponent<TweenPosition>();
				tween.ignoreTimeScale = true;
				tween.from = startPosition;
				tween.to = destPosition;
				tween.duration = .5f;
			}
			else
			{
				tween.from = startPosition;
				tween.to = destPosition;
				tween.ResetToBeginning();
			}

			tween.PlayForward();

			// Returned so the caller can attach a finish handler to one chosen tween.
			return tween;
		}

		protected void animateButton(NavigationButton button)
		{
			if(m_animateTween != null)
			{
				// Stops the previous scale tween so two buttons never share the one tracked tween.
				m_animateTween.enabled = false;
			}

			m_animateTween = button.gameObject.GetComponent<TweenScale>();
			if(m_animateTween == null)
			{
				m_animateTween = button.gameObject.AddComponent<TweenScale>();
				m_animateTween.ignoreTimeScale = true;
				m_animateTween.method = UITweener.Method.BounceIn;
				m_animateTween.from = Vector3.zero;
				m_animateTween.to = Vector3.one;
				m_animateTween.duration = 0.3f;
				// The finish handler is attached only when the tween is created; a reused tween
				// already carries it.
				EventDelegate.Add(m_animateTween.onFinished, onAnimationComplete);
			}
			else
			{
				m_animateTween.ResetToBeginning();
			}

			button.playShowEffect();
			m_animateTween.PlayForward();
		}

		// 移动完成
		protected void onMoveComplete()
		{
			if(m_moveTween != null)
			{
				// Detaches the handler because the tween component stays on the button and may be
				// reused for an unwatched slide later.
				EventDelegate.Remove(m_moveTween.onFinished, onMoveComplete);
				m_moveTween.enabled = false;
				m_moveTween = null;
			}
			if(m_animateButton != null)
			{
				// Starts the scale-in on the stored button once the watched slide has ended.
				animateButton(m_animateButton);
				m_animateButton = null;
			}
		}

		// 动画完成
		protected void onAnimationComplete()
		{
			if (m_animateTween != null)
			{
				m_animateTween.enabled = false;
				m_animateTween = null;
			}

			if (m_activeCallback != null)
			{
				// 先保存下来,只调用一次
				EventDelegate.Callback callback = m_activeCallback;
				m_activeCallback = null;
				callback();
			}
		}

		// 更新按钮状态
		public void updateButtonStates()
		{
			List<NavigationButton> buttons = getChildren();
			int count = buttons.Count;

			for(int i = 0; i < count; ++i)
			{
				if (buttons[i] == null)
				{
					continue;
				}

				if (buttons[i].m_userWrapper != null)
				{
					// Every visible branch below decides the user wrapper again, so it starts
					// hidden.
					buttons[i].m_userWrapper.hide();
				}

				// Keys already disabled stay hidden even if their system has since opened; only
				// removeDisableButton or clearDisableButton bring them back.
				if (m_disableButtonList.Contains(buttons[i].buttonKey))
				{
					buttons[i].hide();
					continue;
				}

				// Buttons with systemId 0 or less skip the system checks and are always shown.
				if (buttons[i].systemId > 0)
				{
					bool isShowNotOpenIcon = false;
					OpenSysConfigData opneSysConfig = ConfigDataManagerCenter.getOpenSysConfig(buttons[i].systemId);
					// With no config for the system, isShowNotOpenIcon stays false, so an
					// unavailable button gets disabled and hidden.
					if (opneSysConfig != null)
					{
						isShowNotOpenIcon = opneSysConfig.isShowNotOpenIcon();
					}

					// A system that is not open is either disabled and hidden, or shown with its
					// user wrapper visible when the config asks for the not-open icon.
					if(!ApplicationControllerCenter.getInstance().myPlayerApplicationController().isSysOpen(buttons[i].systemId))
					{
						if (!isShowNotOpenIcon)
						{
							m_disableButtonList.Add(buttons[i].buttonKey);
                            buttons[i].hide();
						}
                        else
                        {
                            buttons[i].show();
                            if (buttons[i].m_userWrapper != null)
                                buttons[i].m_userWrapper.show();
                        }
						
						continue;
					} 
					else if(!ApplicationControllerCenter.getInstance().myPlayerApplicationController().isSysCanShow(buttons[i].systemId))
					{
						if (!isShowNotOpenIcon)
						{
							m_disableButtonList.Add(buttons[i].buttonKey);
							buttons[i].hide();
						}
						else
						{
							buttons[i].show();
							if (buttons[i].m_userWrapper != null)
								buttons[i].m_userWrapper.hide();
						}
						continue;
					}
					else if (!ApplicationControllerCenter.getInstance().myPlayerApplicationController().isSysCanShow(62))
					{
						if (!isShowNotOpenIcon)
						{
							m_disableButtonList.Add(buttons[i].buttonKey);
							buttons[i].hide();
						}
						else
						{
							buttons[i].show();
							if (buttons[i].m_userWrapper != null)
								buttons[i].m_userWrapper.hide();
						}
						continue;
					}
				}

                buttons[i].show();
                if (buttons[i].m_userWrapper != null)
                    buttons[i].m_userWrapper.hide();
			}
		}

		// 是收缩的吗?
		public bool isShrinkNow()
		{
			return m_shrinkNow;
		}

		// 将按钮设置收缩
		public void setShrink(bool value, bool forced = false)
		{
			// forced reapplies the state to every button even when it has not changed.
			if(!forced && m_shrinkNow == value)
			{
				return;
			}

			m_shrinkNow = value;

			List<NavigationButton> buttons = getChildren();
			int count = buttons.Count;

			for (int i = 0; i < count; ++i)
			{
				if (buttons[i] == null)
				{
					continue;
				}

				if (m_disableButtonList.Contains(buttons[i].buttonKey))
				{
					continue;
				}

				// The shrink toggle itself is never hidden; only its sprite switches, to
				// "btn_extend" while shrunk and to "btn_shrink" otherwise.
				if(buttons[i].buttonKey.Equals(BUTTON_KEY_SHRINK))
				{
					if(m_shrinkNow)
					{
						// 设置图片
						if(buttons[i].m_btnIconSP != null)
						{
							buttons[i].m_btnIconSP.spriteName = "btn_extend";
						}
					}
					else
					{
						// 设置图片
						if(buttons[i].m_btnIconSP != null)
						{
							buttons[i].m_btnIconSP.spriteName = "btn_shrink";
						}
					}

					continue;
				}

				// Buttons that cannot shrink, and disabled ones, keep their current scale and
				// visibility.
				if(!buttons[i].canShrink)
				{
					continue;
				}

				// Running tweens are stopped first so they cannot overwrite the scale set here.
				buttons[i].stopTweens();
				if(m_shrinkNow)
				{
					buttons[i].transform.localScale = Vector3.zero;
					buttons[i].hide();
				}
				else
				{
					buttons[i].transform.localScale = Vector3.one;
					buttons[i].show();
				}
			}
		}

		// 切换收缩按钮
		public bool toggleShrinkButtons(Vector3 shrinkPos)
		{
			m_shrinkNow = !m_shrinkNow;

			List<NavigationButton> children = getChildren();
			int count = children.Count;
			int tweenDelay = 0;
			if (m_shrinkNow)
			{
				// Walks from the last child to the first with an increasing delay, so the last
				// shrinkable button starts hiding first; for example, 3 shrinkable buttons get
				// delays 0, 1 and 2.
				for (int i = count - 1; i >= 0; --i)
				{
					if(children[i]==null)
					{
						continue;
					}
					if (m_disableButtonList.Contains(children[i].buttonKey))
					{
						continue;
					}
					if(!children[i].canShrink)
					{
						continue;
					}

					children[i].tweenHide(tweenDelay, shrinkPos);
					tweenDelay++;
				}
			}
			else
			{
				List<NavigationButton> positionChildren = null;
				List<Vector3> positions = null;
				// After an activation that happened while shrunk, the shrinkable buttons are shown
				// first so resortValues includes them, and their new slots become the cached
				// targets for tweenShow.
				if(!m_shrinkNow && m_resortOnExtend)
				{
					for (int i = count - 1; i >= 0; --i)
					{
						if (children[i] == null)
						{
							continue;
						}
						if (m_disableButtonList.Contains(children[i].buttonKey))
						{
							continue;
						}
						if (!children[i].canShrink)
						{
							continue;
						}

						children[i].show();
					}

					positionChildren = new List<NavigationButton>();
					positions = new List<Vector3>();
					
					resortValues(positionChildren, positions);
				}

				for (int i = count - 1; i >= 0; --i)
				{
					if (children[i] == null)
					{
						continue;
					}
					if (m_disableButtonList.Contains(children[i].buttonKey))
					{
						continue;
					}
					if (!children[i].canShrink)
					{
						continue;
					}
					if (positionChildren != null)
					{
						int id = positionChildren.IndexOf(children[i]);
						// A button that is missing from the new layout keeps its earlier cached
						// position.
						if (id != -1)
						{
							children[i].doCachePosition(positions[id]);
						}
					}

					children[i].tweenShow(tweenDelay, shrinkPos);
					tweenDelay++;
				}
			}
			
			// Returns the state after the toggle: true means the buttons are now shrinking.
			return m_shrinkNow;
		}

		// 添加监听器
		public void addListener(IUIButtonWrapperEventListener listener)
		{
			List<NavigationButton> buttons = getChildren();
			int count = buttons.Count;

			for(int i = 0; i < count; ++i)
			{
				if (buttons[i] == null)
				{
					continue;
				}
				// Disabled buttons get no listener now, and activeButton attaches one when it
				// enables them.
				if(m_disableButtonList.Contains(buttons[i].buttonKey))
				{
					continue;
				}
				buttons[i].addListener(listener);

				// Keys containing "path" carry a numeric id after their first four characters; for
				// example, "path12" gives setParam(12).
				if (buttons[i].buttonKey.Contains("path"))
				{
					string keyStr = buttons[i].buttonKey.Substring("path".Length);
					int id = int.Parse(keyStr);

					buttons[i].setParam(id);
				}
			}
		}

		// 移除监听器
		public void removeListener(IUIButtonWrapperEventListener listener)
		{
			List<NavigationButton> buttons = getChildren();
			int count = buttons.Count;
			
			for(int i = 0; i < count; ++i)
			{
				if (buttons[i] == null)
				{
					continue;
				}
				// Removes the listener from all buttons, disabled ones included, so any listener
				// added by activeButton is also removed.
				buttons[i].removeListener(listener);
			}
		}
	}
}
