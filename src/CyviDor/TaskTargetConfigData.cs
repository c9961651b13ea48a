/*
 * Holds one task-target definition read from an XML element. initData parses the ID, an optional
 * path ID, two integer params, drop, type and NPC talk codes, and the NPC pop-up, talk, title,
 * button and audio text into fields, and the getters return them. The static helpers classify a
 * target type code, and getTargetNeedCount gives the required count from the second param. A
 * separate script parameter is set only through setScriptParam and is never touched by initData.
 */
using System.Security;
using System.Security.Permissions;

using System;

namespace CyviDor
{
    public class TaskTargetConfigData : BaseXmlConfigData
    {
        public static int NPC_CAIJI = 1;

        public static int NPC_SUBMIT_CAIJI = 2;

        public static int NPC_CLEAN = 3;

        public static int NPC_JUST_TALK = 6;

        public static int NPC_USE_MAGIC = 10;

        public static int TYPE_KILL_MONSTER = 1;

        public static int TYPE_PASS_WORD = 2;

        public static int TYPE_REACH_LEVEL = 3;

        public static int TYPE_COLLECT_ITEM_ID = 4;

        public static int TYPE_PASS_COPY = 5;

        public static int TYPE_UP_SKILL = 6;

        public static int TYPE_USE_ITEM = 7;

        public static int TYPE_CAMPUS_GAME = 8;

        public static int TYPE_PK_MATCH_COUNT = 9;

        public static int TYPE_WANTED_TASK = 10;

        public static int TYPE_EXPEDITION = 11;

        public static int TYPE_DAILY_TASK = 12;

        public static int TYPE_BUY_ENERGY = 13;

        public static int TYPE_BUY_COIN_NORMAL = 14;

        public static int TYPE_GANG_BUSINESS = 15;

        public static int TYPE_GANG_DONATE = 16;

        public static int TYPE_COPY_WIPE = 17;

        public static int TYPE_COPY_TYPE = 18;

        public static int TYPE_LOGIN = 70;

        public static int TYPE_RECHARGE = 71;

        public static int TYPE_CARD_GAIN = 72;

        public static int TYPE_SHIP = 56;

        public static int TYPE_ROB_SHIP = 57;

        public static int TYPE_ASSIT_SHIP = 58;

        public static int TYPE_GANG_TASK = 100;

        public static int TYPE_LS_COUNT = 102;

        public static int TYPE_LS_RANK = 104;

        public static int TYPE_LS_LEVEL = 103;

        public static int TYPE_PVP = 114;

        private int m_type;

        private int m_pathID;

        private int m_param1;

        private int m_param2;

        private int m_dropID;

        private int m_npcTalkSubType;

        private int m_npcTalkMagicID;

        private string m_npcPopStr;

        private string m_talkStr;

        private string m_titleStr;

        private string m_btnStr;

        private string m_talkEndStr;

        private string m_audioStr;

        private string m_audioEndStr;

        private object m_scriptParam;

        /// <summary>
        /// True only for TYPE_GANG_DONATE (16) and TYPE_GANG_TASK (100). Every other code,
        /// including TYPE_GANG_BUSINESS (15), gives false.
        /// </summary>
        public static bool needJudgeGang(int targetType)
        {
            return targetType == TaskTargetConfigData.TYPE_GANG_DONATE || targetType == TaskTargetConfigData.TYPE_GANG_TASK;
        }

        /// <summary>
        /// Every type except TYPE_REACH_LEVEL (3) returns true, so codes not listed above also
        /// count as needing a path.
        /// </summary>
        public static bool needFindPath(int targetType)
        {
            return targetType != TaskTargetConfigData.TYPE_REACH_LEVEL;
        }

        public TaskTargetConfigData(SecurityElement xmlObj)
            : base(xmlObj)
        {
        }

        public int getNpcTalkSubType()
        {
            return this.m_npcTalkSubType;
        }

        public int getNpcTalkMaigcID()
        {
            return this.m_npcTalkMagicID;
        }

        /// <summary>
        /// Not read from XML: the value stays null until a caller sets it, and initData does not
        /// reset it.
        /// </summary>
        public void setScriptParam(object value)
        {
            this.m_scriptParam = value;
        }

        public object getScriptParam()
        {
            return this.m_scriptParam;
        }

        public override void initData(SecurityElement xmlObj)
        {
            // Apart from pi, each numeric attribute goes straight to int.Parse. A missing or
            // non-numeric id, p1, p2, fd, t, nts or mi throws and leaves the later fields unset.
            this.m_id = int.Parse(xmlObj.Attribute("id"));
            this.m_pathID = 0;
            // The pi attribute is optional: empty text leaves the path ID at 0.
            string text = xmlObj.Attribute("pi");
            if (!text.Equals(string.Empty))
            {
                this.m_pathID = int.Parse(text);
            }
            this.m_param1 = int.Parse(xmlObj.Attribute("p1"));
            this.m_param2 = int.Parse(xmlObj.Attribute("p2"));
            this.m_dropID = int.Parse(xmlObj.Attribute("fd"));
            this.m_type = int.Parse(xmlObj.Attribute("t"));
            this.m_npcPopStr = xmlObj.Attribute("np");
            this.m_talkStr = xmlObj.Attribute("nt");
            this.m_titleStr = xmlObj.Attribute("nti");
            this.m_btnStr = xmlObj.Attribute("nbs");
            this.m_npcTalkSubType = int.Parse(xmlObj.Attribute("nts"));
            this.m_npcTalkMagicID = int.Parse(xmlObj.Attribute("mi"));
            this.m_talkEndStr = xmlObj.Attribute("nte");
            this.m_audioStr = xmlObj.Attribute("na");
            this.m_audioEndStr = xmlObj.Attribute("nae");
        }

        public int getType()
        {
            return this.m_type;
        }

        public string getNpcPop()
        {
            return this.m_npcPopStr;
        }

        public string getNpcTalk()
        {
            return this.m_talkStr;
        }

        public string getTitleStr()
        {
            return this.m_titleStr;
        }

        public string getBtnStr()
        {
            return this.m_btnStr;
        }

        public int getPathID()
        {
            return this.m_pathID;
        }

        public int getParam1()
        {
            return this.m_param1;
        }

        public int getParam2()
        {
            return this.m_param2;
        }

        /// <summary>
        /// Each branch returns p2, so the need count is p2 whatever the type, and p1 never affects
        /// it. Example: p1=2001 with p2=5 returns 5 for a kill-monster target and for any other
        /// type alike.
        /// </summary>
        public int getTargetNeedCount()
        {
            int result = this.getParam1();
            int param = this.getParam2();
            int type = this.getType();
            if (type == TaskTargetConfigData.TYPE_KILL_MONSTER)
            {
                return param;
            }
            if (type == TaskTargetConfigData.TYPE_PASS_WORD)
            {
                return param;
            }
            if (type == TaskTargetConfigData.TYPE_REACH_LEVEL)
            {
                return param;
            }
            if (type == TaskTargetConfigData.TYPE_COLLECT_ITEM_ID)
            {
                return param;
            }
            if (type == TaskTargetConfigData.TYPE_PASS_COPY)
            {
                return param;
            }
            return param;
        }

        public int getDropID()
        {
            return this.m_dropID;
        }

        public string getNpcTalkEnd()
        {
            return this.m_talkEndStr;
        }

        public string getNpcAudio()
        {
            return this.m_audioStr;
        }

        public string getNpcAudioEnd()
        {
            return this.m_audioEndStr;
        }
    }
}
