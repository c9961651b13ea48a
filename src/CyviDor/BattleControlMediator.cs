/*
 * Puts the battle control panel into touch mode while a big-skill attack runs and back to normal
 * mode when it ends. The mediator listens for both notifications; the start case looks up the
 * BattleControlPanelView on m_window once and caches it, so the end case does nothing until a
 * start has found the view.
 */
using UnityEngine;
using System.Collections.Generic;
using CyviDor;
using PureMVC.Interfaces;

namespace CyviDor
{
/// <summary>
/// 战斗控制相关的Mediator
/// </summary>
public class BattleControlMediator : BaseWindowApplicationViewMediator
{
	private BattleControlPanelView m_view = null;
	public BattleControlMediator():base("BATTLE_CONTROL_MEDIATOR",
		"battleControlPF",
		UIWidget.Pivot.Center,
		CommonEnumDefine.WindowLayerIndex.Navigation,
		-1,
		false, 
		null,
		0,
		0,
		false,
		false,
		false,
		false,
		false)
	{

	}
	protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
	{
		listInnerNotifies.Add("BIGSKILL_ATTACK_START");
        listInnerNotifies.Add("BIGSKILL_ATTACK_END");
	}	
	protected override void handleNotificationInner(INotification  notification)
	{
		switch (notification.Name) {
		case "BIGSKILL_ATTACK_START":
			if (m_window == null) {
				return;
			}
			if (null == m_view)
			{
				m_view = m_window.GetComponent<BattleControlPanelView>();
			}
			if(null != m_view)
			{
				
				m_view.EnableTouch();
                m_view.m_eKillMode = BattleControlPanelView.KillMode.eTouchMode;
			}
			break;
        case "BIGSKILL_ATTACK_END":
            if(null != m_view)
            {
                m_view.m_eKillMode = BattleControlPanelView.KillMode.eNormalMode;
                // On phones the panel keeps its event subscription after the attack; on other
                // platforms it is unsubscribed.
                if (!GameCommonInfo.isPhone()){
                    m_view.UnsubscribeEvent();
                }
            }
            break;
		default:break;
		}
	}
}
}
