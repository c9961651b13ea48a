/*
 * Routes social notifications to the proxy registered as "FRIEND_PROXY". Execute compares the
 * notification name with a chain of string literals, unpacks the body and calls one proxy method.
 * Besides friends, the names cover flowers, bottles, cargo, sign-in, titles, invites and gangs,
 * all served by this one proxy. A name with no branch is ignored, and the command keeps no state
 * of its own.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using com.bridano.v2.social;
using com.bridano.v2.expedition;

namespace CyviDor
{
	public class FriendCommand : SimpleCommand
	{
		public FriendCommand ()
		{
			
		}
		
		public override void Execute (INotification notification)
		{
			// The proxy is fetched on every call and must already be registered, or the first
			// method call on it throws.
			FriendProxy proxy = (FriendProxy)Facade.RetrieveProxy("FRIEND_PROXY");
			
			if("GET_FRIEND_DO".Equals(notification.Name))
			{
				proxy.fetchFriendList();
			}
			else if("GET_RECENT_TAKL_DO".Equals(notification.Name))
			{
				proxy.fetchRecTalk();
			}
			else if("ADD_FRIEND_DO".Equals(notification.Name))
			{
				// The whole ClientAddFriendInfo is forwarded; the direct cast throws on a body of
				// another type instead of passing null along.
				ClientAddFriendInfo value = (ClientAddFriendInfo)notification.Body;
				proxy.addFriend(value);
				
			}else if("DELETE_FRIEND_DO".Equals(notification.Name))
			{
				// Unboxing requires a boxed int body: a null body throws NullReferenceException
				// and another numeric type throws InvalidCastException.
				int charid = (int)notification.Body;
				proxy.delFriend(charid);
			}
			else if("GET_ZAN_DO".Equals(notification.Name))
			{
				int charid = (int)notification.Body;
				proxy.getZan(charid);
			}
			else if("ZAN_DO".Equals(notification.Name))
			{
				KeyValueVO value = (KeyValueVO)notification.Body;
				// ZAN_DO splits its KeyValueVO into m_key and m_value, whereas SEND_FLOWER_DO
				// passes its KeyValueVO whole.
				proxy.zanChar(value.m_key,value.m_value);
			}
			else if("ADD_ONE_RECENT_TALK_CHAR_DO".Equals(notification.Name))
			{
				int charID = (int)notification.Body;
				proxy.addRecentTalk(charID);
			}
			else if("GET_ONLINE_STATE_DO".Equals(notification.Name))
			{
				// The body must be a List<int>; an empty list is forwarded without any check here.
				List<int> charIDs = (List<int>)notification.Body;
				proxy.getOnLineState(charIDs);
			}else if("SEND_FLOWER_DO".Equals(notification.Name))
			{
				KeyValueVO value = (KeyValueVO)notification.Body;
				proxy.sendFlower(value);
			}else if("GET_MY_SEND_LIST_DO".Equals(notification.Name))
			{
				proxy.getMySendList();
			}else if("GET_MY_SEND_RECORD_DO".Equals(notification.Name))
			{
				proxy.getMySendRecord();
			}else if("GET_MY_BE_SEND_LIST_DO".Equals(notification.Name))
			{
				int type = (int)notification.Body;
				proxy.getBeSendList(type);
			}else if("GET_FLOWER_RANK_DO".Equals(notification.Name))
			{
				proxy.getFlowerRank();
			}else if("GET_MY_FLOWER_TITLE_DO".Equals(notification.Name))
			{
				proxy.getXiangQiTitleList();
			}else if("ACTIVE_FLOWER_TITLE_DO".Equals(notification.Name))
			{
				int titleId = (int)notification.Body;
				proxy.activeTitle(titleId);
			}else if("GET_BOTTLE_DO".Equals(notification.Name))
			{
				proxy.getBottle();
			}else if("OPEN_BOTTLE_DO".Equals(notification.Name))
			{
				proxy.openBottle();
			}else if("THROW_BOTTLE_DO".Equals(notification.Name))
			{
				// Only THROW_BOTTLE_DO carries a body among the bottle names, a ready-built
				// MessageThrowBottleRequest; the get, open, sure-open and cancel branches ignore
				// theirs.
				proxy.throwBottle((MessageThrowBottleRequest)notification.Body);
			}else if("SURE_OPEN_BOTTLE_DO".Equals(notification.Name))
			{
				proxy.sureOpenBottle();
			}
			else if("CANCEL_OPEN_BOTTLE_DO".Equals(notification.Name))
			{
				proxy.cancelOpenBottle();
			}else if("GET_RANK_DO".Equals(notification.Name))
			{
				int rankId = (int)notification.Body;
				proxy.getRank(rankId);
			}else if("START_ROB_DO".Equals(notification.Name))
			{
				// Among the cargo names, only this one and the two apply branches below read an
				// int body; the others call their proxy method without arguments.
				proxy.startRob((int)notification.Body);
			}else if("GET_CARGO_INFO_DO".Equals(notification.Name))
			{
				proxy.getCargoInfo();
			}else if("GET_MY_CARGO_ROB_LOG_DO".Equals(notification.Name))
			{
				proxy.getMyCargoLog();
			}else if("START_CARGO_DO".Equals(notification.Name))
			{
				proxy.startCargo();
			}
			else if("REFRESH_CARGO_TYPE_DO".Equals(notification.Name))
			{
				proxy.refreshCargoType();
			}
			else if("GET_CARGO_TYPE_DO".Equals(notification.Name))
			{
				proxy.getCargoType();
			}
			else if("SPEED_UP_CARGO_DO".Equals(notification.Name))
			{
				proxy.speedUpCargo();
			}
			else if("BUY_ROB_DO".Equals(notification.Name))
			{
				proxy.buyRob();
			}else if("GET_CARGO_APPLY_DO".Equals(notification.Name))
			{
				proxy.getCargoApply();
			}else if("BROADCAST_CARGO_APPLY_DO".Equals(notification.Name))
			{
				int charID = (int)notification.Body;
				proxy.broadcastCargoApply(charID);
			}else if("AGREE_JOIN_CARGO_APPLY_DO".Equals(notification.Name))
			{
				int charID = (int)notification.Body;
				proxy.agreeJoinCargoApply(charID);
			}else if("INVITE_JOIN_GANG_DO".Equals(notification.Name))
			{
				int charid = (int)notification.Body;
				proxy.inviteJoinGang(charid);
			}else if("GET_FRIEND_LOG_DO".Equals(notification.Name))
			{
				proxy.getFriLog();
			}
			else if("GET_INVITE_LOG_DO".Equals(notification.Name))
			{
				proxy.getInviteLog();
			}
			else if("GET_TOTLE_SIGN_AWARD_DO".Equals(notification.Name))
			{
				// The int body is forwarded unchanged as the total for the sign award request,
				// with no range check here.
				int totle = (int)notification.Body;
				proxy.getTotleSignAward(totle);
			}
			else if("GET_SIGN_DO".Equals(notification.Name))
			{
				proxy.getSignInfo();
			}
			else if("SIGN_DO".Equals(notification.Name))
			{
				// SIGN_DO and RE_SIGN_DO read no body, so nothing about the sign-in request is
				// chosen in this command.
				proxy.signIn();
			}
			else if("RE_SIGN_DO".Equals(notification.Name))
			{
				proxy.reSignIn();
			}
			
			else if("GET_TITLE_DO".Equals(notification.Name))
			{
				proxy.getTitle();
			}
			else if("EUIQP_TITLE_DO".Equals(notification.Name))
			{
				int titleid = (int)notification.Body;
				proxy.equipTitle(titleid);
			}
			else if("UNEUIQP_TITLE_DO".Equals(notification.Name))
			{
				int titleid = (int)notification.Body;
				proxy.unEquipTitle(titleid);
			}
			else if("INVITE_JOIN_BAND_DO".Equals(notification.Name))
			{
				int charid = (int)notification.Body;
				proxy.inviteJoinBand(charid);
			}
			else if("ANSWER_INVITE_LOG_DO".Equals(notification.Name))
			{
				KeyValueVO value = (KeyValueVO)notification.Body;
				// The invite answer arrives as a KeyValueVO and is split into its key and value
				// for answerInvite.
				proxy.answerInvite(value.m_key,value.m_value);
			}
			else if("GAIN_HONG_BAO_DO".Equals(notification.Name))
			{
				int id = (int)notification.Body;
				proxy.gainHonhBao(id);
			}
		}
	}
}
