/*
 * Routes copy-related notifications to the proxy registered as "COPY_PROXY". Execute fetches that
 * proxy on each call and compares the notification name against a chain of string literals. On the
 * first match it unpacks the body into the arguments the proxy method takes and makes that call. A
 * name with no branch does nothing. The command keeps no fields of its own, so the state it reads
 * lives in the proxy, the team controller or global singletons. Only the
 * ENTER_SINGLE_XIUXING_COPY_DO branch makes a decision itself, choosing between a team entry and a
 * solo entry.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using com.bridano.v2.copy;

namespace CyviDor
{
	public class CopyCommand : SimpleCommand
	{
		public CopyCommand ()
		{
		
		}
		
		/// <summary>
		/// Each branch makes one proxy call, except the solo/team entry branch, which can return
		/// before calling anything. Names are compared with string.Equals, so they must match
		/// exactly, including case.
		/// </summary>
		public override void Execute (INotification notification)
		{
			// The proxy must already be registered under this name, otherwise the first branch
			// that calls a method on it throws.
			CopyProxy proxy = (CopyProxy)Facade.RetrieveProxy("COPY_PROXY");
			
			if("GET_COPY_PROGRESS_DO".Equals(notification.Name))
			{
				// A direct (int) cast unboxes the body, so it must be a boxed int: a null body or
				// another numeric type such as long throws here and never reaches the proxy.
				proxy.getCopyProgress((int)notification.Body);
			}
			else if("CHECK_WAI_GUA_DO".Equals(notification.Name))
			{
				proxy.checkWaiGua((MessageCheckWaiGuaNoti)notification.Body);
			}
			else if("GET_COPY_BAG_PROGRESS_DO".Equals(notification.Name))
			{
				proxy.getCopyBagProgress((int)notification.Body);
			}
			else if("GET_COPY_ISLAND_PROGRESS_DO".Equals(notification.Name))
			{
				proxy.getIsLandProgress((int)notification.Body);
			}else if("GET_SEA_PROGRESS_DO".Equals(notification.Name))
			{
				proxy.getIsSeaProgress();
			}else if("ENTER_SINGLE_COPY_DO".Equals(notification.Name))
			{
				proxy.enterSingleCopy((int)notification.Body);
			}
			else if("EXIT_SINGLE_COPY_DO".Equals(notification.Name))
			{
				proxy.exitSingleCopy((int)notification.Body);
			}
			else if("COPY_END_DO".Equals(notification.Name))
			{
				// The as cast passes null to copyEnd2Server when the body is missing or of another
				// type, whereas the direct casts in other branches throw instead.
				proxy.copyEnd2Server(notification.Body as MessageCopyEndNoti);
			}
			else if("UPDATE_100_DATE_DO".Equals(notification.Name))
			{
				proxy.update100Data(notification.Body as MessageMyActivityCopyDataReq);
			}
			else if("GET_TEAM_LIST_DO".Equals(notification.Name))
			{
				proxy.getTeamList();
			}
			else if("CREATE_TEAM_DO".Equals(notification.Name))
			{
				// createTeam gets a fixed 0 as its second argument here, whereas
				// CREATE_COPY_TEAM_DO passes the copyid carried in a MessageCreateTeam.
				proxy.createTeam((int)notification.Body, 0);
			}
			else if("CREATE_ELITE_TEAM_DO".Equals(notification.Name))
			{
				proxy.createEliteTeam((int)notification.Body);
			}
            else if("GET_DAY_COPY_AWARD_DO".Equals(notification.Name))
            {
                MessageCopyEndNoti msg = (MessageCopyEndNoti)notification.Body;
                proxy.getDayCopyAward(msg);
            }
            else if("JOIN_COPY_TEAM_DO".Equals(notification.Name))
			{
				// The body's m_key and m_value become the two arguments; a null body casts without
				// error and then throws at the field access.
				KeyValueVO value = (KeyValueVO)notification.Body;
				proxy.joinEliteMainTeam(value.m_key, value.m_value);
			}
			else if("JOIN_TEAM_DO".Equals(notification.Name))
			{
				proxy.joinTeam((int)notification.Body);
			}
			else if("EXIT_TEAM_DO".Equals(notification.Name))
			{
				proxy.exitTeam();
			}
			else if("DISMISS_TEAM_DO".Equals(notification.Name))
			{
				proxy.dismissTeam();
			}
			else if("KICK_TEAM_PLAYER_DO".Equals(notification.Name))
			{
				proxy.kickPlayer((int)notification.Body);
			}
			else if("ENTER_TEAM_COPY_DO".Equals(notification.Name))
			{
				proxy.enterTeamCopy();
			}
			else if("TELL_SERVER_ENTER_LOAD_FINISH_DO".Equals(notification.Name))
			{
				proxy.loadTeamCopySuccess((int)notification.Body);
			}
			else if("EXIT_TEAM_COPY_DO".Equals(notification.Name))
			{
				proxy.exitTeamCopy();
			}
			else if("GET_ELITE_COPY_DO".Equals(notification.Name))
			{
				proxy.getEliteInfo();
			}
            else if ("GET_SECRET_COPY_DO".Equals(notification.Name))
            {
                proxy.getSecretInfo();
            }
            else if("BUY_ELITE_COPY_DO".Equals(notification.Name))
			{
				proxy.buyEliteInfo();
			}
			else if("COPY_RESCUE_DO".Equals(notification.Name))
			{
				proxy.towerRescue((KeyValueVO)notification.Body);
			}
			else if("DAILY_COPY_ONE_KEY_DO".Equals(notification.Name))
			{
				proxy.oneKeyDayCopy((int)notification.Body);
			}
			else if("RESET_COPY_DO".Equals(notification.Name))
			{
				proxy.resetCopy((int)notification.Body);
			}
			else if("BUY_COPY_COUNT_DO".Equals(notification.Name))
			{
				proxy.buyCopyCount((int)notification.Body);
			}
			else if("RESET_ELITE_DO".Equals(notification.Name))
			{
				proxy.resetEliteCopy();
			}
			else if("WIPE_COPY_DO".Equals(notification.Name))
			{
				proxy.wipeCopy((MessageStartWipeCopyExRequest)notification.Body);
			}
			else if("GET_EXPEDITION_INFO_DO".Equals(notification.Name))
			{
				proxy.getExpedition();
			}
			else if("GET_MY_RIGHT_ANSWER_DATE_DO".Equals(notification.Name))
			{
				proxy.getMyAnswerData();
			}
            else if("ANSWER_DATE_DO".Equals(notification.Name))
			{
				KeyValueVO value = (KeyValueVO)notification.Body;
				proxy.answerData(value.m_key, value.m_value);
			}
			else if("GAIN_EXPEDITION_AWARD_DO".Equals(notification.Name))
			{
				proxy.gainExpedition();
			}
			else if("SET_TEAM_SECRET_BEI_DO".Equals(notification.Name))
			{
				proxy.setSecretBei((int)notification.Body);
			}
			else if("GET_GB_SINGLE_INFO_DO".Equals(notification.Name))
			{
				proxy.getGBSingle((int)notification.Body);
			}
			else if("GET_GB_WINNER_INFO_DO".Equals(notification.Name))
			{
				proxy.getGBRank((int)notification.Body);
			}
			else if("CONTINUE_TEAM_COPY_DO".Equals(notification.Name))
			{
				proxy.continueTeamCopy((int)notification.Body);
			}
			else if("TVT_START_MATCH_DO".Equals(notification.Name))
			{
				proxy.gvgInvite((bool)notification.Body);
			}
			else if("COPY_TEAM_INVITE_DO".Equals(notification.Name))
			{
				proxy.teamInvite(notification.Body as KeyValueVO);
			}
			else if("GAIN_COPY_STAR_AWARD_DO".Equals(notification.Name))
			{
				proxy.gainCopyStarAward(notification.Body as KeyValueVO);
			}
			else if("CREATE_COPY_TEAM_DO".Equals(notification.Name))
			{
				// A body that is not a MessageCreateTeam becomes null through as, and reading
				// battleid then throws a NullReferenceException.
				MessageCreateTeam value = notification.Body as MessageCreateTeam;
				proxy.createTeam(value.battleid, value.copyid);
			}
			else if("COPY_TEAM_INVITE_CHATBOX_DO".Equals(notification.Name))
			{
				proxy.teamChatInvite((string)notification.Body);
			}
			else if("OPEN_COPY_BOX_DO".Equals(notification.Name))
			{
				KeyValueVO value = (KeyValueVO)notification.Body;
				proxy.openCopyBox(value.m_key, value.m_value);
			}
			else if("GET_CHAR_FIGHT_INFO_DO".Equals(notification.Name))
			{
				GetCharVO getCharVO = (GetCharVO)notification.Body;
				proxy.getCharFightInfo(getCharVO);
			}
			else if("EXPEDITION_START_PK_DO".Equals(notification.Name))
			{
				proxy.startExpedition((com.bridano.v2.expedition.MessageStartExpeditionRequest)notification.Body);
			}
			else if("GET_DAY_COPY_DO".Equals(notification.Name))
			{
				proxy.getDayCopy();
			}
			else if("INVITE_PK_DO".Equals(notification.Name))
			{
				KeyValueVO value = notification.Body as KeyValueVO;
				proxy.invitePk(value.m_key, value.m_value);
			}
			else if("CANCEL_INVITE_PK_DO".Equals(notification.Name))
			{
				proxy.cancelInvitePk((int)notification.Body);
			}
			else if("DRAW_TEAM_AWARD_DO".Equals(notification.Name))
			{
				proxy.drawTeamAward((int)notification.Body);
			}
			else if("START_PK_DO".Equals(notification.Name))
			{
				proxy.startPk((int)notification.Body);
			}
			else if("GET_ACT_RANK_DATA_DO".Equals(notification.Name))
			{
				proxy.getAcitivityRankData((int)notification.Body);
			}
			else if("ANSWER_INVITE_PK_DO".Equals(notification.Name))
			{
				KeyValueVO value = notification.Body as KeyValueVO;
				proxy.answerInvitePk(value.m_key, value.m_value);
			}
			else if("GET_PVE_COUNT_DO".Equals(notification.Name))
			{
				proxy.getBattlePveCount();
			}
			else if("GET_BATTLE_FIGHT_INFO_DO".Equals(notification.Name))
			{
				proxy.getWorldBossActInfo();
			}
			else if("BUY_PVE_COUNT_DO".Equals(notification.Name))
			{
				proxy.buyPveCount();
			}
			else if("TEAM_COPY_REVIVE_DO".Equals(notification.Name))
			{
				// Both revive notifications reach teamCopyRevive and differ only in the flag:
				// false for this name and true for TEAM_COPY_REVIVE_AUTO_DO.
				proxy.teamCopyRevive(false);
			}
			else if("TEAM_COPY_REVIVE_AUTO_DO".Equals(notification.Name))
			{
				proxy.teamCopyRevive(true);
			}
			else if("SINGLE_COPY_REVIVE_DO".Equals(notification.Name))
			{
				proxy.simpleCopyRevive((KeyValue)notification.Body);
			}
			else if("GET_XIUXING_COPY_INFO_DO".Equals(notification.Name))
			{
				proxy.getXiuXingCopyInfo();
			}
			else if("ENTER_XIUXING_COPY_DO".Equals(notification.Name))
			{
				// This branch expects a KeyValuePair body with lowercase key and value fields, not
				// the KeyValueVO used by neighbouring branches; a body of the wrong type becomes
				// null and throws on the next line.
				KeyValuePair value = notification.Body as KeyValuePair;
				proxy.enterXiuXingCopy(value.key, value.value);
			}
			else if("ENTER_SINGLE_XIUXING_COPY_DO".Equals(notification.Name))
			{
				KeyValueVO value = notification.Body as KeyValueVO;

				// Only the captain of an existing team (team id above 0) is considered for the
				// team entry; any other player goes straight to the solo entry below.
				if(ApplicationControllerCenter.getInstance().teamController.getMyTeamID() > 0 &&
				   ApplicationControllerCenter.getInstance().teamController.isMeCaptain())
				{
					MessageMyTeamInfoChangeNoti notice = AppCC.instance.teamController.getMyTeam();

					// Without team info, the branch returns without entering either a team copy or
					// a solo copy.
					if(notice == null) return;

					// The battle config for the team's battleid decides the path. If that config
					// is missing, or its fight type is not 7, control falls through to the solo
					// entry, even for a captain.
					BattleConfigData battleData = CDMC.instance.getData(82, notice.battleid) as BattleConfigData;

					if(battleData != null && battleData.getFightType() == 7)
					{
						int minPlayerCount = battleData.getMinPlayerCount();
						List<TeamMemberInfo> infoList = AppCC.instance.teamController.getMyTeamMemberList();
						
						// Example: with a minimum of 3 and only 2 members in the list, the prompt
						// is shown and the branch returns, so no voice is created and no entry is
						// sent.
						if(infoList.Count < minPlayerCount)
						{
							string prompt = LanguageConfig.instance.getCommonString(2393);
							AppCC.instance.promptController.showPromptGuideBox(prompt, true, PromptDefine.AudioStyle.Common);
							return;
						}

						// Voice is set up before the entry request. The rate is passed as an
						// argument here instead of being stored in global state as on the solo
						// path.
						proxy.createTeamVoice();
						proxy.enterTeamXiuXingCopy(value.m_key, value.m_value, value.m_rate);
						return;
					}
				}

				// The solo path stores m_rate under XIUXING_COPY_KEY before the proxy call, so
				// code that reads this state after the entry request sees the new rate; the team
				// path above never writes it.
				GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.XIUXING_COPY_KEY, value.m_rate);
				proxy.enterSingleXiuXingCopy(value.m_key, value.m_value);
			}
			else if("GET_PET_COPY_INFO_DO".Equals(notification.Name))
			{
				proxy.getPetCopyInfo();
			}
			else if("REFRESH_PET_COPY_DO".Equals(notification.Name))
			{
				proxy.refreshPetCopy((bool)notification.Body);
			}
			else if("GET_TEAM_SECRET_DO".Equals(notification.Name))
			{
				proxy.getTeamSecret();
			}
			else if("TEAM_COPY_LOADING_PROGRESS_DO".Equals(notification.Name))
			{
				proxy.sendLoadingProgress((int)notification.Body);
			}
		}
	}
}
