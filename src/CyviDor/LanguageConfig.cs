/*
 * Resolves display text from config table 13 by int or string key and fills in placeholders with
 * string.Format, through one lazily created shared instance. Both getCommonString overloads look
 * the row up in ConfigDataManagerCenter and pass its value to getStringFormatValue. A missing row
 * gives an empty string. The static ints name text ids that callers pass as keys.
 */
namespace CyviDor
{
    public class LanguageConfig
    {
        /// <summary>
        /// These are static fields, not constants, so they can be reassigned at run time; TV_0 has
        /// no initializer and starts at 0.
        /// </summary>
        public static int TV_0;

        public static int TV_1 = 1;

        public static int TV_2 = 2;

        private static LanguageConfig ms_singleton;

        public static LanguageConfig instance
        {
            get
            {
                // Created on first access, with no locking.
                if (ms_singleton == null)
                {
                    ms_singleton = new LanguageConfig();
                }
                return ms_singleton;
            }
        }

        //配置表格式化
        public string getStringFormatValue(string value, params object[] paramName)
        {
            string parseValue = value;
            // With no arguments, the text is returned untouched, so any braces in it stay literal.
            if (paramName.Length > 0)
            {
                try
                {
                    parseValue = string.Format(value, paramName);
                }
                catch (System.Exception)
                {
                    // When the placeholders do not match the arguments, the unformatted text is
                    // returned, and the mismatch is logged only when DebugInfo.DEBUG is set.
                    if (DebugInfo.DEBUG) DebugInfo.LogError(string.Format("{0} 需要的参数不匹配", value));
                }
            }
            return parseValue;
        }
        //获取文字表内容
        public string getCommonString(int key, params object[] paramName)
        {
            // The "as" cast gives null for a missing row or for a row of another type, and either
            // case returns "".
            LanguageConfigData temp = ConfigDataManagerCenter.getInstance().getData(13, key) as LanguageConfigData;
            if (temp != null)
            {
                return getStringFormatValue(temp.getValue(), paramName);
            }
            return string.Empty;
        }

        // Text rows looked up by a string key (LingQiView's "app.dataText.*" keys); as with int keys, a key
        // with no row gives "".
        public string getCommonString(string key, params object[] paramName)
        {
            LanguageConfigData temp = ConfigDataManagerCenter.getInstance().getStrData(13, key) as LanguageConfigData;
            if (temp != null)
            {
                return getStringFormatValue(temp.getValue(), paramName);
            }
            return string.Empty;
        }

        // Text table ids named by callers.
        public static int LIVE_CLIENT_NOTI_FIRST = 2720;

        public static int TYPE_RANK_NAME = 2721;

        public static int TYPE_RANK_BOSS_QUICKLY = 2722;

        public static int COMMON_ID_08 = 2723;

        public static int ERROR_MSG_2447 = 2447;

        public static int ERROR_MSG_2448 = 2448;

        public static int ERROR_MSG_2449 = 2449;

        public static int ERROR_MSG_2450 = 2450;

        public class HtmlKeys
        {
            public static int LoopPayDesc = 2724;

            public static int LoopPayDesc2 = 2725;
        }

    }

}
