/*
 * View behind BeStrongMediator: a summary panel plus role, pet, skill, weapon and gang detail
 * panels, switched by a row of tab buttons. On wrapper init, each tab button gets an integer
 * parameter parsed from its name and the key "toggle". Each detail panel's close button gets the
 * key "close", and the view listens to all of them itself. A click goes through showWrapper, which
 * fills the chosen panel, plays a tween queue of the "BeStrongPF" prefab and records the value so
 * the next close can play the matching exit tween.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CyviDor
{
	public class BeStrongView : UIWindowWrapper, IUITweenerWrapperQueuePlayerEventListener, IPromptEventListener, IUIButtonWrapperEventListener {
		public UIImageButtonWrapper m_btnClose;
		public UIWrapper m_btnContain;
		public List<UIImageButtonWrapper> m_btnList;
		public StrongTotleWrapper m_totleWrapper;
		public RoleStrongWrapper m_roleWrapper;
		public NPetStrongWrapper m_petWrapper;
		public SkillStrongWrapper m_skillWrapper;
		public WeaponStrongWrapper m_weaponWrapper;
		public GangStrongWrapper m_gangWrapper;
		[HideInInspector]
		public UIAtlas m_atlas;
		/// <summary>
		/// Value last passed to showWrapper; 0 means no detail panel is recorded as open.
		/// </summary>
		[HideInInspector]
		public int m_curShowType;

		public const int TOTLE = 1;
		public const int ROLE = 2;
		public const int PET = 3;
		public const int SKILL = 4;
		public const int WEAPON = 5;
		public const int GANG = 6;
		
		public BeStrongView() {
		}

		protected override void onDispose(bool destroy) {
			base.onDispose(destroy);
			UIWrapperHelper.instance.dispose(m_btnList, false, destroy, true);
			m_btnClose = null;
			m_atlas = null;

			UIWrapperHelper.instance.dispose(m_totleWrapper, false, destroy, true);
			m_totleWrapper = null;
			UIWrapperHelper.instance.dispose(m_roleWrapper, false, destroy, true);
			m_roleWrapper = null;
			UIWrapperHelper.instance.dispose(m_petWrapper, false, destroy, true);
			m_petWrapper = null;
			UIWrapperHelper.instance.dispose(m_skillWrapper, false, destroy, true);
			m_skillWrapper = null;
			UIWrapperHelper.instance.dispose(m_weaponWrapper, false, destroy, true);
			m_weaponWrapper = null;
			UIWrapperHelper.instance.dispose(m_gangWrapper, false, destroy, true);
			m_gangWrapper = null;
			UIWrapperHelper.instance.dispose(m_btnClose, false, destroy, true);
			m_btnClose = null;
			UIWrapperHelper.instance.dispose(m_btnContain, false, destroy, true);
			m_btnContain = null;
		}

		protected override void onInitWrapper() {
			base.onInitWrapper();
			foreach (UIImageButtonWrapper wrapper in m_btnList) {
				// The first three characters are dropped without checking them. A button named
				// "btn3" yields "3", so its parameter, and the type it requests in showWrapper, is
				// 3. A name with no digits there makes int.Parse throw.
				string numStr = wrapper.name.Substring("btn".Length);
				int index = int.Parse(numStr);
				wrapper.setParam(index);
				// onUIButtonWrapperClick tells tabs from panel close buttons by this key, not by
				// the instance, so any new button needs one of the two keys.
				wrapper.buttonKey = "toggle";
				wrapper.addListener(this);
			}
			m_petWrapper.m_btnClose.addListener(this);
			m_weaponWrapper.m_btnClose.addListener(this);
			m_skillWrapper.m_btnClose.addListener(this);
			m_gangWrapper.m_btnClose.addListener(this);
			m_roleWrapper.m_btnClose.addListener(this);
			// All five panel close buttons share this key, so each one leads to showWrapper(0).
			m_petWrapper.m_btnClose.buttonKey = "close";
			m_weaponWrapper.m_btnClose.buttonKey = "close";
			m_skillWrapper.m_btnClose.buttonKey = "close";
			m_gangWrapper.m_btnClose.buttonKey = "close";
			m_roleWrapper.m_btnClose.buttonKey = "close";
		}

		public void reset() {
			// The summary panel is hidden and then refilled by setDetails, so its data is current
			// before it is shown again.
			m_totleWrapper.hide();
			m_totleWrapper.reset();
			m_totleWrapper.setDetails();
			m_btnContain.hide();

			m_roleWrapper.hide();
			m_petWrapper.hide();
			m_skillWrapper.hide();
			m_weaponWrapper.hide();
			m_gangWrapper.hide();

			// With zero recorded, the next showWrapper(0) plays no exit tween.
			m_curShowType = 0;
		}

		public void onUIButtonWrapperClick(IUIButtonWrapper wrapper) {
			if (wrapper.buttonKey.Equals("toggle")) {
				// getParam returns an object, and the cast expects the int set in onInitWrapper.
				int type = (int)wrapper.getParam();
				showWrapper(type);
			}else if(wrapper.buttonKey.Equals("close")){
				showWrapper(0);
			}
		}

		public void onPromptResponse(PromptDefine.ButtonStyle buttonStyle, object param) {
			string promptKey = (string)param;
			if(promptKey.Contains("backDetails")){
			}
		}

		public void onUITweenerWrapperQueueComplete(IUITWeenerWrapperQueuePlayer player, object param) {
		}

		protected void showWrapper(int targetShowType){
			// With 0, the summary is refilled and the exit tween queue for the recorded panel is
			// played. 103 plays queue 12, 148 plays 13, 105 plays 14, 104 plays 15 and 113 plays
			// 16; any other recorded value plays nothing.
			if(targetShowType == 0){
				m_totleWrapper.setDetails();
				if(m_curShowType == 103){
					UITweenerWrapperManager.instance.playTweenerQueue("BeStrongPF",12,null,false,null,null,false,false);
				}else if(m_curShowType == 148){
					UITweenerWrapperManager.instance.playTweenerQueue("BeStrongPF",13,null,false,null,null,false,false);
				}else if(m_curShowType == 105){
					UITweenerWrapperManager.instance.playTweenerQueue("BeStrongPF",14,null,false,null,null,false,false);
				}else if(m_curShowType == 104){
					UITweenerWrapperManager.instance.playTweenerQueue("BeStrongPF",15,null,false,null,null,false,false);
				}else if(m_curShowType == 113){
					UITweenerWrapperManager.instance.playTweenerQueue("BeStrongPF",16,null,false,null,null,false,false);
				}
			}else if(targetShowType == 103){
				m_roleWrapper.setDetails();
				UITweenerWrapperManager.instance.playTweenerQueue("BeStrongPF",2,null,false,null,null,false,false);
			}else if(targetShowType == 148){
				m_petWrapper.reset();
				m_petWrapper.setList();
				UITweenerWrapperManager.instance.playTweenerQueue("BeStrongPF",3,null,false,null,null,false,false);
			}else if(targetShowType == 105){
				m_skillWrapper.setDetails();
				UITweenerWrapperManager.instance.playTweenerQueue("BeStrongPF",4,null,false,null,null,false,false);
			}else if(targetShowType == 104){
				m_weaponWrapper.reset();
				m_weaponWrapper.setList();
				UITweenerWrapperManager.instance.playTweenerQueue("BeStrongPF",5,null,false,null,null,false,false);
			}else if(targetShowType == 113){
				m_gangWrapper.setDetails();
				UITweenerWrapperManager.instance.playTweenerQueue("BeStrongPF",6,null,false,null,null,false,false);
			}
			// Stored even for 0, so after a close the next close plays no exit tween.
			m_curShowType = targetShowType;
		}

		public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper) {
		}

		public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed) {
		}
	}
}
