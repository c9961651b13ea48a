/*
 * Routes gang and band notifications to the proxy registered as "GANG_PROXY". Execute compares the
 * notification name with a chain of string literals and, on the first match, unpacks the body and
 * calls one proxy method. Gang and band operations come in parallel pairs: list, create, apply,
 * cancel, agree, kick, exit and bulletin. The two members of a pair take the same kind of body but
 * reach separate proxy methods. Unmatched names do nothing, and the command holds no state between
 * calls.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System;
using UnityEngine;
using com.bridano.v2.gang;

namespace CyviDor
{
	public class GangCommand : SimpleCommand
	{
		public GangCommand ()
		{
		}
		
		public override void Execute (INotification notification)
		{
			// The proxy must be registered under this name before any of these notifications is
			// sent, or the first call on it throws.
			GangProxy proxy = (GangProxy)Facade.RetrieveProxy("GANG_PROXY");
			
			if("GET_GANG_LIST_DO".Equals(notification.Name))
			{
				proxy.getGangList();
			}
			else if("GET_BAND_LIST_DO".Equals(notification.Name))
			{
				proxy.getBandList();
			}
			else if("CREATE_GANG_DO".Equals(notification.Name))
			{
				// CREATE_GANG_DO and CREATE_BAND_DO both take a MessageCreateGangRequest, so only
				// the notification name decides between createGang and createBand.
				proxy.createGang((MessageCreateGangRequest)notification.Body);
			}
			else if("CREATE_BAND_DO".Equals(notification.Name))
			{
				proxy.createBand((MessageCreateGangRequest)notification.Body);
			}
			else if("APPLY_JOIN_GANG_DO".Equals(notification.Name))
			{
				// The direct (int) cast needs a boxed int body; null or another numeric type
				// throws here rather than in the proxy.
				proxy.applyJoinGang((int)notification.Body);
			}
			else if("APPLY_JOIN_BAND_DO".Equals(notification.Name))
			{
				proxy.applyJoinBand((int)notification.Body);
			}
			else if("CANCEL_JOIN_GANG_DO".Equals(notification.Name))
			{
				proxy.cancelJoinGang((int)notification.Body);
			}
			else if("CANCEL_JOIN_BAND_DO".Equals(notification.Name))
			{
				proxy.cancelJoinBand((int)notification.Body);
			}
			else if("GET_APPLY_GANG_MEMBER_DO".Equals(notification.Name))
			{
				proxy.getGangApplyInfo();
			}
			else if("GET_MY_GB_INFO_DO".Equals(notification.Name))
			{
				proxy.getMyGB();
			}
			else if("GET_APPLY_BAND_MEMBER_DO".Equals(notification.Name))
			{
				proxy.getBandApplyInfo();
			}
			else if("AGREE_JOIN_GANG_DO".Equals(notification.Name))
			{
				proxy.agreeJoinGang((int)notification.Body);
			}
			else if("AGREE_JOIN_BAND_DO".Equals(notification.Name))
			{
				proxy.agreeJoinBand((int)notification.Body);
			}
			else if("SEARCH_GANG_DO".Equals(notification.Name))
			{
				// The search key is unboxed as an int, so the caller must send a number, not text.
				proxy.searchGang((int)notification.Body);
			}
			else if("REFUSE_JOIN_GANG_DO".Equals(notification.Name))
			{
				proxy.refuseJoinGang((int)notification.Body);
			}
			else if("GET_MY_APPLY_GANG_DO".Equals(notification.Name))
			{
				proxy.getMyApplyInfo();
			}
			else if("GET_MY_APPLY_BAND_DO".Equals(notification.Name))
			{
				proxy.getMyBandApplyInfo();
			}
			else if("GET_BE_GANG_BE_KICK_DO".Equals(notification.Name))
			{
				proxy.getBeKickedInfo();
			}
			else if("GET_BAND_BE_KICK_DO".Equals(notification.Name))
			{
				proxy.getBandBeKickedInfo();
			}
			else if("KICK_GANG_MEMBER_DO".Equals(notification.Name))
			{
				// This calls kickPlayer on GangProxy; KICK_TEAM_PLAYER_DO in CopyCommand calls a
				// method of the same name on CopyProxy, so the two notifications are not
				// interchangeable.
				proxy.kickPlayer((int)notification.Body);
			}
			else if("KICK_BAND_DO".Equals(notification.Name))
			{
				proxy.kickBandPlayer((int)notification.Body);
			}
			else if("REPLACE_BAND_CAP_DO".Equals(notification.Name))
			{
				proxy.replaceBandCaptain((int)notification.Body);
			}
			else if("CANCEL_KICK_GANG_MEMBER_DO".Equals(notification.Name))
			{
				proxy.cancelKickPlayer((int)notification.Body);
			}
			else if("DONATIE_GANG_GOLD_DO".Equals(notification.Name))
			{
				// The int body goes to donateGangGold unchanged, with no range check here, so zero
				// or negative values reach the proxy.
				proxy.donateGangGold((int)notification.Body);
			}
			else if("ENTER_GANG_COPY_DO".Equals(notification.Name))
			{
				proxy.enterGangCopy((int)notification.Body);
			}
			else if("GB_START_MATCH_DO".Equals(notification.Name))
			{
				// Starting and cancelling the GB match both forward the same kind of int body
				// unchanged.
				proxy.startGBMatch((int)notification.Body);
			}
			else if("GB_CANCEL_MATCH_DO".Equals(notification.Name))
			{
				proxy.cancelGBMatch((int)notification.Body);
			}
			else if("EXIT_GANG_DO".Equals(notification.Name))
			{
				proxy.exitGang();
			}
			else if("RESET_GANG_BOSS_DO".Equals(notification.Name))
			{
				proxy.resetGangBoss();
			}
			else if("EXIT_BAND_DO".Equals(notification.Name))
			{
				proxy.exitBand();
			}
			else if("GET_MY_GANG_DO".Equals(notification.Name))
			{
				proxy.getMyGang();
			}
			else if("GET_MY_BAND_DO".Equals(notification.Name))
			{
				proxy.getMyBand();
			}
			else if("EDIT_GANG_BULLETIN_DO".Equals(notification.Name))
			{
				proxy.editGangBulletin((MessageEditBulletinRequest)notification.Body);
			}
			else if("EDIT_BAND_BULLETIN_DO".Equals(notification.Name))
			{
				proxy.editBandBulletin((MessageEditBulletinRequest)notification.Body);
			}
			else if("CHANGE_CABIN_ROLE_DO".Equals(notification.Name))
			{
				// The body must already be a complete MessageChangePostionRequest; this command
				// adds nothing to it.
				proxy.changeCabinRole((MessageChangePostionRequest)notification.Body);
			}
			else if("GET_CABIN_LIMIT_DO".Equals(notification.Name))
			{
				// The KeyValueVO is split into m_key and m_value for getGangMemberList; a null
				// body casts without error and then throws at the field access.
				KeyValueVO value =(KeyValueVO)notification.Body;
				proxy.getGangMemberList(value.m_key, value.m_value);
			}
			else if("GET_GANG_LOG_DO".Equals(notification.Name))
			{
				proxy.getMemberJobLog();
			}
			else if("UP_GANG_ROLE_SKILL_DO".Equals(notification.Name))
			{
				proxy.upgradeSkill((int)notification.Body);
			}
			else if("GET_GANG_MEMBER_AVATAR_DO".Equals(notification.Name))
			{
				proxy.getGangMemberAvatar();
			}
			else if("GAIN_GANG_SALARY_DO".Equals(notification.Name))
			{
				proxy.gainSalary();
			}
			else if("GANG_SIGN_DO".Equals(notification.Name))
			{
				proxy.signGang();
			}
			else if("AUTO_JOIN_GANG_DO".Equals(notification.Name))
			{
				proxy.autoJoinGang(); 
			}
			else if("SET_GANG_DO".Equals(notification.Name))
			{
				// SET_GANG_DO forwards a ready MessageChangeGangSettingRequest exactly as
				// received.
				proxy.setGang((MessageChangeGangSettingRequest)notification.Body);
			}
			else if("UPGRADE_GANG_HOUSE_DO".Equals(notification.Name))
			{
				proxy.upgradeGangHouse((int)notification.Body);
			}
			else if("GAIN_AWARD_GANG_DO".Equals(notification.Name))
			{
				proxy.gainAwardEnergy();
			}
			else if("GAIN_FLY_DO".Equals(notification.Name))
			{
				proxy.gainFly();
			}
			else if("ASK_FLY_DO".Equals(notification.Name))
			{
				// ASK_FLY_DO is the only fly notification with a body, an int passed to askFly;
				// the gain, get and start branches take none.
				proxy.askFly((int)notification.Body);
			}
			else if("GET_FLY_INFO_DO".Equals(notification.Name))
			{
				proxy.getFly();
			}
			else if("START_FLY_DO".Equals(notification.Name))
			{
				proxy.startFly(); 
			}
			else if("GET_GANG_BOSS_DO".Equals(notification.Name))
			{
				// GET_GANG_BOSS_DO is the last branch; any name not listed above leaves Execute
				// without a proxy call.
				proxy.getGangBoss(); 
			}
		}
	}
}
