/*
 * Holds one story's first and last talk ids, parsed from start_talk_id and end_talk_id; initData
 * does not set m_id, and a missing attribute makes int.Parse throw.
 */
using System;
using System.Security;
 
namespace CyviDor
{
    public class StoryConfigData : BaseXmlConfigData
    {
        private int mStartTalkId;
        private int mEndTalkId;

        public StoryConfigData(SecurityElement obj):base(obj){
        }

		public override void initData(SecurityElement xmlObj){
			mStartTalkId = int.Parse(xmlObj.Attribute("start_talk_id"));
			mEndTalkId = int.Parse(xmlObj.Attribute("end_talk_id"));
		}

        public int getStartTalkId()
        {
            return mStartTalkId;
        }

        public int getEndTalkId()
        {
            return mEndTalkId;
        }
    }
}
