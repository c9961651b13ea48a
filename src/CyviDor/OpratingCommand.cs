/*
 * Dispatches award, rotate, month card, pay, activity, award code, grow fund and GM notifications
 * to the proxy registered as "OPRATING_PROXY". Each branch unpacks the body when the call needs
 * one. Most names end in _DO, but GET_ACT_TOTLE_PAY and DO_PAY do not. Senders must use each name
 * exactly as written.
 */
using System;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using com.bridano.v2.gm;

namespace CyviDor
{
	public class OpratingCommand : SimpleCommand
	{
		public OpratingCommand ()
		{
		}

		override public void Execute (INotification notification)
		{
			// Both the registered name and the proxy type are spelled as they stand; the cast
			// fails if that name holds another proxy type.
			OpratingPorxy lProxy = (OpratingPorxy)Facade.RetrieveProxy ("OPRATING_PROXY");
			if ("GET_LOGIN_AWARD_DO".Equals(notification.Name)){
				lProxy.getCreateLoginAward();
			} else if ("DRAW_LOGIN_AWARD_DO".Equals(notification.Name)){
				lProxy.drawLoginAward((int)notification.Body);
			} else if ("GET_ONLINE_AWARD_DO".Equals(notification.Name)){
				lProxy.getCreateOnlineAward();
			} else if ("DRAW_ONLINE_AWARD_DO".Equals(notification.Name)){
				lProxy.drawOnlineAward();
			} else if ("GET_ROTATE_DO".Equals(notification.Name)){ 
				lProxy.getRotate();
			} else if ("GET_LOOP_PAY_DO".Equals(notification.Name)){ 
				lProxy.getLoopPay();
			} else if ("RESET_ROTATE_DO".Equals(notification.Name)){ 
				lProxy.resetRotate((int)notification.Body);
			} else if ("DRAW_ROTATE_DO".Equals(notification.Name)){ 
				lProxy.drawRotate((int)notification.Body);
			} else if ("GET_MONTH_CARD_DO".Equals(notification.Name)){ 
				lProxy.getMonthCard();
			} else if ("GET_PAY_LIMIT_DO".Equals(notification.Name)){ 
				lProxy.getPayLimit();
			} else if ("GET_ACT_DO".Equals(notification.Name)){ 
				lProxy.getAct();
			} else if ("BUY_GOLD_HIS_DO".Equals(notification.Name)){ 
				lProxy.getBuyGoldHis();
			} else if ("GET_ACT_TOTLE_PAY".Equals(notification.Name)){ 
				lProxy.getActTotlePay((int)notification.Body);
			}else if ("DRAW_MONTH_CARD_DO".Equals(notification.Name)){ 
				lProxy.gainMonthCard((int)notification.Body);
			}else if ("GET_KAI_FU_RANK_NAME_DO".Equals(notification.Name)){ 
				lProxy.getKaiFuName((int)notification.Body);
			}else if ("PAY_DO".Equals(notification.Name)){ 
				// PAY_DO expects a PayVO for payItem, while DO_PAY further down expects a string
				// for dopay; these are two separate notifications.
				PayVO vo = (PayVO)notification.Body;
				lProxy.payItem (vo);
			}else if ("GM_DO_SOMETHINE_DO".Equals(notification.Name)){ 
				// GM_DO_SOMETHINE_DO passes a MessageSetGmBan straight to gmDoSomeThint.
				MessageSetGmBan vo = (MessageSetGmBan)notification.Body;
				lProxy.gmDoSomeThint(vo);
			}else if ("SUBMIT_AWARD_CODE_DO".Equals(notification.Name)){ 
				lProxy.submitAwardCode((string)notification.Body);
			}else if ("ACCEPT_AWARD_CODE_DO".Equals(notification.Name)){ 
				lProxy.acceptAwardCode((string)notification.Body);
			}else if ("DO_PAY".Equals(notification.Name)){ 
				lProxy.dopay((string)notification.Body);
			}else if ("GET_GROW_FUND_DO".Equals(notification.Name)){ 
				lProxy.getGrowFund();
			}else if ("BUY_GROW_FUND_DO".Equals(notification.Name)){ 
				lProxy.buyGrowFund();
			}else if ("BUY_GOLD_DO".Equals(notification.Name)){ 
				lProxy.buyGold();
			}else if ("DRAW_GROW_FUND_DO".Equals(notification.Name)){ 
				lProxy.drawGrowFund((int)notification.Body);
			}
			
		}
	}
}
