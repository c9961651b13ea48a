/**
 * 界面
 */
using UnityEngine;
using System.Collections.Generic;
using com.bridano.v2.item;

namespace CyviDor
{
	internal class CommonWindow3View:UIWindowWrapper,IUITweenerWrapperQueuePlayerEventListener
	{
		/// <summary>
		/// Panel type codes shared with the mediator's m_type; showWrapper branches on them.
		/// </summary>
		public const int WINDOW_PET = 1;
		public const int WINDOW_PETAWARD = 2;
		public const int WINDOW_GANG_COPY = 4;
		
		public NPetSelectWrapper m_petWrapper;
		
		public NPetGambleAwardWrapper m_petAwardWrapper;
		
		public GangCopyWrapper m_gangWrapper;
		
		/// <summary>
		/// Set by setMediator right after the mediator fetches this view; the pet UID and award
		/// messages are read back through it.
		/// </summary>
		private CommonWindow3Mediator m_mediator;
		public CommonWindow3View()
		{

		}

		protected override void onDispose (bool destroy)
		{
			base.onDispose(destroy);
			// Each child wrapper is disposed with the view's destroy flag and then nulled;
			// getEatNPetItemByItemID checks m_petWrapper for null for this reason.
			UIWrapperHelper.instance.dispose(m_gangWrapper, false, destroy, true);
			m_gangWrapper = null;
			UIWrapperHelper.instance.dispose(m_petWrapper, false, destroy, true);
			m_petWrapper = null;
			UIWrapperHelper.instance.dispose(m_petAwardWrapper, false, destroy, true);
			m_petAwardWrapper = null;
			m_mediator = null;
		}

		public void setMediator(CommonWindow3Mediator me)
		{
			m_mediator = me;
		}
		
		protected override void onInitWrapper()
		{
			base.onInitWrapper();
		}

		public void reset()
		{
			// Hides all three panels so that showWrapper brings up only one.
			m_petWrapper.hide();
			m_petAwardWrapper.hide();
			m_gangWrapper.hide();
		}

		public void showWrapper(int showType){
			if(showType == WINDOW_PET){
				// This queue and the gang copy queue are played without a listener parameter, so
				// onUITweenerWrapperQueueComplete ignores their completion.
				UITweenerWrapperManager.instance.playTweenerQueue("CommonWindowp3PF", 6);
				m_petWrapper.show();
				List<string> uids = new List<string>();
				uids.Add(m_mediator.getPetUID());
				m_petWrapper.setPetList(true,LanguageConfig.instance.getCommonString(954),uids,-1);
				m_petWrapper.updateShitSelect();
			}else if(showType == WINDOW_GANG_COPY){
				UITweenerWrapperManager.instance.playTweenerQueue("CommonWindowp3PF", 14);
				m_gangWrapper.reset();
				m_gangWrapper.updateDetails();
			}else if(showType == WINDOW_PETAWARD){
				m_petAwardWrapper.reset();
				m_petAwardWrapper.show();
				MessageAwardDropNoti awardMsg = m_mediator.getPetAward();
				MessageAwardDropNoti extraMsg = m_mediator.getExtraAward();
				m_petAwardWrapper.setDetails(m_mediator.getPetAward(),m_mediator.getExtraAward());
				// With no main award message yet, the panel is filled but no opening tween runs; a
				// message that arrives later makes the mediator call initData again.
				if(awardMsg == null ){
					return;
				}

				// More than one award gives HIGH_TEN with queue 12, exactly one award plus a
				// non-empty extra gives HIGH_ONE with queue 10, and anything else, such as one
				// award and no extra, gives NORMAL_ONE with queue 8.
				if(awardMsg.awards.Count > 1){
					m_petAwardWrapper.m_gambleType = NPetGambleAwardWrapper.HIGH_TEN;
					UITweenerWrapperManager.instance.playTweenerQueue("CommonWindowp3PF", 12,null,false, this,"petAwardOpen");
				}else if(awardMsg.awards.Count == 1 && extraMsg != null && extraMsg.awards.Count > 0){
					m_petAwardWrapper.m_gambleType = NPetGambleAwardWrapper.HIGH_ONE;
					UITweenerWrapperManager.instance.playTweenerQueue("CommonWindowp3PF", 10,null,false, this,"petAwardOpen");
				}else{
					m_petAwardWrapper.m_gambleType = NPetGambleAwardWrapper.NORMAL_ONE;
					UITweenerWrapperManager.instance.playTweenerQueue("CommonWindowp3PF", 8,null,false, this,"petAwardOpen");
				}
			}
		}
		
		
		public GameObject getEatNPetItemByItemID(int itemID){
			if(m_petWrapper != null){
				return m_petWrapper.getItemByItemID(itemID);
			}
			return null;
		}

		public void onClosePetAward(){
			// The closing queue matches the gamble type set on opening: 9 for NORMAL_ONE, 11 for
			// HIGH_ONE and 13 otherwise.
			int type = m_petAwardWrapper.m_gambleType;
			if(type == NPetGambleAwardWrapper.NORMAL_ONE){
				UITweenerWrapperManager.instance.playTweenerQueue("CommonWindowp3PF", 9,null,false, this,"close");
			}else if(type == NPetGambleAwardWrapper.HIGH_ONE){
				UITweenerWrapperManager.instance.playTweenerQueue("CommonWindowp3PF", 11,null,false, this,"close");
			}else {
				UITweenerWrapperManager.instance.playTweenerQueue("CommonWindowp3PF", 13,null,false, this,"close");
			}
		}
		
		public void onClosePetSelect(){			
			if(m_petAwardWrapper.m_needContinue){
				
			}
			UITweenerWrapperManager.instance.playTweenerQueue("CommonWindowp3PF", 7,null,false, this,"close");
		}
	
		#region IUITweenerWrapperQueuePlayerEventListener implementation
		
		public void onUITweenerWrapperQueueComplete (IUITWeenerWrapperQueuePlayer player, object param)
		{
			if(param == null){
				return;
			}
			// "close" ends by hiding the mediator, which runs its hide cleanup; "petAwardOpen"
			// runs once the award opening tween has finished.
			string type = (string)param;
			if(type.Equals("close")){
				GameFunction.hideMediator("COMMON_WINDOW3_MEDIATOR");
			}else if(type.Equals("petAwardOpen")){
				m_petAwardWrapper.setFosterUID();
				// When the draw yielded any UIDs, a blocker is shown and the UIDs are broadcast
				// with SHOW_GET_NPET; the mediator hides the blocker on HIDE_GET_NPET.
				if(m_petAwardWrapper.getGetUIDs().Count > 0){
					m_petAwardWrapper.m_blockSP.show ();
					ApplicationFacade.getInstance().SendNotification("SHOW_GET_NPET", m_petAwardWrapper.getGetUIDs());
				}
				ApplicationControllerCenter.getInstance().guideApplicationcontroller().notifyGuideStart("WINDOW_PETAWARD_OPENED");
				ApplicationFacade.getInstance().SendNotification("PET_DRAW_EFFECT_COMPLETE");
			}
		}
		#endregion	
	}
}
