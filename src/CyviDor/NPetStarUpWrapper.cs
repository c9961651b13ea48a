/*
 * Drives a pet star-up panel. setDetails records the pet's id and snapshots its star and luck into
 * the progress bar's param and its label's param. When the outcome arrives, onStarUpNoti reloads
 * the pet by that id and compares. A higher star plays the success tween queue. A changed luck
 * shows the luck gained and plays the failure queue. The submit button either opens an attribute
 * source, when its buttonKey is set, or sends the star-up request and disables itself.
 */
namespace CyviDor
{
	using UnityEngine;
	using System;
	using System.Collections.Generic;
	public class NPetStarUpWrapper : UIParamWrapper,IUIButtonWrapperEventListener
	{
        public List<ButtonHookWrapper> m_HeadList;
		
		 public TextFieldWrapper m_needGameCoinTxt;

		public UIImageButtonWrapper m_btnSubmit;

		public UIImageButtonWrapper m_btnClose;
		
		public UIProgressBarWrapper m_blessPB;

        // fail to add 
        public UILabelWrapper m_failAddTxt;
		
		
		/// <summary>
		/// Set by setDetails; read by updateDetails, onStarUpNoti and the submit click to find the
		/// pet.
		/// </summary>
		protected string m_curPetUID;

		protected override void onDispose(bool destroy)
		{
			base.onDispose(destroy);
			UIWrapperHelper.instance.dispose(this.m_btnClose,false,destroy,true);
			this.m_btnClose = null;
			UIWrapperHelper.instance.dispose<ButtonHookWrapper>(this.m_HeadList, false, destroy, true);
			this.m_HeadList = null;
			UIWrapperHelper.instance.dispose(this.m_needGameCoinTxt, false, destroy, true);
			this.m_needGameCoinTxt = null;
			UIWrapperHelper.instance.dispose(this.m_btnSubmit, false, destroy, true);
			this.m_btnSubmit = null;
			UIWrapperHelper.instance.dispose(this.m_blessPB, false, destroy, true);
			this.m_blessPB = null;
			UIWrapperHelper.instance.dispose(this.m_failAddTxt, false, destroy, true);
			this.m_failAddTxt = null;
		}

		protected override void onInitWrapper()
		{
			base.onInitWrapper();
			m_btnSubmit.addListener(this);
		}
		
		public void updateDetails()
		{
			//find item info
			com.bridano.v2.item.ClientItem info = AppCC.instance.itemController.getItem(m_curPetUID);
			if(info==null)
			{
				//error
				return;
			}
			setDetails(info);
		}
		
		public void setDetails(com.bridano.v2.item.ClientItem info)
		{
            m_failAddTxt.hide();
            m_failAddTxt.text = string.Empty;

			m_curPetUID = info.item_id;
			
			NPetConfigData petConfig = ConfigDataManagerCenter.getInstance().getData(194, info.base_id) as NPetConfigData;

			int max = petConfig.getMaxStar();

			// At or above the max star the bar is shown full and its label is replaced.
			if(info.pet_star >= max)
			{
				m_blessPB.setValue(1,0,1,false);
				m_blessPB.setLableText(LanguageConfig.instance.getCommonString(216));
			}

			// Snapshots the star and luck from before the attempt; onStarUpNoti unboxes both as
			// int, so setDetails must run first.
			m_blessPB.setParam(info.pet_star);
			m_blessPB.getLabel().setParam(info.pet_luck);

			updateNeed();
		}

		public void onStarUpSuccessAniEnd()
		{
			AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(955),true,PromptDefine.AudioStyle.Common);
		}

		public void onStarUpNoti()
		{
			//find item info
			com.bridano.v2.item.ClientItem info = AppCC.instance.itemController.getItem(m_curPetUID);
			if(info==null)
			{
				//error
				return;
			}

			int star = (int)m_blessPB.getParam();

			int luck = (int)m_blessPB.getLabel().getParam();

			//star up success
			if(info.pet_star>star)
			{
				//show success
				UITweenerWrapperManager.instance.playTweenerQueueDX("NPetPF",13,false,null,null,false);
			}
			else
			{
				//change luck
				if(info.pet_luck!=luck)
				{
					int now = info.pet_luck;
					// For example, luck going from 20 to 35 shows 15 in the failure text.
					int here = now-luck;

	                m_failAddTxt.text = LanguageConfig.instance.getCommonString(956,here);
					//star up fail
					UITweenerWrapperManager.instance.playTweenerQueueDX("NPetPF",12,false,null,null,false);
				}
			}
		}
        
        private void updateNeed()
        {
        }

		public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
		{
			if(wrapper.Equals(m_btnSubmit))	
			{
				// A non-empty buttonKey is parsed as an int and opens that attribute's source
				// instead of starting the star-up; non-numeric text makes int.Parse throw.
				if(!wrapper.buttonKey.Equals(string.Empty))
				{
					int key = int.Parse(wrapper.buttonKey);
					ApplicationFacade.getInstance().SendNotification("OPEN_ATTR_GET",key);
					return;
				}
				
				ApplicationFacade.getInstance().SendNotification("STAR_UP_PET_DO",m_curPetUID);
				m_btnSubmit.isEnabled = false;
			}
		
		}

		public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
		{
		}
	
		public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
		{
		}
	}
}
