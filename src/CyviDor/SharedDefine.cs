// Project class (written from its callers): keys of the client system settings that hold the weekday a popup was last shown (the notice 8, as NoticeView reads it, and the popup image 9).
namespace CyviDor
{
    public class SharedDefine
    {
        public enum PLAYER_SYS_SET
        {
            XMLNoticeShow = 8,
            ImageMsgShow = 9,
        }
    }
}
