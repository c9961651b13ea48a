/*
 * Routes campus notifications to the proxy registered as CAMPUS_PROXY. The notification name picks
 * the proxy call. The body is unpacked as that name expects: a start request, a game VO, an int
 * result or grade type, or an end-game VO.
 */
using com.bridano.v2.campus;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System;

namespace CyviDor
{
	public class CampusCommand : SimpleCommand
	{
		public CampusCommand() : base() {}
        /**
         * 执行命令
         */
		public override void Execute(INotification notification)
		{
			CampusProxy proxy = (CampusProxy)Facade.RetrieveProxy("CAMPUS_PROXY");
			// A name that matches no branch falls through and does nothing.
			if("GET_CAMPUS_INFO_DO".Equals(notification.Name))
			{
				proxy.fetchCampusInfo();
			}
			else if("START_CAMPUS_GAME_DO" == notification.Name )
			{
				// Direct casts throw InvalidCastException when the body has another type, so
				// senders must match each name's body type.
				MessageStartGameRequest req = (MessageStartGameRequest)notification.Body;
				proxy.startGame(req);
			}
			else if("RANDOM_CAMPUS_ENTRANCE_DO" == notification.Name )
			{
				CampusGameVO gameVO = (CampusGameVO)notification.Body;
				proxy.randomEntrance(gameVO.grade, gameVO.entrace);
			}
			else if("END_CAMPUS_GAME_DO" == notification.Name )
			{
				// The body must be a boxed int; a null or differently typed body throws on
				// unboxing.
				int nResult = (int)notification.Body;
				proxy.endGame(nResult);
			}
			else if("ENTER_CAMPUS_GRADE_DO"==notification.Name)
			{
				int nType = (int)notification.Body;
				proxy.enterGrade(nType);
			}
			else if("LOOP_END_CAMPUS_GAME_DO"==notification.Name)
			{
				EndCampusGameVO vo = (EndCampusGameVO)notification.Body;
				// Passes the VO's key-value pair and timeout flag to the proxy.
				proxy.loopGameResult(vo.kv.nKey,vo.kv.nValue,vo.isTimeOut);
			}else if("CAMPUS_BUY_LIFE_DO"==notification.Name){
				proxy.buyGameCount();
			}
		}
	}
}
