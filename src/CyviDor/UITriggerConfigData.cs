namespace CyviDor
{
    using System;
    using System.Security;

    /// <summary>
    /// One row of the scripted UI event table: start and end conditions, a resource descriptor and
    /// display text.
    /// </summary>
    public class UITriggerConfigData : BaseXmlConfigData
    {
        public const int END_COND_TIME = 1;
        public const int TRIGGER_RES_BLACK = 1;
        public const int TRIGGER_RES_BLACK_BORDER = 3;
        public const int TRIGGER_RES_HEAD = 4;
        public const int TRIGGER_RES_SUBTITLE = 2;
        private int m_triggerId;
        private KeyValuePair m_startCondition;
        private KeyValuePair m_endCondition;
        private UITriggerVO m_resType;
        private bool m_showUI;
        private bool m_hideUI;
        private string m_npcName = string.Empty;
        private string m_text = string.Empty;
        private string m_noti = string.Empty;
        private string m_atlas = string.Empty;
        private string m_sprite = string.Empty;
        private string m_audio = string.Empty;

        public UITriggerConfigData(SecurityElement xmlObj) : base(xmlObj)
        {
            this.m_id = ConfigDataUtility.getIntXmlAttribute(xmlObj, "id");
            this.m_triggerId = ConfigDataUtility.getIntXmlAttribute(xmlObj, "trigger_id");
            string xmlAttribute = ConfigDataUtility.getXmlAttribute(xmlObj, "start");
            if (!string.IsNullOrEmpty(xmlAttribute))
            {
                xmlAttribute = xmlAttribute.Trim();
                string[] strArray = xmlAttribute.Split(new char[] { '|' });
                if ((strArray != null) && (strArray.Length > 0))
                {
                    // A start key of 0 or less leaves the start condition at its default, so such
                    // rows have no start condition; a positive key requires a "key|value" pair, or
                    // strArray[1] throws.
                    int key = int.Parse(strArray[0]);
                    if (key > 0)
                    {
                        this.m_startCondition = new KeyValuePair();
                        this.m_startCondition.key = key;
                        this.m_startCondition.value = int.Parse(strArray[1]);
                    }
                }
            }
            string text2 = ConfigDataUtility.getXmlAttribute(xmlObj, "end");
            if (!string.IsNullOrEmpty(text2))
            {
                text2 = text2.Trim();
                string[] strArray2 = text2.Split(new char[] { '|' });
                if ((strArray2 != null) && (strArray2.Length > 0))
                {
                    // Unlike the start condition, the end condition is built for any key, and it
                    // always needs both parts; a value with no '|' throws.
                    this.m_endCondition = new KeyValuePair();
                    this.m_endCondition.key = int.Parse(strArray2[0]);
                    this.m_endCondition.value = int.Parse(strArray2[1]);
                }
            }
            string text3 = ConfigDataUtility.getXmlAttribute(xmlObj, "res_type");
            if (!string.IsNullOrEmpty(text3))
            {
                // The res_type format is key|i1|i2|i3|s1|s2|i4; trailing fields may be omitted and
                // keep their defaults, but any field that is present in an int slot must parse.
                string[] strArray3 = text3.Split(new char[] { '|' });
                if ((strArray3 != null) && (strArray3.Length > 0))
                {
                    this.m_resType = new UITriggerVO();
                    this.m_resType.key = int.Parse(strArray3[0]);
                    if (strArray3.Length > 1)
                    {
                        this.m_resType.intValue1 = int.Parse(strArray3[1]);
                    }
                    if (strArray3.Length > 2)
                    {
                        this.m_resType.intValue2 = int.Parse(strArray3[2]);
                    }
                    if (strArray3.Length > 3)
                    {
                        this.m_resType.intValue3 = int.Parse(strArray3[3]);
                    }
                    if (strArray3.Length > 4)
                    {
                        this.m_resType.stringValue1 = strArray3[4];
                    }
                    if (strArray3.Length > 5)
                    {
                        this.m_resType.stringValue2 = strArray3[5];
                    }
                    if (strArray3.Length > 6)
                    {
                        // The seventh field fills intValue4, not the next number in the sequence,
                        // so the order of the fields in the table must match these index checks.
                        this.m_resType.intValue4 = int.Parse(strArray3[6]);
                    }
                }
            }
            this.m_text = ConfigDataUtility.getXmlAttribute(xmlObj, "text");
            string str4 = ConfigDataUtility.getXmlAttribute(xmlObj, "show_ui");
            if (!string.IsNullOrEmpty(str4))
            {
                // Only 1 counts as true; an empty attribute keeps false, and a non-numeric value
                // throws.
                this.m_showUI = int.Parse(str4) == 1;
            }
            string str5 = ConfigDataUtility.getXmlAttribute(xmlObj, "hide_ui");
            if (!string.IsNullOrEmpty(str5))
            {
                this.m_hideUI = int.Parse(str5) == 1;
            }
            this.m_noti = ConfigDataUtility.getXmlAttribute(xmlObj, "noti");
            string text = ConfigDataUtility.getXmlAttribute(xmlObj, "image");
            if (!string.IsNullOrEmpty(text))
            {
                // Needs atlas|sprite, as in the guide step table; a value with no '|' throws on
                // strArray4[1].
                string[] strArray4 = text.Split(new char[] { '|' });
                this.m_atlas = strArray4[0];
                this.m_sprite = strArray4[1];
            }
            this.m_audio = ConfigDataUtility.getXmlAttribute(xmlObj, "audio");
        }

        public string getAtlas()
        {
            return this.m_atlas;
        }

        public string getAudio()
        {
            return this.m_audio;
        }

        public KeyValuePair getEndCondition()
        {
            return this.m_endCondition;
        }

        public bool getHideUI()
        {
            return this.m_hideUI;
        }

        public string getNoti()
        {
            return this.m_noti;
        }

        public KeyValuePair getStartCondition()
        {
            return this.m_startCondition;
        }

        public UITriggerVO getResType()
        {
            return this.m_resType;
        }

        public bool getShowUI()
        {
            return this.m_showUI;
        }

        public string getSprite()
        {
            return this.m_sprite;
        }

        public string getText()
        {
            return this.m_text;
        }

        public int getTriggerID()
        {
            return this.m_triggerId;
        }
    }
}
