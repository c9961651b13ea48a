/*
 * Builds statistics reports as string dictionaries and hands them to HttpThread. A report is
 * either queued or sent at once to GAME_STATISTICS_URL. Device details are read from
 * UnityEngine.SystemInfo once and cached in static fields shared by all instances. Each report
 * kind sets its own action value: set, record, login, logout or pause. When the URL is empty, no
 * report is sent.
 */
using System;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Collections.Generic;

namespace CyviDor
{
	class StatisticsCommand : SimpleCommand
	{
		public StatisticsCommand ()
		{}

		/// <summary>
		/// These cached values stay empty strings until initInfo runs; every Post method calls it
		/// before reading them.
		/// </summary>
		static string deviceid = string.Empty;
		static string devicemode = string.Empty;
		static string os = string.Empty;
		static string memory = string.Empty;
		/// <summary>
		/// Set once in initInfo and never cleared, so device details are read only on the first
		/// call.
		/// </summary>
		static bool m_bInit = false;
		override public void Execute (INotification notification)
		{
			if ("POST_STATISTICS_MESSAGE".Equals (notification.Name)) {
				StatisticsVo lVo = notification.Body as StatisticsVo;
				PostStatistics(lVo);
			}else if ("POST_STATISTICS_LOGIN".Equals (notification.Name)) {
				PostStatisticsLoginChar();
			}else if ("POST_STATISTICS_LOGIN_ACCOUNT".Equals (notification.Name)) {
				PostStatisticsLoginAccount();
			}else if ("POST_STATISTICS_LOGOUT_ACCOUNT".Equals (notification.Name)) {
				// The body must be a boxed bool choosing queued (true) or immediate (false)
				// sending.
				PostStatisticsLogoutAccount((bool)notification.Body);
			}else if ("POST_STATISTICS_PAUSE_ACCOUNT".Equals (notification.Name)) {
				PostStatisticsPauseAccount();
			}

		}

		/// <summary>
		/// Public and static, so it can also be called from elsewhere; calls after the first return
		/// without touching SystemInfo again.
		/// </summary>
		public static void initInfo(){
			
			if(!m_bInit){
				m_bInit = true;
				deviceid = UnityEngine.SystemInfo.deviceUniqueIdentifier;
				devicemode = UnityEngine.SystemInfo.deviceModel;
				os = UnityEngine.SystemInfo.operatingSystem;
				memory = UnityEngine.SystemInfo.systemMemorySize.ToString();	
			}
		}

		//发送统计结果
		private void PostStatistics(StatisticsVo vo){
			
			// Only this report path checks bOpenStatistics; the login, logout and pause paths
			// check just the URL.
			if(!GameCommonInfo.bOpenStatistics){
				return;
			}

			// A missing StatisticsVo drops the report silently.
			if(vo == null){
				return;
			}

			if(string.IsNullOrEmpty(GameCommonInfo.GAME_STATISTICS_URL)){
				//没有填写url
				return;
			}
			initInfo();
			Dictionary<string, string> param = new Dictionary<string, string>(); 
			// Each key is added once; Dictionary.Add would throw if any key were repeated.
			param.Add("action", "set");
			param.Add("type",vo.nType.ToString());
			param.Add("deviceid",deviceid);
			param.Add("devicemode",devicemode);
			param.Add("os",os);
			param.Add("memory",memory);
			param.Add("value",vo.nValue.ToString());
			param.Add("value1",vo.sValue1);
			param.Add("filename",vo.sFileName);
			param.Add("fileindex",vo.nFileIndex.ToString());
			param.Add("filecount",vo.nFileCount.ToString());
			param.Add("userid",GameCommonInfo.USER_ID);
			param.Add("username",GameCommonInfo.ACCOUNT_ID);
			param.Add("zoneid",GameCommonInfo.SERVER_ID.ToString());
			param.Add("uid",GameCommonInfo.MY_UID.ToString());
			param.Add("pfid",GameCommonInfo.PF_ID.ToString());
			param.Add("pfsub",GameCommonInfo.PF_SUB);

			//游戏加载部分，需要立即发送到后台去
			if(vo.nType == 35){
				HttpThread.instance.sendDataImmediately(param, GameCommonInfo.GAME_STATISTICS_URL);
				return;
			}

			//设置线程发送数据为异步
			HttpThread.instance.addData(param, null);
		}

		//人物登录记录
		private void PostStatisticsLoginChar(){
			if(string.IsNullOrEmpty(GameCommonInfo.GAME_STATISTICS_URL)){
				//没有填写url
				return;
			}
			initInfo();
			Dictionary<string, string> param = new Dictionary<string, string>(); 
			// Unlike the account login, logout and pause reports, this record report also carries
			// uid.
			param.Add("action", "record");
			param.Add("deviceid",deviceid);
			param.Add("username",GameCommonInfo.ACCOUNT_ID);
			param.Add("zoneid",GameCommonInfo.SERVER_ID.ToString());
			param.Add("uid",GameCommonInfo.MY_UID.ToString());
			param.Add("pfid",GameCommonInfo.PF_ID.ToString());
			param.Add("pfsub",GameCommonInfo.PF_SUB);

			//设置线程发送数据为异步
			HttpThread.instance.addData(param, null);
		}

		//账号登录
		private void PostStatisticsLoginAccount(){
			if(string.IsNullOrEmpty(GameCommonInfo.GAME_STATISTICS_URL)){
				//没有填写url
				return;
			}
			initInfo();
			Dictionary<string, string> param = new Dictionary<string, string>(); 
			param.Add("action", "login");
			param.Add("deviceid",deviceid);
			param.Add("username",GameCommonInfo.ACCOUNT_ID);
			param.Add("zoneid",GameCommonInfo.SERVER_ID.ToString());
			param.Add("pfid",GameCommonInfo.PF_ID.ToString());
			param.Add("pfsub",GameCommonInfo.PF_SUB);

			//设置线程发送数据为异步
			HttpThread.instance.addData(param, null);
		}

		//账号退出
		private void PostStatisticsLogoutAccount(bool bAsync){
			if(string.IsNullOrEmpty(GameCommonInfo.GAME_STATISTICS_URL)){
				//没有填写url
				return;
			}
			initInfo();
			Dictionary<string, string> param = new Dictionary<string, string>(); 
			param.Add("action", "logout");
			param.Add("deviceid",deviceid);
			param.Add("username",GameCommonInfo.ACCOUNT_ID);
			param.Add("zoneid",GameCommonInfo.SERVER_ID.ToString());
			param.Add("pfid",GameCommonInfo.PF_ID.ToString());
			param.Add("pfsub",GameCommonInfo.PF_SUB);

			//按参数选择异步或同步发送
			if(bAsync){
				HttpThread.instance.addData(param, null);
			}else{
				HttpThread.instance.sendDataImmediately(param, GameCommonInfo.GAME_STATISTICS_URL);
			}
		}

		//游戏暂定
		private void PostStatisticsPauseAccount(){
			if(string.IsNullOrEmpty(GameCommonInfo.GAME_STATISTICS_URL)){
				//没有填写url
				return;
			}
			initInfo();
			Dictionary<string, string> param = new Dictionary<string, string>(); 
			// Carries the same fields as login and logout, with only the action value differing.
			param.Add("action", "pause");
			param.Add("deviceid",deviceid);
			param.Add("username",GameCommonInfo.ACCOUNT_ID);
			param.Add("zoneid",GameCommonInfo.SERVER_ID.ToString());
			param.Add("pfid",GameCommonInfo.PF_ID.ToString());
			param.Add("pfsub",GameCommonInfo.PF_SUB);

			//设置线程发送数据为异步
			HttpThread.instance.addData(param, null);
		}
	}
}
