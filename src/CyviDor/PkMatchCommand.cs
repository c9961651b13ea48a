/*
 * Routes PK match, single score and PK score notifications to the proxy registered as
 * "PKMATCH_PROXY". These fall into three groups of list, rank, history, buy and start calls. Most
 * calls take no argument. Start and end of a PK match take request messages. Single score start
 * takes a bool, and PK score start and match rank each take an int.
 */
using System;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using com.bridano.v2.pkmatch;


namespace CyviDor
{
	public class PkMatchCommand : SimpleCommand
	{
		public PkMatchCommand ()
		{
		}

		override public void Execute (INotification notification)
		{
			PkMatchProxy lProxy = (PkMatchProxy)Facade.RetrieveProxy ("PKMATCH_PROXY");
			if ("GET_PK_MATCH_FIGHT_LIST_DO".Equals(notification.Name)){
				lProxy.getPkMatchList();
			} else if ("GET_PK_MATCH_RANK_DO".Equals(notification.Name)){
				lProxy.getPkMatchRankList((int)notification.Body);
			} else if ("PK_MATCH_BUY_DO".Equals(notification.Name)){
				lProxy.buyPkTimes();
			} else if ("PK_MATCH_REFRESH_DO".Equals(notification.Name)){
				lProxy.refreshPkMatchList();
			} else if ("GET_PK_MATCH_HISTORY_DO".Equals(notification.Name)){
				lProxy.getPkHistory();
			} else if ("PK_MATCH_START_PK_DO".Equals(notification.Name)){
				lProxy.startPk((MessageStartPKRequest)notification.Body);
			} else if ("PK_MATCH_END_PK_DO".Equals(notification.Name)){
				lProxy.endPk((MessageEndPKRequest)notification.Body);
			} else if ("GET_SINGLE_SCORE_HISTORY_DO".Equals(notification.Name)){
				lProxy.getSingleScoreHistory();
			} else if ("GET_SINGLE_SCORE_LIST_DO".Equals(notification.Name)){
				lProxy.getSingleScoreList();
			} else if ("CONTINUE_SINGLE_SCORE_DO".Equals(notification.Name)){
				lProxy.continueSingleScore();
			} else if ("START_SINGLE_SCORE_DO".Equals(notification.Name)){
				// The body must be a boxed bool; any other type throws on unboxing.
				lProxy.startSingleScore((bool)notification.Body);
			} else if ("GET_SINGLE_SCORE_RANK_DO".Equals(notification.Name)){
				lProxy.getSingleScoreRank();
			} else if ("BUY_SINGLE_SCORE_COUNT_DO".Equals(notification.Name)){
				lProxy.buySingleScore();
			}
			else if ("GET_PK_SCORE_HISTORY_DO".Equals(notification.Name)){
				lProxy.getPkScoreHistory();
			} else if ("GET_PK_SCORE_LIST_DO".Equals(notification.Name)){
				lProxy.getPkScoreList();
			} else if ("REFRESH_PK_SCORE_LIST_DO".Equals(notification.Name)){
				lProxy.refreshPkScore();
			} else if ("START_PK_SCORE_DO".Equals(notification.Name)){
				// The body must be a boxed int handed to startPkScore.
				lProxy.startPkScore((int)notification.Body);
			} else if ("GET_PK_SCORE_RANK_DO".Equals(notification.Name)){
				lProxy.getPkScoreRank();
			} else if ("BUY_PK_SCORE_COUNT_DO".Equals(notification.Name)){
				lProxy.buyPkScoreTimes();
			}
		}
	}
}
