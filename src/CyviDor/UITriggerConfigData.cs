/*
 * Parses one UI trigger row from an XML element in its constructor. It reads a trigger id,
 * optional start and end conditions as key/value pairs, a res_type record of up to seven
 * positional parts, show and hide flags, and text, notification, image and audio strings, all
 * exposed through getters. An empty attribute leaves its field at the default.
 */
namespace CyviDor
{
    using System;
    using System.Security;

    public class UITriggerConfigData : BaseXmlConfigData
    {
        /// <summary>
        /// Named codes; the constructor stores the start, end and res_type keys as read and does
        /// not compare them with these.
        /// </summary>
        public const int END_COND_TIME = 1;
        public const int TRIGGER_RES_BLACK = 1;
        public const int TRIGGER_RES_BLACK_BORDER = 3;
        public const int TRIGGER_RES_HEAD = 4;
        public const int TRIGGER_RES_SUBTITLE = 2;
        private int m_triggerId;
        /// <summary>
        /// Left at their default when the start or end attribute is empty.
        /// </summary>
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
            string startCond = ConfigDataUtility.getXmlAttribute(xmlObj, "start");
            if (!string.IsNullOrEmpty(startCond))
            {
                startCond = startCond.Trim();
                string[] startParts = startCond.Split(new char[] { '|' });
                if ((startParts != null) && (startParts.Length > 0))
                {
                    // A start key of 0 or less leaves the start condition at its default, so such
                    // rows have no start condition; a positive key requires a "key|value" pair, or
                    // startParts[1] throws.
                    int key = int.Parse(startParts[0]);
                    if (key > 0)
                    {
                        this.m_startCondition = new KeyValuePair();
                        this.m_startCondition.key = key;
                        this.m_startCondition.value = int.Parse(startParts[1]);
                    }
                }
            }
            string endCond = ConfigDataUtility.getXmlAttribute(xmlObj, "end");
            if (!string.IsNullOrEmpty(endCond))
            {
                endCond = endCond.Trim();
                string[] endParts = endCond.Split(new char[] { '|' });
                // Unlike start, any end key is stored, including 0 or a negative key. The value
                // must follow a '|': "1|5" gives key 1 and value 5, and a value without '|' makes
                // endParts[1] throw.
                if ((endParts != null) && (endParts.Length > 0))
                {
                    this.m_endCondition = new KeyValuePair();
                    this.m_endCondition.key = int.Parse(endParts[0]);
                    this.m_endCondition.value = int.Parse(endParts[1]);
                }
            }
            string resType = ConfigDataUtility.getXmlAttribute(xmlObj, "res_type");
            if (!string.IsNullOrEmpty(resType))
            {
                // res_type has the form "key|int1|int2|int3|str1|str2|int4": "2|10|20" sets key 2,
                // intValue1 10 and intValue2 20 and leaves the rest at defaults. Parts after the
                // seventh are ignored. Numeric positions throw if they are not integers, while the
                // fifth and sixth parts are kept as raw strings.
                string[] resParts = resType.Split(new char[] { '|' });
                if ((resParts != null) && (resParts.Length > 0))
                {
                    this.m_resType = new UITriggerVO();
                    this.m_resType.key = int.Parse(resParts[0]);
                    if (resParts.Length > 1)
                    {
                        this.m_resType.intValue1 = int.Parse(resParts[1]);
                    }
                    if (resParts.Length > 2)
                    {
                        this.m_resType.intValue2 = int.Parse(resParts[2]);
                    }
                    if (resParts.Length > 3)
                    {
                        this.m_resType.intValue3 = int.Parse(resParts[3]);
                    }
                    if (resParts.Length > 4)
                    {
                        this.m_resType.stringValue1 = resParts[4];
                    }
                    if (resParts.Length > 5)
                    {
                        this.m_resType.stringValue2 = resParts[5];
                    }
                    if (resParts.Length > 6)
                    {
                        // The seventh part fills intValue4 rather than a string, so integer and
                        // string slots alternate by position, not by field name.
                        this.m_resType.intValue4 = int.Parse(resParts[6]);
                    }
                }
            }
            // text, noti and audio are stored as read, without trimming.
            this.m_text = ConfigDataUtility.getXmlAttribute(xmlObj, "text");
            string showUI = ConfigDataUtility.getXmlAttribute(xmlObj, "show_ui");
            if (!string.IsNullOrEmpty(showUI))
            {
                // Only 1 turns the flag on; 0 or any other integer leaves it false, and a
                // non-numeric value makes int.Parse throw.
                this.m_showUI = int.Parse(showUI) == 1;
            }
            string hideUI = ConfigDataUtility.getXmlAttribute(xmlObj, "hide_ui");
            if (!string.IsNullOrEmpty(hideUI))
            {
                // hide_ui is read independently of show_ui, so a row may set both.
                this.m_hideUI = int.Parse(hideUI) == 1;
            }
            this.m_noti = ConfigDataUtility.getXmlAttribute(xmlObj, "noti");
            string image = ConfigDataUtility.getXmlAttribute(xmlObj, "image");
            if (!string.IsNullOrEmpty(image))
            {
                // Needs atlas|sprite, as in the guide step table; a value with no '|' throws on
                // imageParts[1].
                string[] imageParts = image.Split(new char[] { '|' });
                this.m_atlas = imageParts[0];
                this.m_sprite = imageParts[1];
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

        /// <summary>
        /// Check for the default before use, since rows with a missing or non-positive start key
        /// never get a pair.
        /// </summary>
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
