/*
 * Dispatches skill list, set, upgrade, rank, spending and special skill notifications to the proxy
 * registered as "SKILL_PROXY". The body is passed as a KeyValueVO, an int, a request message or
 * nothing, depending on the call.
 */
using System;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using com.bridano.v2.skill;

namespace CyviDor
{
	public class SkillCommand : SimpleCommand
	{
		public SkillCommand ()
		{
		}

		override public void Execute (INotification notification)
		{
			SkillProxy skillProxy = (SkillProxy)Facade.RetrieveProxy ("SKILL_PROXY");
			// For strings, == compares values just as Equals does in the branches below, so the
			// mixed styles match the same way.
			if ("GET_SKILL_LIST_DO" == notification.Name) {
				skillProxy.getSkillList ();				
			}else if ("GET_OPEN_SKILL_DO".Equals(notification.Name)){
				skillProxy.getOpenSkillList();
			}else if ("SET_SKILL_DO".Equals(notification.Name)){
				// With as, a body that is not a KeyValueVO reaches setSkill as null.
				skillProxy.setSkill(notification.Body as KeyValueVO);
			} else if ("UP_SKILL_DO".Equals(notification.Name)){
				skillProxy.upSkill(notification.Body as KeyValueVO);
			} else if ("RANK_UP_SKILL_DO".Equals(notification.Name)){
				skillProxy.rankUpSkill((int)notification.Body);
			} else if ("SET_SHOU_SKILL_DO".Equals(notification.Name)){
				// The explicit cast requires a MessageSetLingShouSkillsRequest body.
				skillProxy.setShouSkillList((MessageSetLingShouSkillsRequest)notification.Body);
			} else if ("BUY_AO_YI_DO".Equals(notification.Name)){
				skillProxy.buyAoYi();
			} else if ("BUY_COIN_DO".Equals(notification.Name)){
				skillProxy.buyCoin();
			}else if ("ACTIVE_MG_SKILL_DO".Equals(notification.Name)){
				skillProxy.activeMgSkill((int)notification.Body);
			}else if ("SET_MG_SKILL_DO".Equals(notification.Name)){
				skillProxy.equipMgSkill((int)notification.Body);
			}else if ("LEVEL_MG_SKILL_DO".Equals(notification.Name)){
				skillProxy.levelMgSkill((int)notification.Body);
			}
			
			
		}
	}
}
