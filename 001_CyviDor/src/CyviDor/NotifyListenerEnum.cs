// Project class (written from its callers): names of PureMVC notifications and mediators, as the callers use them; a name that ApplicationNotificationCenter or WindowMediatorNameDefine already holds takes its value from there, any other one is its own name, as the string literals of the other files are.
namespace CyviDor
{
    public class NotifyListenerEnum
    {
        public const string CD_INFO_NOTI = ApplicationNotificationCenter.CD_INFO_NOTI;
        public const string CHAR_NUM_VALUE_CHANGE = ApplicationNotificationCenter.CHAR_NUM_VALUE_CHANGE;
        public const string CLIENT_START_MAGIC = ApplicationNotificationCenter.CLIENT_START_MAGIC;
        public const string END_CD_COUNT_DONW = ApplicationNotificationCenter.END_CD_COUNT_DONW;
        public const string MAGIC_USE_TIMES_NOTI = ApplicationNotificationCenter.MAGIC_USE_TIMES_NOTI;
        public const string OPEN_GET_COIN = ApplicationNotificationCenter.OPEN_GET_COIN;
        public const string OPEN_MAGIC_BOX_NPC = ApplicationNotificationCenter.OPEN_MAGIC_BOX_NPC;
        public const string OPEN_MAGIC_BY_ID = ApplicationNotificationCenter.OPEN_MAGIC_BY_ID;
        public const string OPEN_MAGIC_BY_VO = ApplicationNotificationCenter.OPEN_MAGIC_BY_VO;
        public const string OPEN_MAGIC_LOCATE_BY_ID = ApplicationNotificationCenter.OPEN_MAGIC_LOCATE_BY_ID;
        public const string ROLE_BUFF_DELETE_NOTI = ApplicationNotificationCenter.ROLE_BUFF_DELETE_NOTI;
        public const string ROLE_BUFF_NOTI = ApplicationNotificationCenter.ROLE_BUFF_NOTI;
        public const string SET_MAGIC_CHUAN_SONG_DATE = ApplicationNotificationCenter.SET_MAGIC_CHUAN_SONG_DATE;
        public const string SKIP_DAY_NOTI = ApplicationNotificationCenter.SKIP_DAY_NOTI;
        public const string TRY_MAGIC_UNLOCK_BOX = ApplicationNotificationCenter.TRY_MAGIC_UNLOCK_BOX;
        public const string TRY_MAGIC_UNLOCK_BOX_FAILED = ApplicationNotificationCenter.TRY_MAGIC_UNLOCK_BOX_FAILED;
        public const string TRY_NPC_TALK_MAGIC = ApplicationNotificationCenter.TRY_NPC_TALK_MAGIC;
        public const string USE_MAGIC_END = ApplicationNotificationCenter.USE_MAGIC_END;
        public const string USE_MAGIC_END_NOTI = ApplicationNotificationCenter.USE_MAGIC_END_NOTI;
    }
}
