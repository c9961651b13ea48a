/*
 * Static helpers that UI and gameplay code call to turn raw values into display text and to decide
 * pathing questions. Times, countdowns, large numbers and task-target progress become strings by
 * passing counts to numbered language strings. Window show and hide requests go out as facade
 * notifications. End-of-copy messages are built from a BattleResultInfo. Configured paths are
 * checked for availability, completion and fit to a scene. Nearly every method reads global
 * singletons such as GlobalStateCenter, ApplicationControllerCenter, AppCC,
 * ConfigDataManagerCenter and LanguageConfig rather than parameters, so results follow the current
 * server time, scene, role data and config tables. The one cache, the border map config, is
 * dropped by clear or clearMap.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using com.bridano;
using com.bridano.v2;
using CyviDor;
using com.bridano.v2.chat;
using com.bridano.v2.copy;
using com.bridano.v2.enm;
using com.bridano.v2.character;
using com.bridano.v2.quest;

namespace CyviDor
{
    /// <summary>
    /// Static helper class. Its state is the public camera settings, the digit table and the
    /// private map-config cache, all static and shared by every caller.
    /// </summary>
    public class GameFunction
    {
        /// <summary>
        /// No member reads instance state, so creating an instance does nothing useful; callers use
        /// the static members directly.
        /// </summary>
        public GameFunction()
        {
        }
        /// <summary>
        /// These camera values are public static fields, so a change by any caller affects every
        /// later call to the two title UI helpers.
        /// </summary>
        public static float m_commonCamPosY = 0.92f;
        /// <summary>
        /// prepareForEnterTitleUI applies this height together with m_titleCamFOV.
        /// </summary>
        public static float m_titleCamPosY = 1.3f;
        /// <summary>
        /// prepareForLeaveTitleUI writes this FOV back together with m_commonCamPosY, whatever the
        /// camera held before entering.
        /// </summary>
        public static float m_commonCamFOV = 9;
        public static float m_titleCamFOV = 12;
        public static Vector3 m_titleRolePosition = new Vector3(134f, -251, 0);
        public static float m_titleShadowScale = 0.8f;

        /// <summary>
        /// Digit strings indexed by value. The countdown formatters build each two-digit field from
        /// two lookups here, and clamp every index to Length - 1 before indexing.
        /// </summary>
        public static string[] NumberStrings = {"0", "1", "2", "3", "4", "5", "6", "7", "8", "9"};

        /// <summary>
        /// The only state reset here is the border map cache. The next isInCurrentBorder call loads
        /// the map config again.
        /// </summary>
        public static void clear()
        {
            clearMap();
        }

        #region 全局数据函数

        //获取时间
        public static string getDateFromNowOn(int seconds)
        {
            // SERVER_TIME is read as whole seconds. The argument must be a timestamp in seconds on
            // that same clock, or the difference means nothing.
            int now = GlobalStateCenter.getInstance().getGlobalStateInt(GlobalStateCenter.StateType.SERVER_TIME);
            // Elapsed seconds since the given timestamp, counted on server time. A timestamp in
            // the future makes this negative, which falls through to the final string.
            int useSeconds = now - seconds;
            // Unit sizes in seconds: week 604,800, month 2,592,000 (fixed 30 days) and year
            // 31,536,000 (fixed 365 days). No calendar is used.
            int _minInSec = 60;
            int _hourInSec = 60 * _minInSec;
            int _dayInSec = 24 * _hourInSec;
            int _weekInSec = _dayInSec * 7;
            int _monthInSec = _dayInSec * 30;
            int _yearInSec = 365 * _dayInSec;
            // The bands are checked from largest to smallest, and each uses a strict greater-than.
            // Exactly 60 seconds therefore still takes the final string, and exactly one day
            // reports 24 hours.
            if (useSeconds > _yearInSec)
            {
                // Past a year this always reports a count of 1, using the same string id as the
                // day branch.
                return LanguageConfig.instance.getCommonString(708, 1);
            }
            else if (useSeconds > _monthInSec)
            {
                // A month is fixed at 30 days. Example: 5,184,001 seconds is just over 60 days,
                // which gives 2.
                int count = useSeconds/_monthInSec;
                return LanguageConfig.instance.getCommonString(706, count);
            }
            else if (useSeconds > _weekInSec)
            {
                // Covers just over 7 days up to 30 days. Example: 864,000 seconds (10 days)
                // divided by 604,800 gives 1. Exactly 30 days gives 4.
                int count = useSeconds / _weekInSec;
                return LanguageConfig.instance.getCommonString(707, count);
            }
            else if (useSeconds > _dayInSec)
            {
                // Integer division truncates. Example: 259,201 seconds gives 3 days, and 172,799
                // seconds gives 1.
                int count = useSeconds / _dayInSec;
                return LanguageConfig.instance.getCommonString(708, count);
            }
            else if (useSeconds > _hourInSec)
            {
                // Example: 7,200 seconds is past 3,600, so 7,200 / 3,600 gives 2.
                int count = useSeconds / _hourInSec;
                return LanguageConfig.instance.getCommonString(709, count);
            }
            else if (useSeconds > _minInSec)
            {
                // Example: 61 seconds gives 1 and 3,599 seconds gives 59. The remaining seconds
                // are never shown.
                int count = useSeconds / _minInSec;
                return LanguageConfig.instance.getCommonString(710, count);
            }
            // No count is passed here. The same string covers 60 seconds or less, zero, and
            // timestamps that lie ahead of server time.
            return LanguageConfig.instance.getCommonString(711);

        }

		/// <summary>
		/// Counts forward from server time to a future timestamp, where getDateFromNowOn counts
		/// backward to a past one. Unlike that method, each unit here is a remainder after the
		/// larger units.
		/// </summary>
		public static string getTargetDayFromNow(int targetTimeSec)
		{
			// The same SERVER_TIME clock as getDateFromNowOn, so targetTimeSec must be a server
			// timestamp in seconds.
			int now = GlobalStateCenter.getInstance().getGlobalStateInt(GlobalStateCenter.StateType.SERVER_TIME);
			// A target already in the past is clamped to zero and shows string 772.
			int delta = targetTimeSec - now;
			if(delta<0) delta = 0;

			// Only the largest non-zero unit is shown. Example: 90,061 seconds gives day 1, hours
			// 1 and minutes 1, so only "1 day" is returned.
			int day = (int)(delta / (1*24*3600));
			// Hours left once whole days are taken off. Example: 7,384 seconds gives day 0 and
			// hours 2, leaving 184 seconds.
			int hours = (int)((delta - 24*3600*day) / 3600 );
			// Continuing the example, the 184 seconds left give minutes 3. The final 4 seconds are
			// dropped and only the hours string with 2 is returned.
			int minuts =(int)( (delta - 24*3600*day-hours*3600) /60);
			if(day > 0)
			{
				return LanguageConfig.instance.getCommonString(769,day);
			}
			else if( hours > 0)
			{
				return LanguageConfig.instance.getCommonString(770,hours);
			}
			else if( minuts > 0)
			{
				return LanguageConfig.instance.getCommonString(771,minuts);
			}
			else
			{
				// Under one minute left, for example 45 seconds, every unit is 0, so this string
				// without a count is returned.
				return LanguageConfig.instance.getCommonString(772);
			}
		}

        //身份界面打开和返回处理
        public static void prepareForEnterTitleUI( UIRoleRenderHookWrapper m_avatar )
        {

            // Switches the avatar's render camera to the title height and FOV.
            // prepareForLeaveTitleUI later writes the common values back.
            m_avatar.setHookCameraPositionY(m_titleCamPosY);
            m_avatar.setHookCameraFOV(m_titleCamFOV);

        }
		//身份界面打开和返回处理
		public static void prepareForLeaveTitleUI( UIRoleRenderHookWrapper m_avatar )
		{
			
			// The values restored are the static common settings, not whatever the wrapper held
			// before entering, so the two calls must be paired.
			m_avatar.setHookCameraPositionY(m_commonCamPosY);
			m_avatar.setHookCameraFOV(m_commonCamFOV);

		}

        /// <summary>
        /// Builds a chat message that looks as if the local player posted it in channel 4, with a
        /// fixed sender name, and wraps it as a centre notice. Nothing is sent; the caller decides
        /// where the notice goes.
        /// </summary>
        public static CenterNoticeVO getFakeGangCenterVO( string msg  )
        {
            MessageChat chat = new MessageChat();

            chat.channel = 4;
            // The sender id is the local player, so any code that treats messages from MY_UID
            // specially treats this one the same way.
            chat.player_id = GameCommonInfo.MY_UID;
            chat.name = LanguageConfig.instance.getCommonString(1832);
            chat.msg = msg;
            // The timestamp comes from the local clock through UtilityFunction, not from the
            // SERVER_TIME state used by the time helpers above.
            chat.chat_date = UtilityFunction.getLocalTimeSec();
            chat.viplevel = 0;
            chat.modelid = 0;
            // The chat border is the first int value of the DEFAULT_GANG_BG const config. That
            // entry must exist, because its result is used without a check.
            chat.chat_border = ConfigDataManagerCenter.getConstConfig(ConstConfigData.DEFAULT_GANG_BG).getFirstIntValue();
            
            // Role data can be null here. In that case the gang id and name keep whatever defaults
            // MessageChat gives them.
            RoleData data = AppCC.instance.myPlayerController.getRoleData();

            if (data != null)
            {
                chat.gangid = data.getGangID();
                chat.gangname = data.getGangName();
            }

            // CenterNoticeVO.getChatVO does the conversion, so the notice shows whatever fields it
            // reads from this message.
            CenterNoticeVO notice = CenterNoticeVO.getChatVO(chat);
            return notice;
        }



        #endregion

        #region 通知界面处理
        /// <summary>
        /// The same as the two-argument form with no payload.
        /// </summary>
        public static void showMediators(string mediatorNames)
        {

            showMediators(mediatorNames, null);
        }

        public static void showMediators(string mediatorNames, object obj)
        {
            // The names are comma-separated and are not trimmed, so "A, B" passes " B" with its
            // leading space. An empty string still sends one notification with an empty name.
            string[] tokenNames = mediatorNames.Split(',');
            if (tokenNames != null && tokenNames.Length > 0)
            {
                int tokenCount = tokenNames.Length;
                for (int i = 0; i < tokenCount; i++)
                {
                    // Each token becomes its own WINDOW_DO_SHOW notification, sent in list order,
                    // and every window gets the same payload object.
                    showMediator(tokenNames[i], obj);
                }
            }

        }

        /// <summary>
        /// The same as the two-argument form.
        /// </summary>
        public static void hideMediators(string mediatorNames)
        {
            hideMediators(mediatorNames, null);
        }

        /// <summary>
        /// The obj argument is never forwarded when hiding.
        /// </summary>
        public static void hideMediators(string mediatorNames, object obj)
        {

            // Split on commas with no trimming, as in showMediators, so spaces around names stay
            // part of each window name.
            string[] tokenNames = mediatorNames.Split(',');
            if (tokenNames != null && tokenNames.Length > 0)
            {
                int tokenCount = tokenNames.Length;
                for (int i = 0; i < tokenCount; i++)
                {
                    // One WINDOW_DO_HIDE notification per token, in list order.
                    hideMediator(tokenNames[i]);
                }
            }


        }

        /// <summary>
        /// Opens a single window with no payload.
        /// </summary>
        public static void showMediator(string mediatorName)
        {
            showMediator(mediatorName, null);
        }

        /// <summary>
        /// Asks the window system to open a window by name, using the "WINDOW_DO_SHOW"
        /// notification. Any payload goes in the VO's data field.
        /// </summary>
        public static void showMediator(string mediatorName, object obj)
        {
            WindowNotificationVO aVO = new WindowNotificationVO();
            // The window name and payload travel in the VO. Listeners pick the action from this
            // notification name, and hideMediator uses WINDOW_DO_HIDE for the reverse.
            string aName = "WINDOW_DO_SHOW";
            aVO.windowName = mediatorName;
            // Whatever the caller passes, including null, is attached as is for the opened window
            // to read.
            aVO.data = obj;

            // Sent through the facade singleton, so the facade must be set up before any window
            // helper is called.
            ApplicationFacade.getInstance().SendNotification(aName, aVO);
        }

        /// <summary>
        /// A thin pass-through for any notification name. The payload defaults to null.
        /// </summary>
        public static void sendNotification(string notify, object obj = null)
        {
            ApplicationFacade.getInstance().SendNotification(notify, obj);
        }

        /// <summary>
        /// Closes a window by name. The VO's data field is left at its default because hiding
        /// carries no payload.
        /// </summary>
        public static void hideMediator(string mediatorName)
        {
            WindowNotificationVO aVO = new WindowNotificationVO();
            string aName = "WINDOW_DO_HIDE";
            aVO.windowName = mediatorName;

            ApplicationFacade.getInstance().SendNotification(aName, aVO);
        }

        #endregion

        #region 时间处理

        /// <summary>
        /// seconds is a Unix timestamp. The result is a local date and time in either a localised
        /// or a fixed layout.
        /// </summary>
        public static string getDataWithYMDHMS(int seconds, bool chinaWay = true)
        {
            // Zero or negative timestamps give a placeholder string instead of a date.
            if (seconds <= 0)
                return LanguageConfig.instance.getCommonString(272);

            // This is the Unix epoch converted to local time, so the seconds then give a local
            // date and time.
            DateTime time1970 = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
        
            // Example: 86,400 seconds lands one day after the local epoch base, on 2 January 1970
            // at the same local clock time.
            DateTime targetDate = time1970.AddSeconds(seconds);
            // The format pattern is language string 1839, so the layout changes with the language
            // table. This string is built even when chinaWay is false and is then replaced.
            string timeString = targetDate.ToString(LanguageConfig.instance.getCommonString(1839));

            // Without chinaWay, a fixed yyyy/MM/dd layout replaces the localised format.
            if (!chinaWay)
                timeString = targetDate.ToString("yyyy/MM/dd HH:mm:ss");

            // The returned text never carries a time zone, so readers see device-local time with
            // no marker.
            return timeString;
        }

        #endregion



        #region 文本

        //格式化数字显示
        public static string formatNumberText(long nNum)
        {
            // Every non-negative value falls into one of the three bands below.
            string strNumText = string.Empty;

            // Values below 100,000, including negatives, are shown in full digits.
            if (nNum < 100000)
            {
                // Example: 99,999 prints as "99999".
                strNumText = nNum.ToString();
            }
            else if (nNum >= 100000 && nNum < 100000000)
            {
                // The cast to int is applied before the division, but values in this band are
                // below 100,000,000, so they fit. Example: 123,456 becomes 12.
                int nMyNum = (int)nNum / 10000;
                // String 856 gets the whole count of ten-thousands. Example: 99,999,999 passes
                // 9,999, and any remainder below 10,000 is dropped.
                strNumText = LanguageConfig.instance.getCommonString(856, nMyNum);
            }
            else if (nNum >= 100000000)
            {
                // Whole hundred-millions. Example: 250,000,000 becomes 2.
                int nMyNum = (int)(nNum / 100000000);
                // String 857 gets the whole count of hundred-millions. Example: 199,999,999 passes
                // 1.
                strNumText = LanguageConfig.instance.getCommonString(857, nMyNum) ;
            }

            // The result is empty only if no band matched. For a long value that cannot happen,
            // since the bands cover every value.
            return strNumText;
        }

        #endregion

        #region 玩家出海了多少时间
        /// <summary>
        /// Converts an elapsed duration into one coarse phrase. It picks the largest unit that is
        /// non-zero and never combines units.
        /// </summary>
        public static string formatTimePassStr(int passSec)
        {
            // Each unit is the total elapsed time in that unit, not a remainder. The largest
            // non-zero unit wins: 182 days or more, and 365 days or more, have fixed strings.
            int dayPass = passSec / (3600*24);
            // Total hours, not hours within a day. Example: 7,200 seconds gives hourPass 2, and
            // minPass is then 120.
            int hourPass = passSec/3600;
            int minPass = passSec/60;
            int secPass = passSec;

            // 365 days is 31,536,000 seconds. Example: 15,724,800 seconds is exactly 182 days, so
            // it takes the next branch and gets string 1841.
            if (dayPass >= 365)
            {
                return LanguageConfig.instance.getCommonString(1840);
            }
            else if (dayPass >= 182)
            {
                return LanguageConfig.instance.getCommonString(1841);
            }
            else if (dayPass > 0)
            {
                // Days 1 to 181 are shown as a count through string 54.
                return LanguageConfig.instance.getCommonString(54, dayPass);
            }

            // Reached only under one full day. Example: 5,400 seconds gives hourPass 1, so it
            // shows 1 hour, not 90 minutes.
            if (hourPass > 0 )
            {
                return LanguageConfig.instance.getCommonString(53, hourPass);
            }
            if (minPass > 0)
            {
                // Under an hour, whole minutes are shown. Example: 119 seconds gives 1.
                return LanguageConfig.instance.getCommonString(52, minPass);
            }
            if (secPass > 0)
            {
                // Under a minute, the raw seconds are shown.
                return LanguageConfig.instance.getCommonString(51, secPass);
            }

            // Zero or negative elapsed time gives an empty string.
            return string.Empty;

        }
        #endregion

        #region 倒计时

        /// <summary>
        /// Whole hours only. Example: 5,399 seconds gives 1, and negative input up to -3,599 gives
        /// 0 because C# division truncates toward zero.
        /// </summary>
        public static string getCountDownStrHour(int leftSec)
        {
            // Minutes and seconds are dropped, so the hour count is all the text shows.
            int nHour = leftSec / 3600;

            string countDownTime = LanguageConfig.instance.getCommonString(867, nHour);

            return countDownTime;
        }

        /// <summary>
        /// Joins an optional day count with an HH:MM:SS clock. Example: 90,061 seconds gives string
        /// 868 with 1, then "01:01:01".
        /// </summary>
        public static string getCountDayHourMinSecs(int leftSec)
        {
            int day = leftSec/(24*60*60);

            string strDays = string.Empty;
            if (day > 0)
            {
                // Under one day strDays stays empty, so the result is just the clock text.
                strDays = LanguageConfig.instance.getCommonString(868, day);
            }

            // The remainder after whole days is formatted with the day display still on. The
            // remainder is always less than one day, so it prints as HH:MM:SS after the day text.
            int sec = leftSec - day*24*60*60;
            string countDownTime = getCountDownStr(sec);

            // The day text goes first and the clock second. When no day text was made, the empty
            // string adds nothing.
            string returnStr = StringUtils.combine(strDays,  countDownTime);
            return returnStr;
        }

        //得到倒计时时分秒
        //时间小于一天，显示：小时：分数：秒数
        //如果大于一天，显示天数
        public static string getCountDownStr(int leftSec, bool showDay = true)
        {
            // With showDay set, any time of a day or more shows only the day count. Otherwise
            // hours can exceed 24.
            int day = leftSec / (24 * 60 * 60);
            if (day > 0 && showDay)
            {
                return LanguageConfig.instance.getCommonString(868, day);
            }

            // Total hours, so with showDay off hours above 23 are kept. Example: 90,000 seconds
            // prints "25:00:00".
            int nHour = leftSec / 3600;
            // Minutes within the hour. Example: 3,725 minus 3,600 leaves 125 seconds, which gives
            // 2 minutes.
            int nMin = (leftSec - nHour * 3600) / 60;
            // Example: 3,725 seconds gives 1 hour, 2 minutes and 5 seconds, so "01:02:05".
            int nSec = leftSec - nMin * 60 - nHour * 3600;

            // Negative input gives negative digits, which these clamps do not catch.
            int hourLow = nHour % 10;
            // The tens digit is taken by removing the units digit and dividing by 10. Example: 25
            // hours gives low 5 and high 2.
            int hourHigh = (nHour - hourLow) / 10;

            int MinLow = nMin % 10;
            int MinHigh = (nMin - MinLow) / 10;

            int nSecLow = nSec % 10;
            int nSecHigh = (nSec - nSecLow) / 10;

            // Each digit is clamped to 9 so NumberStrings is never indexed past its end. Hours of
            // 100 or more make the tens digit show as 9.
            if (hourHigh >= NumberStrings.Length)
                hourHigh = NumberStrings.Length - 1;

            if (hourLow >= NumberStrings.Length)
                hourLow = NumberStrings.Length - 1;

            if (MinHigh >= NumberStrings.Length)
                MinHigh = NumberStrings.Length - 1;

            if (MinLow >= NumberStrings.Length)
                MinLow = NumberStrings.Length - 1;

            if (nSecHigh >= NumberStrings.Length)
                nSecHigh = NumberStrings.Length - 1;

            if (nSecLow >= NumberStrings.Length)
                nSecLow = NumberStrings.Length - 1;

            // Each field is always two digits with a leading zero, because each digit is looked up
            // on its own. Example: 5 minutes prints "05".
            string countDownTime = StringUtils.combine(NumberStrings[hourHigh], NumberStrings[hourLow],
                ":", NumberStrings[MinHigh], NumberStrings[MinLow],
                ":", NumberStrings[nSecHigh], NumberStrings[nSecLow]);

            return countDownTime;
        }

        /// <summary>
        /// With needSubSecs set, leftSec is taken as hundredths of a second. Example: 12,345 gives
        /// 123 s, so "02:03.45".
        /// </summary>
        public static string getCountDownWithoutHourStr(int leftSec, bool needSubSecs = false)
        {
            // subSec becomes whole seconds. leftSec keeps the raw value for the hundredths taken
            // below.
            int subSec = leftSec;
            if(needSubSecs)
            {
                // Integer division drops the hundredths. Example: 199 hundredths gives 1 second.
                subSec = subSec / 100;
            }
            // Negative time is clamped to zero for the minutes and seconds. The hundredths digits
            // are worked out from the unclamped leftSec and clamped to zero below.
            if( subSec < 0 )
            {
                subSec = 0;
            }
            // There is no hour field, so hours fold into minutes. Example: 3,725 seconds without
            // sub-seconds gives 62 minutes and prints "62:05".
            int nMin = subSec / 60;
            // Seconds within the minute, 0 to 59 for non-negative input.
            int nSec = subSec - nMin * 60;

            int MinLow = nMin % 10;
            int MinHigh = (nMin - MinLow) / 10;

            int nSecLow = nSec % 10;
            int nSecHigh = (nSec - nSecLow) / 10;

            // Minutes of 100 or more clamp their tens digit to 9.
            if (MinHigh >= NumberStrings.Length)
                MinHigh = NumberStrings.Length - 1;

            if (MinLow >= NumberStrings.Length)
                MinLow = NumberStrings.Length - 1;

            if (nSecHigh >= NumberStrings.Length)
                nSecHigh = NumberStrings.Length - 1;

            if (nSecLow >= NumberStrings.Length)
                nSecLow = NumberStrings.Length - 1;

            //毫秒，为了界面提示
            int decimalValue = leftSec / 100;
            // This is the last two digits, the hundredths. It is only displayed when needSubSecs
            // is set.
            int decimalSeconds = leftSec - decimalValue * 100;
            // C# remainders keep the sign, so negative leftSec gives a negative value here.
            // Example: -250 gives -2 and then -50, which is clamped to 0.
            if (decimalSeconds < 0)
                decimalSeconds = 0;

            // The hundredths split into two digits. Example: 45 gives high 4 and low 5.
            int decimalSecondsLow = decimalSeconds % 10;
            int decimalSecondsHigh = (decimalSeconds - decimalSecondsLow) / 10;

            if (decimalSecondsHigh >= NumberStrings.Length)
                decimalSecondsHigh = NumberStrings.Length - 1;

            if (decimalSecondsLow >= NumberStrings.Length)
                decimalSecondsLow = NumberStrings.Length - 1;
            //毫秒，为了界面提示

            string MinHighText = NumberStrings[MinHigh];
            string MinLowText = NumberStrings[MinLow];

            string nSecHighText = NumberStrings[nSecHigh];
            string nSecLowText = NumberStrings[nSecLow];

            string decimalSecondsHighText = NumberStrings[decimalSecondsHigh];
            string decimalSecondsLowText = NumberStrings[decimalSecondsLow];
            
           
            // Default layout is MM:SS. The hundredths worked out above are not used unless
            // needSubSecs is set.
            string countDownTime = StringUtils.combine(MinHighText, MinLowText,
                ":", nSecHighText, nSecLowText);
            if (needSubSecs)
            {
                // Example: needSubSecs with 6,000 hundredths gives 60 seconds, so "01:00.00".
                countDownTime = StringUtils.combine(MinHighText, MinLowText,
                ":", nSecHighText, nSecLowText,".", decimalSecondsHighText, decimalSecondsLowText);
            }
            return countDownTime;
        }

        #endregion


        #region 合服处理逻辑
        // 合服玩家名字
        public static string getServerMergeName(string name, int charid, int charzoneid = -1)
        {
            // Merged-server names have the form "zone.name". The part before the first dot is the
            // zone and the rest is the plain name.
            int currzoneid = AppCC.instance.myPlayerController.getMyZoneId();

            // With no dot, the whole string is the plain name and the zone stays empty.
            string simpName = name;
            string simpZoneid = string.Empty;
            // Only the first dot splits. Example: "1.a.b" gives zone "1" and plain name "a.b".
            int index = name.IndexOf(".");
            if (index != -1)
            {
                // Example: "12.abc" gives simpName "abc" and simpZoneid "12".
                simpName = name.Substring(index+1);
                simpZoneid = name.Substring(0, index);
            }

            // A name from another known zone is returned unchanged, and its mapping is not
            // recorded.
            if (!currzoneid.Equals(charzoneid) && charzoneid!=-1)
            {
                // Reached only for an explicit zone id that differs from the player's own. The
                // default of -1 never returns here.
                return name;
            }

            // The plain name and zone are recorded against the character id only when the id is
            // positive.
            if (charid > 0)
            {
                // Stores the plain name and the zone text, which may be empty, against the
                // character id so the role data controller can look them up later.
                ApplicationControllerCenter.getInstance().roleDataApplicationController().addRoleServerMergeNameWithCharID(simpName,
                    simpZoneid, charid);
            }

            // The zone prefix is kept only when SHOW_SERVER_TITLE is set.
            if (!GameCommonInfo.SHOW_SERVER_TITLE)
                return simpName;
            // The name as passed in, with any zone prefix kept.
            return name;
        }
        #endregion


        #region 世界地图功能

        /// <summary>
        /// One cache shared by every caller, tied to whichever scene was current when it was
        /// loaded. isInCurrentBorder checks it against the current scene on each call.
        /// </summary>
        private static MapConfigData m_cachedMapConfig = null;
        //判断是否在定义的区域范围内
        public static bool isInCurrentBorder(Vector3 pos)   //以玩家为基底，不用target
        {
            // The map config is cached and only fetched again when the current scene id changes.
            // clearMap drops the cache.
            if (m_cachedMapConfig == null || m_cachedMapConfig.getId() != ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentScene())
            {
                // The result is cast with as, so a missing or wrongly typed entry leaves null and
                // the load is tried again on the next call.
                m_cachedMapConfig = ConfigDataManagerCenter.getInstance().
                    getData((int)ConfigDataType.MAP, 
                    ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentScene()) as MapConfigData;
            }

            // Only x and z are tested and height is ignored. Example: with border x -100, z 100, y
            // 80, w -80, the point (50, 0, -80) sits on the min Z edge and is outside.
            if (m_cachedMapConfig != null && m_cachedMapConfig.hasBorder())
            {
                // The border is laid out as x = min X, z = max X, y = max Z and w = min Z. The
                // bounds are exclusive, so a point on the edge counts as outside.
                if (pos.x > m_cachedMapConfig.getBorder().x && pos.x < m_cachedMapConfig.getBorder().z
                 && pos.z < m_cachedMapConfig.getBorder().y && pos.z > m_cachedMapConfig.getBorder().w)
                    return true;
                else
                    return false;
            }
            else
                return true;
        }
        /// <summary>
        /// Forces the next border check to load the map config again, even if the scene id has not
        /// changed.
        /// </summary>
        public static void clearMap()
        {
            // Called by clear.
            m_cachedMapConfig = null;
        }

        #endregion

        #region 副本结束数据

        /// <summary>
        /// Builds an end-of-dungeon report with fixed, full-marks values. The player's current HP
        /// is stored under pk key 9.
        /// </summary>
        public static MessageCopyEndNoti testCreateCopyEndNoti(int copyId, bool success)
        {
            // Fills a BattleResultInfo and passes it to createCopyEndNoti, so this message is
            // built the same way as any other result.
            BattleResultInfo battleAhcheveInfo = new BattleResultInfo();
            battleAhcheveInfo.copyID = copyId;

            int copyId2 = copyId;
            // The copy config is used without a null check, so copyId must name an existing copy.
            CopyConfigData copyCfg = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.COPY, copyId) as CopyConfigData;
            // For copy type 13, the report uses the copy id from the secret-copy info.
            if(copyCfg.getCopyType()==13)
            {
                battleAhcheveInfo.copyID = AppCC.instance.copyController.getSecretCopyInfo().copyid;
                // copyId2 follows the secret copy, so createCopyEndNoti looks up that copy's
                // config and applies its type rules, not those of the original id.
                copyId2 = battleAhcheveInfo.copyID;
            }

            battleAhcheveInfo.bWin = success;
            // Stars, time, combo, HP and scores are fixed values, not measured ones.
            battleAhcheveInfo.star = 3;

            battleAhcheveInfo.timeSec = 10;
            battleAhcheveInfo.battleType = 1;
            battleAhcheveInfo.maxCombo = 100;
            battleAhcheveInfo.hpRemain = 100;
            battleAhcheveInfo.timeScore = 20000;
            battleAhcheveInfo.comboScore = 2000;
            battleAhcheveInfo.hpScore = 2000;
            battleAhcheveInfo.tensecAchieve = 1;
            battleAhcheveInfo.conhitAchieve = 1;
            battleAhcheveInfo.nothitedAchieve = 1;
            // progressTotal comes from the copy config parameter.
            battleAhcheveInfo.progressTotal = copyCfg.getParam();

            if (success)
            {
                // On success the progress is full. Example: with param 5 this sends 5 of 5.
                battleAhcheveInfo.progressPass = copyCfg.getParam();
            }
            else
            {
                // On failure the progress is 0 of the total.
                battleAhcheveInfo.progressPass = 0;
            }

            // Achievement indices run from 1 to 8. createCopyEndNoti reads the same range.
            for (int i = 1; i < 9; i++)
            {
                battleAhcheveInfo.achieves[i] = 1;
            }

            // The player's current HP is read from role data at the moment of the call.
            int battleresultHp = AppCC.instance.myPlayerController.getRoleData().getHP();
            battleAhcheveInfo.leftPkKv[9] = battleresultHp;

            // Uses copyId2, so for copy type 13 the secret copy id is used for both the config
            // lookup and the reported copy.
            MessageCopyEndNoti copyEndNoti = createCopyEndNoti(copyId2, battleAhcheveInfo);

            return copyEndNoti;
        
        }

        /// <summary>
        /// Copies the battle result into the message sent to the server. The copyid sent depends on
        /// the copy type.
        /// </summary>
        public static MessageCopyEndNoti createCopyEndNoti(int copyId, BattleResultInfo resultInfo)
        {
            // Copy-type checks appear in several places below, and each reads the config again
            // through getCopyType.
            MessageCopyEndNoti copyEnd = new MessageCopyEndNoti();
            // The message field takes 1 for a win and 0 otherwise.
            copyEnd.sucess = resultInfo.bWin ? 1 : 0;
           
            // The config must exist, because getCopyType is called on it without a check.
            CopyConfigData copyCfg = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.COPY, copyId) as CopyConfigData;
            // Type 14 sends the copy the player actually entered, taken from the task controller,
            // not the configured id.
            if (copyCfg.getCopyType() == 14)
            {
                int challengeEnemyId = AppCC.instance.taskController.getEnterServerCopy();
                copyEnd.copyid = challengeEnemyId;
            }
            else if(copyCfg.getCopyType() == 5)
            {
                // For type 5 the first entered copy becomes copyid, and every entered copy is also
                // listed. The list is assumed to be non-empty.
                List<int> copyList = AppCC.instance.copyController.getEliteEnterCopyList(copyId);
                copyEnd.copyid = copyList[0];
                // The floor id comes from the elite floor config found by the same copyId.
                EliteFloorConfigData floorConfig = ConfigDataManagerCenter.getConfig(copyId);
                copyEnd.floorid = floorConfig.getID();
                // Every entered copy, including the first, is added to realcopyid in list order.
                foreach (int realcopyid in copyList)
                {
                    copyEnd.realcopyid.Add(realcopyid);
                }
            }
            else
            {
                // Every other type reports the id it was given.
                copyEnd.copyid = copyId;
            }
           
          
           

            
            // Types 19, 20 and 21 report day-copy progress as passed (key) out of total (value).
            if (copyCfg.getCopyType() == 19 || copyCfg.getCopyType() == 20
                || copyCfg.getCopyType() == 21 )
            {
                // Example: 3 of 5 floors passed gives key 3 and value 5.
                copyEnd.daycopyprogress = new AttrKeyValue();
                copyEnd.daycopyprogress.key = resultInfo.progressPass;
                copyEnd.daycopyprogress.value = resultInfo.progressTotal;
            }
            
            AttrKeyValue atType = null;
            // Eight star entries with keys 1 to 8 are sent for every copy type. The failure
            // builder sends the same keys with value 0.
            for (int i = 1; i < 9; i++)
            {
                atType = new AttrKeyValue();
                atType.key = i;
                atType.value = resultInfo.getAchieve(i);
                copyEnd.stars.Add(atType);
            }
            
            // Each leftPkKv entry becomes one pkvkv pair. An example is the HP that
            // testCreateCopyEndNoti stores under key 9.
            foreach (int key in resultInfo.leftPkKv.Keys)
            {
                int value = resultInfo.leftPkKv[key];

                atType = new AttrKeyValue();
                atType.key = key;
                atType.value = value;
                copyEnd.pkvkv.Add(atType);
            }

            // Seconds by default. Types 30 and 31 replace it below.
            copyEnd.time = resultInfo.timeSec;

            // Types 30 and 31 send time in timeMSec and send the current floor or meter as
            // floorid.
            if (copyCfg.getCopyType() == 31
                || copyCfg.getCopyType()== 30)
            {
                copyEnd.time = resultInfo.timeMSec;
                if (copyCfg.getCopyType() == 30)
                {
                    // The floor comes from Floor100Mediator's static current floor, so it is
                    // whatever that mediator holds when this runs.
                    copyEnd.floorid = Floor100Mediator.getCurFloor();
                }
                else if (copyCfg.getCopyType() == 31)
                {
                    // For type 31 the floor field carries the current meter value instead.
                    copyEnd.floorid = Meter100Mediator.getCurMeter();
                }
            }

            // The day-copy score is the elapsed seconds for every copy type, not only the day-copy
            // types 19 to 21.
            copyEnd.daycopyscore =resultInfo.timeSec;
            // The three achievement flags are copied unchanged from the result.
            copyEnd.tensec = resultInfo.tensecAchieve;
            copyEnd.conhit = resultInfo.conhitAchieve;
            copyEnd.nothited = resultInfo.nothitedAchieve;

            // Role data comes from ApplicationControllerCenter here, while testCreateCopyEndNoti
            // reads it through AppCC. It must be non-null.
            RoleData rd = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
            
            // PK attributes 1 to 7 are sent for a check. The role's dictionary must hold every key
            // in that range, or the indexer throws.
            for (int i = 1; i<= 7; i++)
            {
                atType = new AttrKeyValue();
                atType.key = i;
                atType.value = rd.getPkDic()[i];
                copyEnd.checkAttr.Add(atType);
            }

            // Both HP checks are cast to int, so any fractional part is dropped.
            copyEnd.checkCurrentHP = (int)rd.getCurrentHP();
            copyEnd.checkLoseHP = (int)rd.getCheckLostHP();

            return copyEnd;
        }

        /// <summary>
        /// A failure report with all eight stars at 0 and every achievement flag cleared.
        /// </summary>
        public static MessageCopyEndNoti createCopyFailedEndNoti( int copyId )
        {
            // No progress, pkvkv or checkAttr entries are added in this failure path, so those
            // parts of the message keep their defaults.
            MessageCopyEndNoti copyEnd = new MessageCopyEndNoti();
            // Set first, then replaced for type 5 by the first entered elite copy.
            copyEnd.copyid = copyId;
            copyEnd.sucess = 0;
            AttrKeyValue atType = null;
            
            for (int i = 1; i < 9; i++)
            {
                atType = new AttrKeyValue();
                atType.key = i;
                atType.value = 0;

                copyEnd.stars.Add(atType);
            }

            // The config must exist, because getCopyType is called on it without a check.
            CopyConfigData copyCfg = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.COPY, copyId) as CopyConfigData;
            if(copyCfg.getCopyType() == 5)
            {
                List<int> copyList = AppCC.instance.copyController.getEliteEnterCopyList(copyId);
                // The type 5 handling matches createCopyEndNoti, so success and failure reports
                // name the same copies.
                copyEnd.copyid = copyList[0];
                EliteFloorConfigData floorConfig = ConfigDataManagerCenter.getConfig(copyId);
                copyEnd.floorid = floorConfig.getID();
                foreach (int realcopyid in copyList)
                {
                    copyEnd.realcopyid.Add(realcopyid);
                }

            }

            
            // Time and all three achievement flags are sent as 0.
            copyEnd.time = 0;
            copyEnd.tensec = 0;
            copyEnd.conhit = 0;
            copyEnd.nothited = 0;
            
            return copyEnd;
        }



        #endregion

        /// <summary>
        /// Returns "owned/required" text, coloured with quality 2 when enough is held and quality 1
        /// otherwise. The ref values report whether enough is held and how many are missing.
        /// </summary>
        public static string getKeyValueStrWithMyCount(int key, int value, ref bool isEnought, ref int leftcount)
        {
            // mycount stays 0 only if the controller returns 0. Every key takes one of the two
            // branches.
            int mycount = 0;
            // An id inside the item range is counted from the bag. Any other id is read as a role
            // attribute of type kValueType.
            if (ItemConfigData.isItemRange(key))
            {
                // The total across the bag for this item id.
                mycount = ApplicationControllerCenter.getInstance().itemController.getTotalItemCount(key);
            }
            else //直接属性
            {
                // The key is cast to kValueType, so a non-item key must be a valid attribute
                // value.
                mycount = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData().getNumAttriBy((kValueType)key);
            }
            // The owned count goes through formatNumberText, so 150,000 shows in the ten-thousands
            // form, while the required value after the slash prints in full.
            string mycountText = GameFunction.formatNumberText(mycount);
                                    
            // Starts with quality 1 colour and switches to quality 2 only when enough is held.
            string color = QualityDefine.getQualityColorTap(1);
            if (mycount >= value)
            {
                isEnought = true;
                color = QualityDefine.getQualityColorTap(2);
            }
            else
            {
                isEnought = false;
            }

            // This goes negative when more than the required amount is held.
            leftcount = value - mycount;

            // Example: owning 3 of 5 gives "3/5" in quality 1 colour, isEnought false and
            // leftcount 2.
            string mycost = mycountText + "/";
            mycost += value;
            string costText = ConfigDataUtility.getColorText(mycost, color);
            return costText;
        }



        /// <summary>
        /// Unknown path ids return false.
        /// </summary>
        public static bool isPathNeedMagicEffect(int pathId)
        {
            PathConfigData config = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.PATH, pathId) as PathConfigData;
            if (config == null)
                return false;

            // Every path type other than script and magic needs the effect. An unknown path id
            // returns false.
            if (config.getType() != PathConfigData.TYPE_COPY_BAG && config.getType() != PathConfigData.TYPE_ISLAND)
                return true;
            else
                return false;
        }

        /// <summary>
        /// True only for copy-bag paths. Island paths return false here and in
        /// isPathNeedMagicEffect, so they need neither step.
        /// </summary>
        public static bool isPathNeedCompleteFunc(int pathId)
        {
            PathConfigData config = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.PATH, pathId) as PathConfigData;
            if (config == null)
                return false;

            // Unknown path ids return false before this check.
            if (config.getType() == PathConfigData.TYPE_COPY_BAG)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Returns true when the player already stands where the path would take them. Unknown path
        /// ids return false.
        /// </summary>
        public static bool isPathComplete(int pathId)
        {
            // Unknown path ids are not complete.
            PathConfigData config = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.PATH, pathId) as PathConfigData;
            if (config == null)
            {
                return false;
            }

            // An island path is complete when the player is in a type 3 scene whose id equals the
            // island bag's scene.
            if (config.getType() == PathConfigData.TYPE_ISLAND)
            {
                // Magic and script paths only count as complete in scene type 3.
                if (ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentSceneType() == 3)
                {
                    // A missing island bag config leaves the path incomplete.
                    IsLandBagConfigData islandConfig = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.ISLAND_BAG, config.getParamIslandId()) as IsLandBagConfigData;
                    if (islandConfig != null &&  islandConfig.getSceneID() == ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentScene())
                    {
                        return true;
                    }
                }
            }
            else if (config.getType() == PathConfigData.TYPE_COPY_BAG)
            {
                //执行脚本的自动寻路
                if (ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentSceneType() == 3)
                {
                    // A copy-bag path is resolved to its island bag and then to that bag's scene.
                    // The scene must be current and the copy camera must be looking at this bag
                    // item.
                    CopyBagConfigData bagConfig = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.CONFIG_COPY_BAG_SPOT, config.getParamCopyBagId()) as CopyBagConfigData;
                    if (bagConfig != null)
                    {
                        // Any missing config or a null CopyCamera.instance leaves the path
                        // incomplete.
                        IsLandBagConfigData islandBagConfig = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.ISLAND_BAG, bagConfig.getIsLandBag()) as IsLandBagConfigData;
                        if (islandBagConfig != null && 
                            islandBagConfig.getSceneID() == ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentScene()
                            && CopyCamera.instance != null && CopyCamera.instance.isLookAtCopyItem(bagConfig.getId())   //道具要看着才执行
                            )
                        {
                            return true;
                        }
                    }
                }
            }
            else if (config.getType() == PathConfigData.TYPE_CITY)
            {
                // A city path holds its scene id in param1.
                if (ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentScene() == config.getParam1())
                {
                    return true;
                }
            }
            else if (config.getType() == PathConfigData.TYPE_BUILDING)
            {
                // A building path matches on both the scene id and the current building type,
                // which is stored in param1.
                if (ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentScene() == config.getSceneId() &&
                    ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentBuildingType() == config.getParam1())
                {
                    //标准路径点
                    return true;
                }
            }
            else if (config.getType() == PathConfigData.TYPE_NPC)  //单纯的NPC类型寻路点
            {
                // An NPC path first needs the same scene and building type, then a landing match
                // below.
                if (ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentScene() == config.getSceneId() &&
                    ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentBuildingType() == config.getBuildingType())
                {
                    // The NPC path matches on landing. If the direct landing id differs and the
                    // scene is a type 1 city with an upper scene, the city's upper land is checked
                    // instead.
                    bool needCheckLand = (ApplicationControllerCenter.getInstance().myPlayerApplicationController().getMyLandingId() == config.getLandingId());
                    if (!needCheckLand)
                    {
                        // The fallback applies only to type 1 scenes whose city config has an
                        // upper scene.
                        SceneConfigData sceneConfig = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.SCENE, config.getSceneId()) as SceneConfigData;
                        if (sceneConfig != null && sceneConfig.getType() == 1)
                        {
                            CityConfigData cityConfig = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.CITY, sceneConfig.getSceneValue()) as CityConfigData;
                            if (cityConfig != null && cityConfig.getUpScene() > 0)
                            {
                                // Replaces the failed direct check with a comparison against the
                                // city's upper land id.
                                needCheckLand = (ApplicationControllerCenter.getInstance().myPlayerApplicationController().getMyLandingId() == cityConfig.getUpLand());
                            }
                        }
                    }

                    if (needCheckLand)
                    {
                        //标准路径点
                        NPCConfigData npcConfig = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.CONFIG_NPC, config.getParamNPCId()) as NPCConfigData;
                        // A missing NPC config leaves the path incomplete.
                        if (npcConfig != null)
                        {
                            // NPC type 1 always counts as reached. Any other NPC only counts while
                            // it is the current NPC event.
                            if (npcConfig.getType() == 1)  //事件触发型NPC，默认就需要寻路
                                return true;
                            else if (GlobalStateCenter.getInstance().getGlobalStateInt(GlobalStateCenter.StateType.CURRENT_NPC_EVENT) == npcConfig.getId())
                                return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Unknown path ids are unavailable. A path with no condition list is available.
        /// </summary>
        public static bool isPathAvailable(int pathId)
        {
            PathConfigData config = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.PATH, pathId) as PathConfigData;
            if (config == null)
            {
                return false;
            }

            // The same checks as the prompt overload, but no message is produced.
            return checkPathCondition(config.getConditions());
        }

        /// <summary>
        /// promptMsg is written only in the cases checkPathCondition explains, so callers should
        /// set it before the call.
        /// </summary>
        public static bool isPathAvailable(int pathId, ref string promptMsg)
        {
            PathConfigData config = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.PATH, pathId) as PathConfigData;
            if (config == null)
            {
                return false;
            }

            // Passes the path's condition language id, which is used only when a guide condition
            // fails.
            return checkPathCondition(config.getConditions(), config.getConditionLanguageID(), ref promptMsg);
        }

        /// <summary>
        /// Every condition must hold. Keys the code does not recognise are ignored. A null list
        /// passes.
        /// </summary>
        public static bool checkPathCondition(List<KeyValuePair> conditions)
        {
            // An empty list also passes, because the loop does not run.
            if (conditions == null)
                return true;

            int condCount = conditions.Count;
            int condIndex = 0;
            // Conditions are checked in list order, and the first one that fails returns false at
            // once.
            for (condIndex = 0; condIndex < condCount; ++condIndex)
            {
                if (conditions[condIndex].key == 1)
                {
                    // Key 1: the system id in value must be open for the player.
                    if (!ApplicationControllerCenter.getInstance().myPlayerApplicationController().isSysOpen(conditions[condIndex].value))
                    {
                        return false;
                    }
                }
                else if (conditions[condIndex].key == 2)
                {
                    // Key 2: the player must be in exactly the scene in value.
                    if (ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentScene() != conditions[condIndex].value)
                    {
                        return false;
                    }
                }
                else if (conditions[condIndex].key == 3)
                {
                    // Key 3: the current scene type must equal value.
                    if (ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentSceneType() != conditions[condIndex].value)
                    {
                        return false;
                    }
                }
                else if (conditions[condIndex].key == 4)
                {
                    int taskState = ApplicationControllerCenter.getInstance().taskController.getTaskState(conditions[condIndex].value);
                    // A task condition passes only when the task state is 2, 3 or 4.
                    if (taskState != 2 && taskState != 3
                        && taskState != 4)
                    {
                        return false;
                    }
                }
                else if (conditions[condIndex].key == 5)
                {
                    // Key 5: the copy's state must be exactly 2. Any other state fails.
                    int copyState = ApplicationControllerCenter.getInstance().copyApplicationController().getCopyState(conditions[condIndex].value);
                    if (copyState != 2)
                    {
                        return false;
                    }
                }
                else if (conditions[condIndex].key == 6)
                {
                    // Key 6: the guide in value must be complete.
                    if (!ApplicationControllerCenter.getInstance().guideApplicationcontroller().isGuideComplete(conditions[condIndex].value))
                    {
                        return false;
                    }
                }

            }

            // Reached only when no condition failed.
            return true;
        }


        /// <summary>
        /// Same checks as the overload without a prompt. promptMsg is set only for copy and guide
        /// failures, and only when text is available; otherwise it keeps its old value.
        /// </summary>
        public static bool checkPathCondition(List<KeyValuePair> conditions, int languageID, ref string promptMsg)
        {
            if (conditions == null)
                return true;

            int condCount = conditions.Count;
            int condIndex = 0;
            // The first failing condition decides the result and the prompt. Failures on keys 1 to
            // 4 leave promptMsg unchanged.
            for (condIndex = 0; condIndex < condCount; ++condIndex)
            {
                if (conditions[condIndex].key == 1)
                {
                    if (!ApplicationControllerCenter.getInstance().myPlayerApplicationController().isSysOpen(conditions[condIndex].value))
                    {
                        return false;
                    }
                }
                else if (conditions[condIndex].key == 2)
                {
                    if (ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentScene() != conditions[condIndex].value)
                    {
                        return false;
                    }
                }
                else if (conditions[condIndex].key == 3)
                {
                    if (ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentSceneType() != conditions[condIndex].value)
                    {
                        return false;
                    }
                }
                else if (conditions[condIndex].key == 4)
                {
                    int taskState = ApplicationControllerCenter.getInstance().taskController.getTaskState(conditions[condIndex].value);
                    if (taskState != 2 && taskState != 3
                        && taskState != 4)
                    {
                        return false;
                    }
                }
                else if (conditions[condIndex].key == 5)
                {
                    int copyState = ApplicationControllerCenter.getInstance().copyApplicationController().getCopyState(conditions[condIndex].value);
                    if (copyState != 2)
                    {
                        CopyConfigData copyConfig = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.COPY, conditions[condIndex].value) as CopyConfigData;
                        if (copyConfig != null)
                        {
                            // The prompt is string 1883 filled with the copy's title joined to its
                            // name. If the copy config is missing, the prompt is left unchanged
                            // but the check still fails.
                            promptMsg = LanguageConfig.instance.getCommonString(1883, (object)StringUtils.combine(copyConfig.getTitle(), copyConfig.getCopyName()));
                        }
                        // Fails whether or not a prompt was built.
                        return false;
                    }
                }
                else if (conditions[condIndex].key == 6)
                {
                    if (!ApplicationControllerCenter.getInstance().guideApplicationcontroller().isGuideComplete(conditions[condIndex].value))
                    {
                        // A language id of 0 or less leaves promptMsg unchanged.
                        if (languageID > 0)
                        {
                            promptMsg = LanguageConfig.instance.getCommonString(languageID);
                        }
                        return false;
                    }
                }

            }

            return true;
        }

        /// <summary>
        /// Fills {0} in vDesc with the name of the target NPC (1), copy bag (3), island (4) or
        /// scene (5). When the lookup fails, vDesc is returned unformatted.
        /// </summary>
        public static string getFindPathText(int vType, string vDesc, int vParam)
        {
            // vDesc is used as a composite format string, so literal braces in it must be doubled.
            if (vType == 3)
            {
                CopyBagConfigData config = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.CONFIG_COPY_BAG_SPOT, vParam) as CopyBagConfigData;
                if (config != null)
                {
                    CopyConfigData copyConfig = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.COPY, config.getFirstCopyID()) as CopyConfigData;
                    if (copyConfig != null)
                    {
                        // Type 14 copies name the copy actually entered for the wanted task, when
                        // it exists.
                        if (copyConfig.getCopyType() == 14)
                        {
                            // The wanted-task copy is looked up from the bag's first copy id.
                            int challengeEnemyId = AppCC.instance.taskController.getWantedTaskRealEnterCopyID(config.getFirstCopyID());
                            CopyConfigData realCopyConfig = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.COPY, challengeEnemyId) as CopyConfigData;

                            if (realCopyConfig != null)
                            {
                                return string.Format(vDesc, realCopyConfig.getCopyName());
                            }
                        }

                        // Used when the type is not 14 or the real entered copy has no config.
                        return string.Format(vDesc, copyConfig.getCopyName());
                    }
                }
            }
            else if (vType == 4)
            {
                // Type 4 uses the island bag's name.
                IsLandBagConfigData config = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.ISLAND_BAG, vParam) as IsLandBagConfigData;
                if (config != null)
                {
                    return string.Format(vDesc, config.getName());
                }
            }
            else if (vType == 5)
            {
                // Type 5 picks the name source from the scene's type: 1 city, 4 sea bag, 3 island
                // bag, 2 copy, and the scene's own name otherwise.
                SceneConfigData config = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.SCENE, vParam) as SceneConfigData;
                if (config != null)
                {
                    if (config.getType() == 1)
                    {
                        CityConfigData cityConfig = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.CITY, config.getSceneValue()) as CityConfigData;
                        if (cityConfig != null)
                        {
                            return string.Format(vDesc, cityConfig.getName());
                        }
                    }
                    else if (config.getType() == 4)
                    {
                        // A failed lookup in any of the typed branches falls through to returning
                        // vDesc unformatted.
                        SeaBagConfigData seaBagConfig = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.SEA_BAG, config.getSceneValue()) as SeaBagConfigData;
                        if (seaBagConfig != null)
                        {
                            return string.Format(vDesc, seaBagConfig.getName());
                        }
                    }
                    else if (config.getType() == 3)
                    {
                        IsLandBagConfigData islandConfig = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.ISLAND_BAG, config.getSceneValue()) as IsLandBagConfigData;
                        if (islandConfig != null)
                        {
                            return string.Format(vDesc, islandConfig.getName());
                        }
                    }
                    else if (config.getType() == 2)
                    {
                        CopyConfigData copyConfig = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.COPY, config.getSceneValue()) as CopyConfigData;
                        if (copyConfig != null)
                        {
                            return string.Format(vDesc, copyConfig.getCopyName());
                        }
                    }
                    else
                    {
                        // Scene types other than 1 to 4 use the scene config's own name.
                        return string.Format(vDesc, config.getName());
                    }
                }
            }
            else if (vType == 1)
            {
                NPCConfigData config = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.CONFIG_NPC, vParam) as NPCConfigData;
                if (config != null)
                {
                    return string.Format(vDesc, config.getNpcName());
                }
            }

            // Also reached for vType values other than 1, 3, 4 and 5.
            return vDesc;
        }

        /// <summary>
        /// Prefixes the NPC name with the shared string 555. An unknown NPC gives an empty string,
        /// not the prefix alone.
        /// </summary>
        public static string getFindPathTextByNPCId(int npcId)
        {
            NPCConfigData npcConfig = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.CONFIG_NPC, npcId) as NPCConfigData;
            if (npcConfig != null)
            {
                return getDefaultFindPathText(npcConfig.getNpcName());
            }
            return string.Empty;
        }

        /// <summary>
        /// sceneConfig must be non-null. The name source follows the same scene-type mapping as
        /// getFindPathText.
        /// </summary>
        public static string getDefaultFindPathTextBySceneConfig(SceneConfigData sceneConfig)
        {
            string sceneName = string.Empty;
            // A failed lookup leaves sceneName empty, so the result is string 555 alone.
            if (sceneConfig.getType() == 1)
            {
                CityConfigData data = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.CITY, sceneConfig.getSceneValue()) as CityConfigData;
                if (data != null)
                {
                    sceneName = data.getName();
                }
            }
            else if (sceneConfig.getType() == 4)
            {
                SeaBagConfigData data = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.SEA_BAG, sceneConfig.getSceneValue()) as SeaBagConfigData;
                if (data != null)
                {
                    sceneName = data.getName();
                }
            }
            else if (sceneConfig.getType() == 3)
            {
                IsLandBagConfigData data = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.ISLAND_BAG, sceneConfig.getSceneValue()) as IsLandBagConfigData;
                if (data != null)
                {
                    sceneName = data.getName();
                }
            }
            else if (sceneConfig.getType() == 2)
            {
                CopyConfigData data = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.COPY, sceneConfig.getSceneValue()) as CopyConfigData;
                if (data != null)
                {
                    sceneName = data.getCopyName();
                }
            }
            else
            {
                sceneName = sceneConfig.getName();
            }

            // The prefix always comes first and the scene name second.
            return StringUtils.combine(LanguageConfig.instance.getCommonString(555), sceneName);
        }

        /// <summary>
        /// The same prefix as the scene version, applied to any caller text.
        /// </summary>
        public static string getDefaultFindPathText(String content)
        {
            return StringUtils.combine(LanguageConfig.instance.getCommonString(555), content);
        }

        /// <summary>
        /// Returns null, not an empty list, when no path matches. Type 1 reads step paths and any
        /// other value reads common paths.
        /// </summary>
        public static List<int> getPathIdsBySceneID(int sceneID, int type)
        {
            // Stays null unless insertPathIdInner adds at least one id.
            List<int> resultPathIds = null;

            if (type == 1)
            {
                // Step pre-paths are visited in stored order, so result order follows that order.
                int countPre = PathPreConfigData.stepPrePaths.Count;
                for (int indexPre = 0; indexPre < countPre; ++indexPre)
                {
                    insertPathId(ref resultPathIds, PathPreConfigData.stepPrePaths[indexPre], sceneID);
                }
            }
            else
            {
                // Common pre-paths, used for every type other than 1.
                int countPre = PathPreConfigData.commonPrePaths.Count;
                for (int indexPre = 0; indexPre < countPre; ++indexPre)
                {
                    insertPathId(ref resultPathIds, PathPreConfigData.commonPrePaths[indexPre], sceneID);
                }
            }
            return resultPathIds;
        }

        /// <summary>
        /// Works like getPathIdsBySceneID, but the pre-conditions are judged against a PathParams,
        /// so landing conditions can pass.
        /// </summary>
        public static List<int> getPathIdsByPathParams(PathParams pathParams, int type)
        {
            List<int> resultPathIds = null;

            if (type == 1)
            {
                int countPre = PathPreConfigData.stepPrePaths.Count;
                for (int indexPre = 0; indexPre < countPre; ++indexPre)
                {
                    insertPathId(ref resultPathIds, PathPreConfigData.stepPrePaths[indexPre], pathParams);
                }
            }
            else
            {
                int countPre = PathPreConfigData.commonPrePaths.Count;
                for (int indexPre = 0; indexPre < countPre; ++indexPre)
                {
                    insertPathId(ref resultPathIds, PathPreConfigData.commonPrePaths[indexPre], pathParams);
                }
            }
            return resultPathIds;
        }

        /// <summary>
        /// A pre-config contributes its paths only if all of its own conditions hold for
        /// pathParams.
        /// </summary>
        protected static void insertPathId(ref List<int> destList, PathPreConfigData configData, PathParams pathParams)
        {
            if (!checkPathPreCondition(configData.getConditions(), pathParams))
                return;

            // Each path is then checked against its own conditions inside insertPathIdInner.
            insertPathIdInner(ref destList, configData);
        }

        /// <summary>
        /// The scene-id variant. Here landing keys 1 and 2 always reject the pre-config.
        /// </summary>
        protected static void insertPathId(ref List<int> destList, PathPreConfigData configData, int sceneID)
        {
            // An unknown scene id fails this check whenever the pre-config has conditions.
            if (!checkPathPreCondition(configData.getConditions(), sceneID))
                return;

            insertPathIdInner(ref destList, configData);
        }

        /// <summary>
        /// The list is created only when a path first qualifies. Duplicate ids are skipped, so
        /// order follows the first time each id appears.
        /// </summary>
        protected static void insertPathIdInner(ref List<int> destList, PathPreConfigData configData)
        {
            // A pre-config with no path ids adds nothing and leaves destList as it was.
            List<int> pathIds = configData.getPathIds();
            if (pathIds != null && pathIds.Count > 0)
            {
                PathConfigData pathConfig = null;
                int count = pathIds.Count;
                for (int index = 0; index < count; ++index)
                {
                    // Path ids with no config are skipped.
                    pathConfig = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.PATH, pathIds[index]) as PathConfigData;
                    if (pathConfig == null)
                        continue;

                    // Path-level conditions are checked as well as the pre-config conditions.
                    if (GameFunction.checkPathCondition(pathConfig.getConditions()))
                    {
                        // The first qualifying id creates the list. It is empty at that point, so
                        // the duplicate check is not needed.
                        if (destList == null)
                            destList = new List<int>();
                        else if (destList.IndexOf(pathIds[index]) != -1)
                        {
                            // IndexOf scans the list in order, so an id repeated across
                            // pre-configs keeps its first position.
                            continue;
                        }

                        // Ids are appended, never sorted.
                        destList.Add(pathIds[index]);
                    }
                }
            }
        }

        /// <summary>
        /// Keys 1 to 6 require a match and keys 7 to 10 reject a match. Keys 3 and 9 also compare
        /// the sea bag held in m_rate.
        /// </summary>
        public static bool checkPathPreCondition(List<KeyValueVO> condition, PathParams pathParams)
        {
            // A null or empty list passes.
            if (condition == null || condition.Count <= 0)
            {
                return true;
            }

            int condCount = condition.Count;
            // The first condition that fails returns false. Keys outside 1 to 10 are ignored.
            for (int condIndex = 0; condIndex < condCount; ++condIndex)
            {
                if (condition[condIndex].m_key == 1)
                {
                    // For enter-function-magic paths, key 1 compares param1 instead of the landing
                    // id.
                    if (pathParams.getConfigPathType() == PathConfigData.TYPE_LANDING)
                    {
                        if (pathParams.getConfigPathParam1() != condition[condIndex].m_value)
                        {
                            return false;
                        }
                    }
                    else
                    {
                        // Every path type other than landing compares the path's landing id.
                        if (pathParams.getConfigPathLandingId() != condition[condIndex].m_value)
                        {
                            return false;
                        }
                    }
                }
                else if (condition[condIndex].m_key == 2)
                {
                    // Key 2: the player's current landing id must equal value.
                    if (ApplicationControllerCenter.getInstance().myPlayerApplicationController().getMyLandingId() != condition[condIndex].m_value)
                    {
                        return false;
                    }
                }
                else if (condition[condIndex].m_key == 3)
                {
                    // Key 3: m_value is the required scene type and m_rate the sea bag. A sea bag
                    // of 0 or less checks the type only.
                    if (!matchPathSceneTypeSea(pathParams, condition[condIndex].m_value, condition[condIndex].m_rate))
                    {
                        return false;
                    }
                }
                else if (condition[condIndex].m_key == 4)
                {
                    // Key 4: the scene the path leads to must equal value.
                    if (!matchPathSceneID(pathParams, condition[condIndex].m_value))
                    {
                        return false;
                    }
                }
                else if (condition[condIndex].m_key == 5)
                {
                    // Keys 5 and 6 test where the player is now, not where the path leads.
                    if (ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentSceneType() != condition[condIndex].m_value)
                    {
                        return false;
                    }
                }
                else if (condition[condIndex].m_key == 6)
                {
                    if (ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentScene() != condition[condIndex].m_value)
                    {
                        return false;
                    }
                }
                else if (condition[condIndex].m_key == 7)
                {
                    // Keys 7 and 8 are the negations of 5 and 6. They reject when the current
                    // scene type or scene matches.
                    if (ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentSceneType() == condition[condIndex].m_value)
                    {
                        return false;
                    }
                }
                else if (condition[condIndex].m_key == 8)
                {
                    if (ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentScene() == condition[condIndex].m_value)
                    {
                        return false;
                    }
                }
                else if (condition[condIndex].m_key == 9)
                {
                    // Key 9 rejects exactly when key 3 with the same values would pass.
                    if (matchPathSceneTypeSea(pathParams, condition[condIndex].m_value, condition[condIndex].m_rate))
                    {
                        return false;
                    }
                }
                else if (condition[condIndex].m_key == 10)
                {
                    // Key 10 rejects when the path's destination is the given scene.
                    if (matchPathSceneID(pathParams, condition[condIndex].m_value))
                    {
                        return false;
                    }
                }

            }

            return true;
        }

        /// <summary>
        /// Checks a scene without path params. Landing conditions (keys 1 and 2) cannot be judged
        /// here, so they always reject. An unknown scene fails only when conditions are present.
        /// </summary>
        public static bool checkPathPreCondition(List<KeyValueVO> condition, int sceneID)
        {
            if (condition == null || condition.Count <= 0)
            {
                return true;
            }

            // sceneID here is the candidate scene, not the current scene. Keys 5 to 8 still read
            // the current scene.
            SceneConfigData sceneConfig = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.SCENE, sceneID) as SceneConfigData;
            if (sceneConfig == null)
            {
                // An unknown scene id fails, but only after the empty-list check has passed.
                return false;
            }

            CopyBagConfigData copyBagConfig = null;
            IsLandBagConfigData islandBagConfig = null;
            // Loads the bag configs the sea-bag match may need: a copy scene goes through its copy
            // to the copy bag, and an island scene to its island bag.
            if (sceneConfig.getSceneType() == 2)
            {
                CopyConfigData config = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.COPY, sceneConfig.getSceneValue()) as CopyConfigData;
                if (config != null)
                {
                    copyBagConfig = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.CONFIG_COPY_BAG_SPOT, config.getCopyBag()) as CopyBagConfigData;
                }
            }
            else if (sceneConfig.getSceneType() == 3)
            {
                // Either bag may remain null. matchPathSceneTypeSeaValue then falls back to
                // lookups from the scene itself.
                islandBagConfig = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.ISLAND_BAG, sceneConfig.getSceneValue()) as IsLandBagConfigData;
            }

            int condCount = condition.Count;
            for (int condIndex = 0; condIndex < condCount; ++condIndex)
            {
                // Key 1: there is no path landing to compare, so the pre-config is rejected.
                if (condition[condIndex].m_key == 1)
                {
                    return false;
                }
                else if (condition[condIndex].m_key == 2)
                {
                    // Key 2 is rejected for the same reason.
                    return false;
                }
                else if (condition[condIndex].m_key == 3)
                {
                    if (!matchPathSceneTypeSeaValue(sceneConfig.getSceneType(), copyBagConfig, islandBagConfig, sceneConfig, condition[condIndex].m_value, condition[condIndex].m_rate))
                    {
                        return false;
                    }
                }
                else if (condition[condIndex].m_key == 4)
                {
                    // Key 4 compares the candidate scene id directly.
                    if (sceneID != condition[condIndex].m_value)
                    {
                        return false;
                    }
                }
                else if (condition[condIndex].m_key == 5)
                {
                    if (ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentSceneType() != condition[condIndex].m_value)
                    {
                        return false;
                    }
                }
                else if (condition[condIndex].m_key == 6)
                {
                    if (ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentScene() != condition[condIndex].m_value)
                    {
                        return false;
                    }
                }
                else if (condition[condIndex].m_key == 7)
                {
                    if (ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentSceneType() == condition[condIndex].m_value)
                    {
                        return false;
                    }
                }
                else if (condition[condIndex].m_key == 8)
                {
                    if (ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentScene() == condition[condIndex].m_value)
                    {
                        return false;
                    }
                }
                else if (condition[condIndex].m_key == 9)
                {
                    // Key 9 rejects when the type and sea-bag match would pass.
                    if (matchPathSceneTypeSeaValue(sceneConfig.getSceneType(), copyBagConfig, islandBagConfig, sceneConfig, condition[condIndex].m_value, condition[condIndex].m_rate))
                    {
                        return false;
                    }
                }
                else if (condition[condIndex].m_key == 10)
                {
                    // Key 10 rejects the candidate scene itself.
                    if (sceneID == condition[condIndex].m_value)
                    {
                        return false;
                    }
                }

            }

            return true;
        }

        protected static bool matchPathSceneTypeSea(PathParams pathParams, int vSceneType, int vSeaBag)
        {
            // -1 stays when the path type is not handled below, so it matches a real scene type
            // only if the condition asks for -1.
            int sceneType = -1;
            SceneConfigData sceneConfig = null;

            IsLandBagConfigData islandBagConfig = null;
            CopyBagConfigData copyBagConfig = null;

            if (pathParams.getConfigPathType() == PathConfigData.TYPE_CITY)
            {
                // For a city path param1 is a scene id, and its scene type is read from the scene
                // config.
                sceneConfig = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.SCENE, pathParams.getConfigPathParam1()) as SceneConfigData;
                if (sceneConfig != null)
                {
                    sceneType = sceneConfig.getSceneType();
                }
            }
            else if (pathParams.getConfigPathType() == PathConfigData.TYPE_COPY_BAG)
            {
                // Copy-bag paths are fixed to scene type 3 without any scene lookup. sceneConfig
                // stays null, so only the copy bag's sea bag can match.
                sceneType = 3;
                copyBagConfig = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.CONFIG_COPY_BAG_SPOT, pathParams.getConfigPathParamCopyBagId()) as CopyBagConfigData;

            }
            else if (pathParams.getConfigPathType() == PathConfigData.TYPE_ISLAND)
            {
                // Island paths are also fixed to scene type 3, with the island bag as the only
                // sea-bag source.
                sceneType = 3;
                islandBagConfig = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.ISLAND_BAG, pathParams.getConfigPathParamIslandId()) as IsLandBagConfigData;
            }
            else if (pathParams.getConfigPathType() == PathConfigData.TYPE_NPC
                || pathParams.getConfigPathType() == PathConfigData.TYPE_BUILDING)
            {
                // NPC and building paths use their configured scene id.
                sceneConfig = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.SCENE, pathParams.getConfigPathSceneId()) as SceneConfigData;
                if (sceneConfig != null)
                {
                    sceneType = sceneConfig.getSceneType();
                }
            }

            // Hands the derived type and whichever configs were loaded to the shared matcher.
            return matchPathSceneTypeSeaValue(sceneType, copyBagConfig, islandBagConfig, sceneConfig, vSceneType, vSeaBag);
        }

        /// <summary>
        /// The scene types must be equal. A sea bag of 0 or less accepts any scene of that type.
        /// Otherwise the given configs are tried in turn, then the bag is looked up from the scene.
        /// </summary>
        protected static bool matchPathSceneTypeSeaValue(int sceneType, CopyBagConfigData copyBagConfig, IsLandBagConfigData islandBagConfig, SceneConfigData sceneConfig,
                            int vSceneType, int vSeaBag)
        {
            // Example: scene type 3, an island bag whose sea bag is 7, and vSeaBag 7 give true.
            // vSeaBag 0 with equal types also gives true.
            if (sceneType == vSceneType)
            {
                if (vSeaBag > 0)
                {
                    // Bag configs passed in are tried first.
                    if (copyBagConfig != null && copyBagConfig.getSeaBag() == vSeaBag)
                    {
                        return true;
                    }

                    if (islandBagConfig != null && islandBagConfig.getSeaBagID() == vSeaBag)
                    {
                        return true;
                    }

                    // Then the bag is looked up from the scene value according to the scene type.
                    if (sceneConfig != null)
                    {
                        if (sceneType == 2)
                        {
                            // The copy scene is resolved through its copy config to its copy bag's
                            // sea bag.
                            CopyConfigData config = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.COPY, sceneConfig.getSceneValue()) as CopyConfigData;
                            if (config != null)
                            {
                                copyBagConfig = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.CONFIG_COPY_BAG_SPOT, config.getCopyBag()) as CopyBagConfigData;
                                if (copyBagConfig != null && copyBagConfig.getSeaBag() == vSeaBag)
                                {
                                    return true;
                                }
                            }
                        }
                        else if (sceneType == 1)
                        {
                            // The city scene is resolved through its city config's sea bag id.
                            CityConfigData config = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.CITY, sceneConfig.getSceneValue()) as CityConfigData;
                            if (config != null && config.getSeaBagId() == vSeaBag)
                            {
                                return true;
                            }
                        }
                        else if (sceneType == 3)
                        {
                            islandBagConfig = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.ISLAND_BAG, sceneConfig.getSceneValue()) as IsLandBagConfigData;
                            if (islandBagConfig != null && islandBagConfig.getSeaBagID() == vSeaBag)
                            {
                                return true;
                            }
                        }
                        else if (sceneType == 4)
                        {
                            // For scene type 4 the scene value is compared directly with the sea
                            // bag.
                            if (sceneConfig.getSceneValue() == vSeaBag)
                            {
                                return true;
                            }
                        }
                    }
                }
                else
                {
                    // A sea bag of 0 or less means any scene of the matching type.
                    return true;
                }
            }

            // Also the result when the types differ or no sea-bag source matches.
            return false;
        }

        /// <summary>
        /// Resolves the scene the path leads to. Types not handled here leave -1, which matches no
        /// real scene id.
        /// </summary>
        protected static bool matchPathSceneID(PathParams pathParams, int vSceneID)
        {
            // Other path types leave -1.
            int sceneID = -1;
            if (pathParams.getConfigPathType() == PathConfigData.TYPE_CITY)
            {
                // City paths keep their scene id in param1.
                sceneID = pathParams.getConfigPathParam1();

            }
            else if (pathParams.getConfigPathType() == PathConfigData.TYPE_COPY_BAG)
            {
                // A copy-bag path leads to the scene of the bag's first copy. Missing configs
                // leave -1.
                CopyBagConfigData bagConfig = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.CONFIG_COPY_BAG_SPOT, pathParams.getConfigPathParamCopyBagId()) as CopyBagConfigData;
                if (bagConfig != null)
                {
                    CopyConfigData copyConfig = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.COPY, bagConfig.getFirstCopyID()) as CopyConfigData;
                    if (copyConfig != null)
                    {
                        sceneID = copyConfig.getSceneID();
                    }
                }
            }
            else if (pathParams.getConfigPathType() == PathConfigData.TYPE_ISLAND)
            {
                // Island paths lead to the island bag's scene.
                IsLandBagConfigData islandBagConfig = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.ISLAND_BAG, pathParams.getConfigPathParamIslandId()) as IsLandBagConfigData;
                if (islandBagConfig != null)
                {
                    sceneID = islandBagConfig.getSceneID();
                }
            }
            else if (pathParams.getConfigPathType() == PathConfigData.TYPE_NPC
                || pathParams.getConfigPathType() == PathConfigData.TYPE_BUILDING)
            {
                // NPC and building paths carry their scene id directly.
                sceneID = pathParams.getConfigPathSceneId();
            }

            // Equal ids match.
            return sceneID == vSceneID;
        }

        /// <summary>
        /// Writes the current count into key and the required count into value, reusing and storing
        /// the config's script parameter. Every call changes that shared object.
        /// </summary>
        public static KeyValueVO getTargetCurAndTotleCount(TaskTargetConfigData config, int questID)
        {
            int param1 = config.getParam1();
            int param2 = config.getParam2();
            int param3 = config.getParam2();
            // The current count is read from the task controller for this quest and target id.
            int curCount = AppCC.instance.taskController.getTargetFinishCount(questID, config.getId());

            KeyValueVO componentVO = config.getScriptParam() as KeyValueVO;

            if (componentVO == null)
            {
                // Created only on the first call for this config. From then on the stored object
                // is reused.
                componentVO = new KeyValueVO(0, 0);
            }

            componentVO.m_key = curCount;
            // The required count comes from getParam2, as in getTargetStr.
            componentVO.m_value = param3;
            // The same instance is returned each time, so a caller that keeps the result sees it
            // overwritten by the next call for this config.
            config.setScriptParam(componentVO);
            return componentVO;
        }

        

        /// <summary>
        /// There is no range check: a negative type reads a language id below 390.
        /// </summary>
        public static string getGameNameByType(int type)
        {
            string name = string.Empty;

            // Game type names are consecutive language ids starting at 390. Example: type 3 reads
            // 393.
            int languageStart = 390;
            // Returns whatever text the language table holds for that id.
            name = LanguageConfig.instance.getCommonString(languageStart + type);


            return name;
        }

        /// <summary>
        /// 获完成任务需求文本
        /// </summary>
        /// <returns></returns>
        public static string getTargetStr(TaskTargetConfigData config, int questID,bool justReturnTargeStr = false)
        {
            // The required count comes from getParam2, and param1 is the target's id or type. Each
            // branch reads them in its own way.
            int param1 = config.getParam1();
            int param2 = config.getParam2();
            //需求
            int param3 = config.getParam2();
            //当前进度
            int curCount = AppCC.instance.taskController.getTargetFinishCount(questID, config.getId());
            // Each branch returns either the bare target name when justReturnTargeStr is set, or
            // an in-progress string with required and current counts that becomes a done string
            // once curCount reaches param3.
            if (config.getType() == TaskTargetConfigData.TYPE_KILL_MONSTER)
            {
                RoleConfigData roleConfigData = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.CONFIG_DATA_ROLE, param1) as RoleConfigData;
                // A missing monster config gives a placeholder made of "UnknownMonsterID" and the
                // id, so text is always produced.
                string name = StringUtils.combine("UnknownMonsterID", param1);
                if (roleConfigData != null)
                    name = roleConfigData.getName();
                // Name-only mode returns before any progress string is built.
                if (justReturnTargeStr)
                    return name;

                //击杀
                string targetText = LanguageConfig.instance.getCommonString(321, param3, name, curCount);
                // A requirement of 1 always shows the finished wording, even before the target is
                // done.
                if (curCount >= param3 || param3 == 1)
                {
					targetText = LanguageConfig.instance.getCommonString(326, param3, name);
                }
               

                return targetText;
            }
            else if (config.getType() == TaskTargetConfigData.TYPE_PASS_WORD)
            {
                //对话
                NPCConfigData npcConfigData = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.CONFIG_NPC, param1) as NPCConfigData;

                // A missing NPC config returns the placeholder even in name-only mode.
                if (npcConfigData == null)
                    return StringUtils.combine("UnknownNpcID", param1);

                if (justReturnTargeStr)
                    return npcConfigData.getNpcName();


                // Talk targets have several sub-types, so getNpcPassWordStr builds their text.
                string targetText = getNpcPassWordStr(config, questID, npcConfigData);

                return targetText;
            }
            else if (config.getType() == TaskTargetConfigData.TYPE_REACH_LEVEL)
            {
                
                // Level targets compare the role's current level with param1 and ignore curCount
                // and param3.
                int reqLevel = param1;
                //当前级别
                int curLevel = AppCC.instance.myPlayerController.getRoleData().getLevel();

                if (justReturnTargeStr)
                    return LanguageConfig.instance.getCommonString(31, reqLevel);

                // The in-progress string gets the required and current level. The done string gets
                // only the required level.
                string targetText = LanguageConfig.instance.getCommonString(323, reqLevel, curLevel);
                if (curLevel >= reqLevel)
                {
                    targetText = LanguageConfig.instance.getCommonString(328, reqLevel);
                }

                return targetText;
            }
            else if (config.getType() == TaskTargetConfigData.TYPE_COLLECT_ITEM_ID)
            {
                // A missing item config falls back to a placeholder name, as for monsters.
                ItemConfigData itemConfig = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.ITEM, param1) as ItemConfigData;
                string name = StringUtils.combine("UnknwonItemID", param1);
                if(itemConfig != null)
                    name = itemConfig.getName();
                if (justReturnTargeStr)
                    return name;

                //收集 1/1件
                //收集
                string targetText = LanguageConfig.instance.getCommonString(324, param3, name, curCount);
                if (curCount >= param3 || param3 == 1)
                {
					targetText = LanguageConfig.instance.getCommonString(329, param3, name);
                }

                return targetText;
            }
            else if (config.getType() == TaskTargetConfigData.TYPE_PASS_COPY)
            {
                // param1 normally names the copy. The wanted-task case below replaces this lookup.
                CopyConfigData copyConfig = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.COPY, param1) as CopyConfigData;

                // param1 of 0 means the wanted task's copy, resolved from the quest.
                if (param1 == 0)
                {
                    WantedTaskTarget wantedTask = AppCC.instance.taskController.getWantedTask(questID);
                    if (wantedTask != null)
                    {
                        int enemyCopyId = AppCC.instance.taskController.getWantedTaskRealEnterCopyID(wantedTask.copyid);
                        copyConfig = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.COPY, enemyCopyId) as CopyConfigData;
                    }
                }
                
                // The placeholder uses param1, so for a wanted task with no config it shows id 0.
                string name = StringUtils.combine("UnknownCopyID", param1);
                if (copyConfig != null)
                {
                    // Type 1 copies show title and name unless the id is elite. Types 3 and 4 show
                    // only the title, and others only the name.
                    if (copyConfig.getCopyType() == 1)
                    {
                        // The elite check uses param1, not the resolved copy id.
                        if (!CopyConfigData.isEliteCopy(param1))
                        {
                            name = StringUtils.combine(copyConfig.getTitle(), copyConfig.getCopyName());
                        }
                        else
                        {
                            name = copyConfig.getCopyName();
                        }
                    }
                    else if (copyConfig.getCopyType() == 3 ||
                        copyConfig.getCopyType() == 4)
                    {
                        name = copyConfig.getTitle();
                    }
                    else
                    {
                        name = copyConfig.getCopyName();
                    }
                }

                // Name-only mode returns the name as resolved above.
                if (justReturnTargeStr)
                    return name;

                string targetText = String.Empty;

                //向狄仁杰报告 1/1
                if (copyConfig != null && copyConfig.getCopyType() == 14)
                {
                    // Type 14 copies use their own string pair, with the name as the first
                    // argument.
                    targetText = LanguageConfig.instance.getCommonString(469, name, param3, curCount);
                    if (curCount >= param3  || param3 == 1)
                    {
                        targetText = LanguageConfig.instance.getCommonString(470, name, param3);
                    }
                }
                else
                {
                    //挑战 头衔+名称 1/1
                    targetText = LanguageConfig.instance.getCommonString(325, name, param3, curCount);
                    // The done string shows only the name and the requirement.
                    if (curCount >= param3 || param3 == 1)
                    {
                        targetText = LanguageConfig.instance.getCommonString(330, name, param3);
                    }
                }

               

                return targetText;
            }
            else if (config.getType() == TaskTargetConfigData.TYPE_UP_SKILL)
            {
                // A missing skill config falls back to a placeholder name.
                CharSkillConfigData skillConfig = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.CHAR_SKILL, param1) as CharSkillConfigData;
                string name = StringUtils.combine("UnknwonSkillID", param1);
                if(skillConfig != null)
                    name = skillConfig.getName();
                if (justReturnTargeStr)
                    return name;

                //提升 1/1
                string targetText = LanguageConfig.instance.getCommonString(315, name, param3, curCount);
                if (curCount >= param3 || param3 == 1)
                {
					targetText = LanguageConfig.instance.getCommonString(335, name, param3);
                }

                return targetText;
            }
            else if (config.getType() == TaskTargetConfigData.TYPE_USE_ITEM)
            {
                // A missing item config falls back to a placeholder name.
                ItemConfigData itemConfig = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.ITEM, param1) as ItemConfigData;
                string name = StringUtils.combine("UnknownItemID", param1);
                if (itemConfig != null)
                    name = itemConfig.getName();
                if (justReturnTargeStr)
                    return name;

                //使用 1/1
                string targetText = LanguageConfig.instance.getCommonString(316, name, param3, curCount);
                if (curCount >= param3 || param3 == 1)
                {
					targetText = LanguageConfig.instance.getCommonString(336, name, param3);
                }
                return targetText;
            }
            else if (config.getType() == TaskTargetConfigData.TYPE_CAMPUS_GAME)
            {
                // param1 of -1 selects fixed strings that are not tied to a game type.
                if (param1 == -1)
                {
                    if (justReturnTargeStr)
                        return LanguageConfig.instance.getCommonString(440);

                    //前往谈南北 1/1
                    string targetText = LanguageConfig.instance.getCommonString(387, param3, curCount);
                    if (curCount >= param3 || param3 == 1)
                    {
                        targetText = LanguageConfig.instance.getCommonString(388, param3);
                    }

                    return targetText;
                }


                // Otherwise the game name comes from the consecutive language ids read by
                // getGameNameByType.
                string name = getGameNameByType(param1);
                if (justReturnTargeStr)
                    return name;

                //体验轮回庭院 1/1
                string gameTargetText = LanguageConfig.instance.getCommonString(385, name, param3, curCount);
                if (curCount >= param3 || param3 == 1)
                {
					gameTargetText = LanguageConfig.instance.getCommonString(386, name, param3);
                }

                return gameTargetText;
            }
            else if (config.getType() == TaskTargetConfigData.TYPE_PK_MATCH_COUNT)
            {
                // The targets from here on have no id to resolve, so the name is a fixed language
                // string.
                if (justReturnTargeStr)
                    return LanguageConfig.instance.getCommonString(441);

                string targetText = LanguageConfig.instance.getCommonString(389, param3, curCount);
                if (curCount >= param3 || param3 == 1)
                {
                    targetText = LanguageConfig.instance.getCommonString(390, param3);
                }

                return targetText;
            }
            else if (config.getType() == TaskTargetConfigData.TYPE_WANTED_TASK)
            {
                if (justReturnTargeStr)
                    return LanguageConfig.instance.getCommonString(518);

                //悬赏 1/3
                string targetText = LanguageConfig.instance.getCommonString(519, param3, curCount);
                if (curCount >= param3 || param3 == 1)
                {
                    targetText = LanguageConfig.instance.getCommonString(520, param3);
                }
                return targetText;
            }
            else if (config.getType() == TaskTargetConfigData.TYPE_PVP)
            {
                if (justReturnTargeStr)
                    return LanguageConfig.instance.getCommonString(2713);

                //切磋 1/3
                string targetText = LanguageConfig.instance.getCommonString(2714, param3, curCount);
                if (curCount >= param3 || param3 == 1)
                {
                    targetText = LanguageConfig.instance.getCommonString(2715, param3);
                }
                return targetText;
            }
            else if (config.getType() == TaskTargetConfigData.TYPE_EXPEDITION)
            {
                if (justReturnTargeStr)
                    return LanguageConfig.instance.getCommonString(573);

                //远征 1/3
                string targetText = LanguageConfig.instance.getCommonString(574, param3);
                if (curCount >= param3 || param3 == 1)
                {
                    targetText = LanguageConfig.instance.getCommonString(575, param3);
                }
                return targetText;
            }
            else if (config.getType() == TaskTargetConfigData.TYPE_DAILY_TASK)
            {
                if (justReturnTargeStr)
                    return LanguageConfig.instance.getCommonString(521);

                //5次日环任务
                string targetText = LanguageConfig.instance.getCommonString(522, param3, curCount);
                if (curCount >= param3 || param3 == 1)
                {
                    targetText = LanguageConfig.instance.getCommonString(523, param3);
                }

                return targetText;
            }
            else if (config.getType() == TaskTargetConfigData.TYPE_BUY_ENERGY)
            {
                if (justReturnTargeStr)
                    return LanguageConfig.instance.getCommonString(524);

                //使用5000点元宝进行购买
                string targetText = LanguageConfig.instance.getCommonString(525,param3,curCount);
                if (curCount >= param3 || param3 == 1)
                {
                    targetText = LanguageConfig.instance.getCommonString(526, param3);
                }
                return targetText;
            }
            else if (config.getType() == TaskTargetConfigData.TYPE_BUY_COIN_NORMAL)
            {
                if (justReturnTargeStr)
                    return LanguageConfig.instance.getCommonString(527);

                //使用5000元宝进行购买
                string targetText = LanguageConfig.instance.getCommonString(528, param3, curCount);
                if (curCount >= param3 || param3 == 1)
                {
                    targetText = LanguageConfig.instance.getCommonString(529, param3);
                }
                return targetText;
            }
            else if (config.getType() == TaskTargetConfigData.TYPE_GANG_BUSINESS)
            {
                if (justReturnTargeStr)
                    return LanguageConfig.instance.getCommonString(530);

                //进行一次帮派通商
                string targetText = LanguageConfig.instance.getCommonString(531, param3, curCount);
                if (curCount >= param3 || param3 == 1)
                {
                    targetText = LanguageConfig.instance.getCommonString(532, param3);
                }
                return targetText;
            }
            else if (config.getType() == TaskTargetConfigData.TYPE_GANG_DONATE)
            {
                if (justReturnTargeStr)
                    return LanguageConfig.instance.getCommonString(533);

                string targetText = LanguageConfig.instance.getCommonString(534, param3, curCount);
                if (curCount >= param3 || param3 == 1)
                {
                    targetText = LanguageConfig.instance.getCommonString(535, param3);
                }
                return targetText;
            }
            else if (config.getType() == TaskTargetConfigData.TYPE_GANG_TASK)
            {
                if (justReturnTargeStr)
                    return LanguageConfig.instance.getCommonString(1702);

                string targetText = LanguageConfig.instance.getCommonString(1703, param3, curCount);
                if (curCount >= param3 || param3 == 1)
                {
                    targetText = LanguageConfig.instance.getCommonString(1704, param3);
                }
                return targetText;
            }
            else if (config.getType() == TaskTargetConfigData.TYPE_ASSIT_SHIP)
            {
                if (justReturnTargeStr)
                    return LanguageConfig.instance.getCommonString(1692);

                string targetText = LanguageConfig.instance.getCommonString(1693, param3, curCount);
                if (curCount >= param3 || param3 == 1)
                {
                    targetText = LanguageConfig.instance.getCommonString(1694, param3);
                }
                return targetText;
            }
            else if (config.getType() == TaskTargetConfigData.TYPE_ROB_SHIP)
            {
                if (justReturnTargeStr)
                    return LanguageConfig.instance.getCommonString(1689);

                string targetText = LanguageConfig.instance.getCommonString(1690, param3, curCount);
                if (curCount >= param3 || param3 == 1)
                {
                    targetText = LanguageConfig.instance.getCommonString(1691, param3);
                }
                return targetText;
            }
            else if (config.getType() == TaskTargetConfigData.TYPE_SHIP)
            {
                if (justReturnTargeStr)
                    return LanguageConfig.instance.getCommonString(1684);

                // The in-progress and done strings below both pass curCount.
                string targetText = string.Empty;
                // A param1 of 0 means no quality requirement. Otherwise the quality colour name is
                // inserted.
                if (param1 == 0)
                {
                    targetText = LanguageConfig.instance.getCommonString(1686, param3, curCount);
                }
                else
                {
                    string color = QualityDefine.getColorChineseNameHtml(param1);
                    targetText = LanguageConfig.instance.getCommonString(1685, param3, color, curCount);
                }
                if (curCount >= param3 || param3 == 1)
                {
                    if (param1 == 0)
                    {
                        // The done wording still receives curCount.
                        targetText = LanguageConfig.instance.getCommonString(1688, param3, curCount);
                    }
                    else
                    {
                        string color = QualityDefine.getColorChineseNameHtml(param1);
                        // The quality colour name is looked up again for the done wording.
                        targetText = LanguageConfig.instance.getCommonString(1687, param3, color, curCount);
                    }
                }
                return targetText;
            }
            else if (config.getType() == TaskTargetConfigData.TYPE_COPY_WIPE)
            {
                // A param1 of -1 means any copy. Its config lookup is not expected to match, so
                // the name set below stays.
                CopyConfigData copyConfig = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.COPY, param1) as CopyConfigData;
                string name = StringUtils.combine("UnknownCopyID", param1);
                //任意副本
                if (param1 == -1)
                {
                    // The any-copy name replaces the placeholder.
                    name = LanguageConfig.instance.getCommonString(685);
                }
                // A real copy overrides either default. Type 1 shows title and name, and other
                // types only the name.
                if (copyConfig != null)
                {
                    if (copyConfig.getCopyType() == 1)
                    {
                        name = StringUtils.combine(copyConfig.getTitle(), copyConfig.getCopyName());
                    }
                    else
                    {
                        name = copyConfig.getCopyName();
                    }
                }
                if (justReturnTargeStr)
                    return name;

                //扫荡 1/1
                string targetText = LanguageConfig.instance.getCommonString(576, name, param3, curCount);
                if (curCount >= param3 || param3 == 1)
                {
                    targetText = LanguageConfig.instance.getCommonString(577, name, param3);
                }
                return targetText;
            }
            else if (config.getType() == TaskTargetConfigData.TYPE_COPY_TYPE)
            {
                // The copy-type name comes straight from ConfigDataManagerCenter.
                string name = ConfigDataManagerCenter.getCopyTypeName(param1);
                if (justReturnTargeStr)
                    return name;

                string targetText = string.Empty;
                //挑战 头衔+名称 1/x
                targetText = LanguageConfig.instance.getCommonString(612, name, param3, curCount);
                if (curCount >= param3 || param3 == 1)
                {
                    targetText = LanguageConfig.instance.getCommonString(613, name, param3);
                }

                return targetText;
            }
			else if (config.getType() == TaskTargetConfigData.TYPE_LOGIN)
			{
				// Both modes return the same string, and counts are ignored.
				if (justReturnTargeStr)
					return LanguageConfig.instance.getCommonString(1742);
				
				//登录
				return LanguageConfig.instance.getCommonString(1742);

			}
			else if (config.getType() == TaskTargetConfigData.TYPE_RECHARGE)
			{
				if (justReturnTargeStr)
					return LanguageConfig.instance.getCommonString(1743);
				
				string targetText = string.Empty;
				// Recharge follows the usual pattern of an in-progress string followed by a done
				// string.
				targetText = LanguageConfig.instance.getCommonString(1744, param3, curCount);
				if (curCount >= param3 || param3 == 1)
				{
					targetText = LanguageConfig.instance.getCommonString(1745, param3);
				}
				return targetText;
			}
			
			else if (config.getType() == TaskTargetConfigData.TYPE_CARD_GAIN)
			{
				if (justReturnTargeStr)
					return LanguageConfig.instance.getCommonString(1746);
				
				string targetText = string.Empty;
				// Both branches use string 1747 with no arguments, so no progress count appears.
				targetText = LanguageConfig.instance.getCommonString(1747);
				if (curCount >= param3 || param3 == 1)
				{
					targetText = LanguageConfig.instance.getCommonString(1747);
				}
				return targetText;
			}

            // Target types not listed here give an empty string.
            return string.Empty;
        }

        /// <summary>
        /// Builds the talk-target text. Each sub-type and magic id picks its own pair of
        /// in-progress and done strings.
        /// </summary>
        public static string getNpcPassWordStr(TaskTargetConfigData config, int questID, NPCConfigData npcConfig)
        {
            // The requirement comes from getParam2, and curCount from the task controller, as in
            // getTargetStr.
            int param1 = config.getParam1();
            int param2 = config.getParam2();
            //需求
            int param3 = config.getParam2();
            //当前进度
            int curCount = AppCC.instance.taskController.getTargetFinishCount(questID, config.getId());
            // Most branches put this NPC name first in the string arguments.
            string name = npcConfig.getNpcName();
            string targetText = string.Empty;
            // Sub-types and magic ids not listed below leave the result empty.
            if (config.getNpcTalkSubType() == TaskTargetConfigData.NPC_JUST_TALK)
            {
                //和狄仁杰对话 1/1
                targetText = LanguageConfig.instance.getCommonString(322, name, param3, curCount);
                if (curCount >= param3 || param3 == 1)
                {
					targetText = LanguageConfig.instance.getCommonString(327, name, param3);
                }
            }
            else if (config.getNpcTalkSubType() == TaskTargetConfigData.NPC_USE_MAGIC)
            {
                // The listed magic ids share strings 644 and 645, with the magic's name as the
                // last argument.
                int magicId = config.getNpcTalkMaigcID();
                if (magicId == MagicConfigData.mg_cure_normal || 
                    magicId == MagicConfigData.mg_zai_pei ||
                    magicId == MagicConfigData.mg_time_back ||
                    magicId == MagicConfigData.mg_chook ||
                    magicId == MagicConfigData.mg_juxing ||
                    magicId == MagicConfigData.mg_zhongli ||
                    magicId == MagicConfigData.mg_yumao ||
                    magicId == MagicConfigData.mg_dissolve ||
                    magicId == MagicConfigData.mg_frozen ||
                    magicId == MagicConfigData.mg_use_line ||
                    magicId == MagicConfigData.mg_treasure_hunt)
                {
                    // The magic config is looked up by the same id used in the list check.
                    MagicConfigData magicConfig = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.MAGIC, magicId) as MagicConfigData;
                    // This assumes the magic config exists for these ids.
                    targetText = LanguageConfig.instance.getCommonString(644, name, param3, curCount, magicConfig.getName());
                    if (curCount >= param3 || param3 == 1)
                    {
                        targetText = LanguageConfig.instance.getCommonString(645, name, param3, magicConfig.getName());
                    }
                }
                else if (magicId == MagicConfigData.mg_cure)
                {
                    //库里美克法术:狄仁杰 1/1
                    targetText = LanguageConfig.instance.getCommonString(311, name, param3, curCount);
                    if (curCount >= param3 || param3 == 1)
                    {
						targetText = LanguageConfig.instance.getCommonString(331, name, param3);
                    }
                }
                else if (magicId == MagicConfigData.mg_piece)
                {
                    //碎梦魔法:狄仁杰 1/1
                    targetText = LanguageConfig.instance.getCommonString(312, name, param3, curCount);
                    if (curCount >= param3 || param3 == 1)
                    {
						targetText = LanguageConfig.instance.getCommonString(332, name, param3);
                    }
                }
                else if (magicId == MagicConfigData.mg_unlock)
                {
                    //张开手印
                    targetText = LanguageConfig.instance.getCommonString(319, npcConfig.getNpcName());
                }
                else if (magicId == MagicConfigData.mg_talk)
                {
					targetText = LanguageConfig.instance.getCommonString(446,name,param3,curCount);
					if (curCount >= param3 || param3 == 1)
					{
						targetText = LanguageConfig.instance.getCommonString(448, name, param3);
					}
                }
				else if (magicId == MagicConfigData.mg_heartTalk)
				{
					// Same pattern as mg_talk, with its own string pair.
					targetText = LanguageConfig.instance.getCommonString(447,name,param3,curCount);
					if (curCount >= param3 || param3 == 1)
					{
						targetText = LanguageConfig.instance.getCommonString(449, name, param3);
					}
				}
            }
            else if (config.getNpcTalkSubType() == TaskTargetConfigData.NPC_CLEAN )
            {
                //清扫
                targetText = LanguageConfig.instance.getCommonString(313, name, param3, curCount);
                // Cleaning uses strings 313 and 333 with the NPC name.
                if (curCount >= param3 || param3 == 1)
                {
					targetText = LanguageConfig.instance.getCommonString(333, name, param3);
                }
            }
            else if (config.getNpcTalkSubType() == TaskTargetConfigData.NPC_CAIJI )
            {
                //扫雷 1/1
                CopyConfigData _copyConfig = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.COPY, npcConfig.getCaiJiCopyID()) as CopyConfigData;
                // This assumes the NPC's gathering copy exists in config.
                targetText = LanguageConfig.instance.getCommonString(314, _copyConfig.getCopyName(), param3, name, curCount);
                if (curCount >= param3 || param3 == 1)
                {
					targetText = LanguageConfig.instance.getCommonString(334, _copyConfig.getCopyName(), param3,name);
                }
            }
            else if (config.getNpcTalkSubType() == TaskTargetConfigData.NPC_SUBMIT_CAIJI)
            {
                // This copy config is looked up from param2, but only the NPC name goes into the
                // text.
                CopyConfigData copyConfig = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.COPY, param2) as CopyConfigData;
                // The single submit string has no progress counts and no done variant.
                targetText = LanguageConfig.instance.getCommonString(317, npcConfig.getNpcName());
               
            }

            // Empty when no branch above matched.
            return targetText;
        }

        /// <summary>
        /// The position is changed in place, and only when the battle controller reports sync-key
        /// mode. Otherwise pos is left untouched.
        /// </summary>
        public static void filterPositionInSyncMode(ref Vector3 pos)
        {
            if (!ApplicationControllerCenter.getInstance().battleApplicationController().isSyncKeyMode())
                return;

            // Quantises to 0.001 units so both sides of a synchronised battle keep identical
            // positions. Example: 1.23456 becomes 1234.56, rounds to 1235 and gives back 1.235.
            float x = pos.x * 1000;
            float y = pos.y * 1000;
            float z = pos.z * 1000;

            // The floats are widened to double so the double overload of Math.Round is used.
            double x2 = x;
            double y2 = y;
            double z2 = z;

            // Math.Round on a double rounds halves to even, so 2.5 becomes 2 and 3.5 becomes 4.
            // Any peer that computes the same position must round the same way.
            x2 = Math.Round(x2);
            y2 = Math.Round(y2);
            z2 = Math.Round(z2);

            // The int cast can overflow for coordinates beyond about 2,147,483 units, because they
            // are scaled by 1000 first.
            int ix = (int)x2;
            int iy = (int)y2;
            int iz = (int)z2;

            // The result is a multiple of 0.001f, so it may not be exactly the decimal value.
            // Multiplying by 0.001f keeps it repeatable across clients.
            pos.x = ix * 0.001f;
            pos.y = iy * 0.001f;
            pos.z = iz * 0.001f;
        }

        /// <summary>
        /// Rounds each quaternion component to 0.001 the same way positions are rounded. The result
        /// is not renormalised, so its length can drift slightly from 1.
        /// </summary>
        public static void filterQuaternionInSyncMode(ref Quaternion q)
        {
            if (!ApplicationControllerCenter.getInstance().battleApplicationController().isSyncKeyMode())
                return;

            // A unit quaternion's components lie between -1 and 1, so the scaled values stay
            // within ±1,000 and the int casts cannot overflow.
            float x = q.x * 1000;
            float y = q.y * 1000;
            float z = q.z * 1000;
            float w = q.w * 1000;

            double x2 = x;
            double y2 = y;
            double z2 = z;
            double w2 = w;

            x2 = Math.Round(x2);
            y2 = Math.Round(y2);
            z2 = Math.Round(z2);
            w2 = Math.Round(w2);

            // The same steps as filterPositionInSyncMode are applied to all four components.
            int ix = (int)x2;
            int iy = (int)y2;
            int iz = (int)z2;
            int iw = (int)w2;

            // Example: w of 0.70710677 becomes 707.10677, rounds to 707 and is stored as 0.707.
            q.x = ix * 0.001f;
            q.y = iy * 0.001f;
            q.z = iz * 0.001f;
            q.w = iw * 0.001f;
        }

        /// <summary>
        /// Same 0.001 quantisation as filterPositionInSyncMode, but it runs whatever the sync mode.
        /// Example: 0.0005 becomes 0.5, rounds to 0 and returns 0.
        /// </summary>
        public static float roundFloat(float num)
        {
            // Unlike the filters, there is no sync-mode check, so it always quantises.
            float val = num * 1000;
            double val2 = val;
            val2 = Math.Round(val2);
            // The int cast limits this to values whose scaled form fits in an int, so magnitudes
            // up to about 2,147,483.
            int ival = (int)(val2);
            float val3 = ival * 0.001f;
            return val3;
        }

        /// <summary>
        /// Halves round to even, so 0.5 gives 0 and 1.5 gives 2.
        /// </summary>
        public static int roundToInt(float num)
        {
            // Widened to double so the double overload of Math.Round is used.
            double val2 = num;
            val2 = Math.Round(val2);
            // Negative halves also go to even. Example: -2.5 gives -2 and -3.5 gives -4.
            int ival = (int)(val2);
            return ival;
        }

        // 预设名
        public const string ELITE_WIPE_RESULT_PF_NAME = "EliteWipeResultPF";
        /// <summary>
        /// These are const, so the compiler copies their values into each place that uses them.
        /// </summary>
        public const string SECRET_EXTRA_PF_NAME = "SecretExtraPF";
        public const string TEAM_WINDOW_PF_NAME = "TeamWindowPF";
    }
}
