/*
 * Holds one line of story dialogue: its content text and content type, three icon ids for the
 * left, right and host positions, a sound id and one extra integer parameter.
 */
using System;
using CyviDor;
using System.Security;
 
namespace CyviDor
{
    public class StoryTalkConfigData : BaseXmlConfigData
    {
        private String mContent;
        private int mContentType;
        private int mLeftIconId;
        private int mRightIconId;
        private int mHostIconId;
        private int mSoundId;
        private int mParam0;

        public StoryTalkConfigData(SecurityElement xmlObj):base(xmlObj){
        }

		/// <summary>
		/// All six integer attributes are required, since a missing one reaches Int32.Parse as null
		/// and throws; only content may be absent, which leaves mContent null. m_id is not assigned
		/// here.
		/// </summary>
		public override void initData(SecurityElement xmlObj){
			mContent = xmlObj.Attribute("content");
			mContentType = System.Int32.Parse(xmlObj.Attribute("content_type"));
			mLeftIconId = System.Int32.Parse(xmlObj.Attribute("left_icon_id"));
			mRightIconId = System.Int32.Parse(xmlObj.Attribute("right_icon_id"));
			mHostIconId = System.Int32.Parse(xmlObj.Attribute("host_icon_id"));
			mSoundId = System.Int32.Parse(xmlObj.Attribute("sound_id"));
			mParam0 = System.Int32.Parse(xmlObj.Attribute("param_0"));
		}

        public String getContent(){ return mContent; }
        public int getContentType(){ return mContentType; }
        public int getLeftIconId(){ return mLeftIconId; }
        public int getRightIconId(){ return mRightIconId; }
        public int getHostIconId(){ return mHostIconId; }
        public int getSoundId(){ return mSoundId; }
        public int getParam0(){ return mParam0; }
    }
}
