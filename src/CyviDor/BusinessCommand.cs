/*
 * Routes notifications to the user info proxy by name. Execute looks the proxy up once, then walks
 * a chain of name comparisons. The first match makes one proxy call, passing the notification body
 * on where the call needs one. Int bodies are unboxed, some objects are cast directly, and others
 * are converted with as. The command keeps no state between calls, so each Execute stands alone. A
 * name that matches no branch does nothing, and in that case a missing proxy causes no error.
 */
using com.bridano.v2.character;
using LitJson;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System;
using UnityEngine;

namespace CyviDor
{
	public class BusinessCommand : SimpleCommand
	{
		public BusinessCommand() : base() {}
        /**
         * 执行命令
         */
		public override void Execute(INotification notification)
		{
			// Every branch depends on USER_INFO_PROXY being registered. A missing proxy causes a
			// NullReferenceException on the first call made through it.
			UserInfoProxy proxy = (UserInfoProxy)Facade.RetrieveProxy("USER_INFO_PROXY");
			// Equals is called on the literal, so a null notification name compares false instead
			// of throwing. The == comparisons further down are null-safe in the same way.
			if("GET_SERVER_ROLE_LIST_DO".Equals(notification.Name))
			{
                proxy.fetchRoleList();
			}
			else if ("CREATE_ROLE_DO".Equals(notification.Name))
			{
				// With as, a body of another type reaches createRole as null instead of throwing
				// here.
				CreateRoleVO vo = notification.Body as CreateRoleVO;
				proxy.createRole(vo);
			}
			else if ("DELETE_CHAR_DO".Equals(notification.Name))
            {
                // Unboxing requires the body to be a boxed int. A null body or any other type
                // throws.
                int nDate = (int)notification.Body;
                proxy.deleteChar(nDate);
            }
			else if("PROCESS_VOICE_CHAT".Equals(notification.Name))
			{
                UnityEngine.Debug.Log("PROCESS_VOICE_CHAT");
				// Both voice notifications hand off to the same processing, and a body of another
				// type throws.
				RongyunMessage message = (RongyunMessage)notification.Body;
				proxy.processYuYin(message);
			}
			else if("RY_RECEIVE_VOICE".Equals(notification.Name))
			{
                UnityEngine.Debug.Log("RY_RECEIVE_VOICE");
				RongyunMessage message = (RongyunMessage)notification.Body;
				proxy.processYuYin(message);
			}
			else if("CHAR_LOGIN_IN_DO".Equals(notification.Name))
			{
                proxy.charLogin();
			}
			else if("ROLE_RANK_UP_DO".Equals(notification.Name))
			{
                proxy.roleRankUp();
			}
			else if("ROLE_TALANT_UP_DO".Equals(notification.Name))
			{
                // Unboxing needs an exact int, so a boxed long, short or enum value throws
                // InvalidCastException even when its number would fit.
                proxy.roleTalantUp((int)notification.Body);
			}
			else if("CLEAR_CD_DO".Equals(notification.Name))
			{
                // The body follows the same rule: it must be a boxed int, and a null body throws a
                // NullReferenceException when it is unboxed.
                proxy.clearCD((int)notification.Body);
			}
			else if("GET_CD_INFO_DO".Equals(notification.Name))
			{
                proxy.getCDInfo();
			}
			else if("GET_DAY_LIMIT_DO".Equals(notification.Name))
			{
                proxy.getDayLimit();
			}
			else if("BUY_ENERGY_DO".Equals(notification.Name))
			{
				proxy.buyEnergy();
			}
			else if("BUY_MAGIC_DO".Equals(notification.Name))
			{
				proxy.buyMagic();
			}
			else if("AVATAR_REQ_DO".Equals(notification.Name))
			{
                // The as casts pass null on to the proxy when the body has the wrong type, instead
                // of throwing.
                proxy.avatarRequest(notification.Body as KeyValueVO);
			}
            else if ("PRAY_DO".Equals(notification.Name))
            {
                // A body that is not a MessagePrayRequest reaches prayReq as null.
                proxy.prayReq(notification.Body as MessagePrayRequest);
            }
            else if ("GET_PRAY_RECORD_DO".Equals(notification.Name))
            {
                proxy.getPrayRecord();
            }
            else if ("GET_PRAY_SHOW_DO".Equals(notification.Name))
            {
                proxy.getPrayShowItems();
            }
            else if ("GET_CHAR_PUBLIC_INFO_DO".Equals(notification.Name))
            {
                // A wrong body type likewise reaches getCharPublic as null.
                proxy.getCharPublic(notification.Body as GetCharVO);
            }
            else if ("GET_DAY_LOGIN_AWARD_DO".Equals(notification.Name))
            {
                proxy.gainDayAward();
            }
            else if ("GET_TOTLE_LOGIN_AWARD_INFO_DO".Equals(notification.Name))
            {
                proxy.getTotleAwardInfo();
            }
            else if ("GET_TOTLE_LOGIN_AWARD_DO".Equals(notification.Name))
            {
                // The award number comes straight from the body as a boxed int. Nothing is checked
                // before the call.
                proxy.gainTotleAward((int)notification.Body);
            }
            else if ("GET_AWARD_ENTERY_INFO_DO".Equals(notification.Name))
            {
                proxy.getAwardEnergy();
            }
            else if ("GAIN_AWARD_ENTERY_DO".Equals(notification.Name))
            {
                proxy.gainAwardEnergy();
            }
            else if ("GET_MAGIC_USE_TIMES_DO".Equals(notification.Name))
            {
                proxy.getmagicTimes();
            }
            else if ("USE_MAGIC_DO".Equals(notification.Name))
            {
                // A direct cast, so a body of the wrong type throws here rather than reaching the
                // proxy.
                proxy.useMagic((MessageConjureRequest)notification.Body);
            }
            else if ("GET_ROLE_BUFF_DO" == notification.Name)
            {
                // From here the branches compare names with ==. For strings this compares content,
                // just as Equals does, so the matching works the same.
                proxy.getBuffList();
            }
            else if ("DELETE_ROLE_BUFF_DO" == notification.Name)
            {
                proxy.delBuff((int)notification.Body);
            }
            else if ("GET_MAGIC_BOX_LIST_DO" == notification.Name)
            {
                proxy.getMagicBoxList();
            }
            else if ("GET_ONCE_BOX_LIST_DO" == notification.Name)
            {
                proxy.getOnceBoxList();
            }
            else if ("OPEN_MAGIC_BOX_DO" == notification.Name)
            {
                proxy.openMagicBox((int)notification.Body);
            }
            else if ("SET_USED_GUIDE_ID_DO" == notification.Name)
            {
                // The guide ID and the other int bodies below have to be boxed ints.
                proxy.setUsedGuideID((int)notification.Body);
            }
            else if ("SET_CLIENT_KV_DO" == notification.Name)
            {
                // A direct cast lets a null body through as null but throws on any other type. The
                // proxy therefore has to handle a null MessageUpdateClientData itself.
                proxy.setClientKvList((MessageUpdateClientData)notification.Body);
            }
            else if ("GET_KNOWLEDGE_DO" == notification.Name)
            {
                proxy.getKnowledge();
            }
            else if ("LEVEL_UP_KNOWLEDGE_DO" == notification.Name)
            {
                proxy.levelUpKnowledge((int)notification.Body);
            }
            else if ("FOSTER_KNOWLEDGE_DO" == notification.Name)
            {
                proxy.fosterKnowledge();
            }
            else if ("SAVE_FOSTER_KNOWLEDGE_DO" == notification.Name)
            {
                proxy.saveFosterKnowledge();
            }
            else if ("RANK_UP_KNOWLEDGE_DO" == notification.Name)
            {
                proxy.rankUpKnowledge();
            }
            else if ("BACK_ONLINE_NOTI" == notification.Name)
            {
                // This branch takes no body, and neither do the wine branches below.
                proxy.backOnline();
            }
			else if ("BUY_WINE_DO" ==notification.Name)
			{
				proxy.buyWine();
			}
			else if ("DRAW_WINE_DO" ==notification.Name)
			{
				// This is the last branch. Any other name leaves Execute without calling the
				// proxy.
				proxy.drawWine();
			}
		}
	}
}
