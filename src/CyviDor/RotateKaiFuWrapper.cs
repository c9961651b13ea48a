/*
 * Runs the spinning-wheel draw of the opening-event panel. onInitWrapper loads the rotate config
 * named by the first param of type config K_ROTATE and puts the first reward of each drop into one
 * head slot. updateState reads the RotateInfo for that id to mark drawn slots and set the date,
 * cost and button states. startRotate spins the pointer to a slot; while m_play is set,
 * updateState does nothing and global events for "KAI_FU_MEDIATOR" stay disabled. playRotateFinish
 * clears m_play, refreshes and shows the awards stored by setAward.
 */
using System;
using System.Collections.Generic;
using CyviDor;
using UnityEngine;

namespace CyviDor
{
public class RotateKaiFuWrapper : UIWrapper,IPromptEventListener,IUIButtonWrapperEventListener
{
	public TextFieldWrapper m_timeTxt;
	public UIImageButtonWrapper m_btnReset;
	public UIImageButtonWrapper m_btnGo;
	
	public List<ButtonHookWrapper> m_HeadList;
	
	public TextFieldWrapper m_needTxt;
	public TextFieldWrapper m_resetNeedTxt;
	public UIWrapper m_pointCon;

	private TweenRotation m_rotateTween;
	/// <summary>
	/// Pointer angles in positive degrees; the tween applies them negated on the Z axis.
	/// </summary>
	private int m_curDegree;
	private int m_targetDegree;
	/// <summary>
	/// Award notification kept until replaced; shown each time a spin finishes.
	/// </summary>
	private com.bridano.v2.item.MessageAwardDropNoti m_msg;
	/// <summary>
	/// True from startRotate until the tween finishes.
	/// </summary>
	private bool m_play;

	private RotateConfigData config;
	private List<int> m_dropList;
	private int m_rotateid;
	protected override void onDispose(bool destroy)
	{
		base.onDispose(destroy);
        
		UIWrapperHelper.instance.dispose(m_needTxt, false, destroy, true);
		m_needTxt = null;
		UIWrapperHelper.instance.dispose(m_resetNeedTxt, false, destroy, true);
		m_resetNeedTxt = null;
		
		UIWrapperHelper.instance.dispose(m_timeTxt, false, destroy, true);
		m_timeTxt = null;
		UIWrapperHelper.instance.dispose(m_btnReset, false, destroy, true);
		m_btnReset = null;
		UIWrapperHelper.instance.dispose(m_btnGo, false, destroy, true);
		m_btnGo = null;
		UIWrapperHelper.instance.dispose(m_HeadList, false, destroy, true);
		m_HeadList = null;
		if (m_rotateTween != null)
		{
			// Detaches the finish callback so the tween no longer calls into this wrapper.
			EventDelegate.Remove(m_rotateTween.onFinished, playRotateFinish);
			m_rotateTween = null;
		}
	}
	
	protected override void onInitWrapper()
	{
		base.onInitWrapper();
		
		KaiFuTypeConfigData kaiFuTypeConfigData = CDMC.instance.getData(222, KaiFuTypeConfigData.K_ROTATE) as KaiFuTypeConfigData;
		if(kaiFuTypeConfigData == null)
			return;
		
		// Only the first param is used as the rotate id.
		m_rotateid = kaiFuTypeConfigData.getParamList()[0];
		config = CDMC.instance.getData(203, m_rotateid) as RotateConfigData;
		if(config == null)
			return;
		
		m_dropList = config.getDropList();
		// Drop ids are matched to heads by index, so the drop list needs at least as many entries
		// as there are heads.
		for (int i = 0; i < m_HeadList.Count; i++)
		{
			int dropid = m_dropList[i];
			
			//使用第一个
			KeyValueVO hookVO = ConsumeUtility.getDropList(dropid)[0];
            
			ButtonHookWrapper hook = m_HeadList[i];
            
			UIUtility.hookLazyObject(hookVO.m_key,hookVO.m_value, hook);
            
			// Slot index, matched against done_slot in updateState.
			hook.setParam(i);
			hook.m_SP.hide();
		}
        
		m_rotateTween = m_pointCon.gameObject.GetComponent<TweenRotation>();
		EventDelegate.Add(m_rotateTween.onFinished, playRotateFinish);
        
		this.m_btnGo.addListener(this);
		this.m_btnReset.addListener(this);
        
		KeyValueVO vo = ConsumeUtility.getComsumeListFirstVO(config.getResetConsume());
		// Reset consume id kept on the text wrapper.
		m_resetNeedTxt.setParam(config.getResetConsume());
	}

	/// <summary>
	/// m_play is cleared before updateState, because updateState returns early while it is set.
	/// </summary>
	private void playRotateFinish()
	{
		m_btnGo.isEnabled = true;
		m_curDegree = m_targetDegree;
		m_play = false;
		updateState();

		showAward();
	}

	private void showAward()
	{
		if(m_msg == null)
			return;
		
		EffectMediator.showAwardCommonTips(m_msg.awards);
	}

	public void setAward(com.bridano.v2.item.MessageAwardDropNoti msg)
	{
		m_msg = msg;
	}
        
	/// <summary>
	/// Puts the pointer back at zero with the tween stopped, hides slot marks, reset button and
	/// cost, and re-enables global events.
	/// </summary>
	public void reset()
	{
		m_play = false;
		m_btnGo.isEnabled = true;
		m_curDegree = 0;
		m_targetDegree = 0;
		m_rotateTween.ResetToBeginning();
		m_rotateTween.enabled = false;
		m_pointCon.transform.localEulerAngles = Vector3.zero;
		m_btnReset.hide();
		m_needTxt.hide();
		foreach (ButtonHookWrapper wrapper in m_HeadList)
		{
			wrapper.m_SP.hide();
		}
		
		UIRootWrapper.instance.enableGlobalEvent("KAI_FU_MEDIATOR");
	}
	
	public void updateState()
	{
		if(m_play)
			return;
		
		UIRootWrapper.instance.enableGlobalEvent("KAI_FU_MEDIATOR");
        
		com.bridano.v2.gmactivity.RotateInfo info = AppCC.instance.mailController.getRotate(m_rotateid);
		if(info == null)
			return;
        
		foreach (ButtonHookWrapper wrapper in m_HeadList)
		{
			int key = (int)wrapper.getParam();
			// done_slot holds the indices of slots already drawn.
			if(info.done_slot.Contains(key))
			{
				wrapper.m_SP.show();
			}
			else
			{
				wrapper.m_SP.hide();
			}
		}
        
		m_resetNeedTxt.m_content.hide();
		RoleData roleData = AppCC.instance.myPlayerController.getRoleData();
		if(roleData == null)
			return;

		int startMsec = -1;
		int endMsec = -1;
        
		//开服时间
		int serverSecs = roleData.getServerStartTime();
		int showDataZero = UtilityFunction.getZeorDateSecs(serverSecs);
		// Same 1-based day arithmetic as the ranking panel, using this config's start and end day.
		int minSecs = (config.getStartDay() - 1) * 3600 * 24;
		int maxSecs = config.getENdDay() * 3600 * 24;

		int minMsec = minSecs + serverSecs;
		int maxMsec = maxSecs + showDataZero;
            
		if (startMsec == -1 || minMsec < startMsec)
		{
			startMsec = minMsec;
		}

		if (endMsec == -1 || maxMsec > endMsec)
		{
			endMsec = maxMsec;
		}
            
            
		//"{0}至{1}达成后领取奖励，8点重置"
		string startDate = GameFunction.getDataWithYMDHMS(startMsec, false);
		string endDate = GameFunction.getDataWithYMDHMS(endMsec, false);
		m_timeTxt.m_content.text = LanguageConfig.instance.getCommonString(1630, startDate,endDate);
		m_timeTxt.show();

		//判断抽到底了吗
		if(info.done_slot.Count >= m_HeadList.Count)
		{
			m_btnGo.isEnabled = false;
			m_needTxt.hide();
		}
		else
		{
			// Cost depends on how many slots are drawn, e.g. with 2 drawn it uses
			// getConsumeIDBy(2).
			int consumeID = config.getConsumeIDBy(info.done_slot.Count);
			m_needTxt.show();
			KeyValueVO vo = ConsumeUtility.getComsumeListFirstVO(consumeID);
			m_needTxt.m_label.text = LanguageConfig.instance.getCommonString(1625, vo.m_value);

			int count = ConsumeUtility.getMyCountBy(vo.m_key);
			// The button stays enabled either way. The flag stored on the label (0 = too few held,
			// 1 = enough) tells the click handler what to do.
			if (count < vo.m_value)
			{
				
				//开通vip
				m_btnGo.isEnabled = true;

				m_needTxt.m_label.setParam(0);
			}
			else
			{
				m_btnGo.isEnabled = true;
				m_needTxt.m_label.setParam(1);
			}
		}

		// Slots left, e.g. 8 heads with 3 drawn gives 5.
		int learfNum = m_HeadList.Count - info.done_slot.Count;
		
		m_resetNeedTxt.m_label.text = LanguageConfig.instance.getCommonString(1626, learfNum);
		
		if (info.done_slot.Count > 0)
		{
			m_btnReset.show();
		}
		else
		{
			m_btnReset.hide();
		}

		// The hint hidden earlier in this method is shown again only when no slot is left.
		if(learfNum == 0)
			m_resetNeedTxt.m_content.show();
	}
	
	/// <summary>
	/// With 8 heads each slot is 45 degrees; slot 3 gives a target of 3*45+1080 = 1215, three full
	/// turns plus 135. On the next spin m_curDegree 1215 becomes 135, so the tween starts from the
	/// same visible angle.
	/// </summary>
	public void startRotate(int targetSlot)
	{
		m_play = true;
		
		int realTargetIndex = targetSlot;
        
		m_rotateTween.ResetToBeginning();
        
		// Integer division: 7 heads give 51 degrees per slot.
		int person = 360 / m_HeadList.Count;
		m_targetDegree = realTargetIndex * person + 1080;
		if (m_curDegree != 0)
		{
			m_curDegree = m_curDegree - 1080;
		}

		m_rotateTween.from = new Vector3(0, 0, -m_curDegree);
		m_rotateTween.to = new Vector3(0, 0, -m_targetDegree);
		m_rotateTween.style = UITweener.Style.Once;
		m_rotateTween.duration = 1.5f;
		m_rotateTween.ignoreTimeScale = true;
		m_rotateTween.PlayForward();

		// Stays disabled until playRotateFinish calls updateState.
		UIRootWrapper.instance.disableGlobalEvent("KAI_FU_MEDIATOR");
	}
	
	public void onPromptResponse(PromptDefine.ButtonStyle buttonStyle, object param)
	{
		if (buttonStyle == PromptDefine.ButtonStyle.Ok)
		{
			// Only the "buy" key passed by the reset click is acted on.
			string key = (string) param;
			if (key.Equals("buy"))
			{
				ApplicationFacade.getInstance().SendNotification("RESET_ROTATE_DO", m_rotateid);
			}
		}
	}

	public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
	{
		if (wrapper.Equals(m_btnGo))
		{
			// Flag set by updateState; 0 sends the VIP notification and leaves the button enabled.
			int type = (int)this.m_needTxt.m_label.getParam();
			if (type == 0)
			{
				//开vip
				ApplicationFacade.getInstance().SendNotification("ASK_OPEN_VIP");
				return;
			}
			
			// Disabled until playRotateFinish or reset enables it again.
			this.m_btnGo.isEnabled = false;
			
			ApplicationFacade.getInstance().SendNotification("DRAW_ROTATE_DO", m_rotateid);
		}
		else if (wrapper.Equals(m_btnReset))
		{
			int vo = config.getResetConsume();
			
			KeyValueVO vo2 = ConsumeUtility.getComsumeListFirstVO(vo);
			
			// Cost prompt with text 1627 and the first reset consume entry; the "buy" key comes
			// back through onPromptResponse.
			AppCC.instance.promptController.showPromptCostBox(LanguageConfig.instance.getCommonString(1627), vo2, "buy", this, PromptDefine.AudioStyle.Confirm);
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
