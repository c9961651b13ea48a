/*
 * Builds one UI animation step from an XML element: initData fills every field from that element's
 * attributes, and the getters then hand those values back unchanged. Scalar values are parsed
 * right away, while "stepNoti" and "stepAudio" become string lists split on ','. The getters
 * return the stored lists themselves rather than copies, so every caller of a given instance
 * shares them.
 */
using System.Security;
using System.Security.Permissions;

using System;
using System.Collections.Generic;
using System.Globalization;

namespace CyviDor
{
    /// <summary>
    /// One UI animation step, with its ordering key, delay, queue, language IDs, sounds and
    /// notifications.
    /// </summary>
    public class UITweenerConfigData : BaseXmlConfigData
    {
        /// <summary>
        /// These initializers only hold until initData runs, which overwrites every field with
        /// attribute values.
        /// </summary>
        private string m_key = string.Empty;

        /// <summary>
        /// Stays -1 only if initData has not run; otherwise it holds the parsed "type" attribute.
        /// </summary>
        private int m_type = -1;

        private int m_index;

        private float m_delay;

        private string m_queue = string.Empty;

        private int m_lanName;

        private int m_lanHelp;

        private string m_startAudio = string.Empty;

        private string m_startNoti = string.Empty;

        private string m_endNoti = string.Empty;

        private List<string> m_stepNoti;

        private List<string> m_stepAudio;

        public UITweenerConfigData(SecurityElement xmlObj)
            : base(xmlObj)
        {
        }

        public override void initData(SecurityElement xmlObj)
        {
            // "id", "type" and "index" go through int.Parse, so a missing or non-numeric attribute
            // throws and this row fails to load.
            this.m_id = int.Parse(xmlObj.Attribute("id"));
            this.m_key = xmlObj.Attribute("key");
            this.m_type = int.Parse(xmlObj.Attribute("type"));
            this.m_index = int.Parse(xmlObj.Attribute("index"));
            // "delay" is parsed with the invariant culture, so its decimal separator is '.'.
            this.m_delay = float.Parse(xmlObj.Attribute("delay"), CultureInfo.InvariantCulture);
            this.m_queue = xmlObj.Attribute("queue");
            // Language IDs are read through the utility helper instead of int.Parse, unlike type
            // and index just above.
            this.m_lanName = ConfigDataUtility.getIntXmlAttribute(xmlObj, "lanName");
            this.m_lanHelp = ConfigDataUtility.getIntXmlAttribute(xmlObj, "lanHelp");
            // These texts are stored as read. SecurityElement.Attribute returns null for an absent
            // attribute, so that null replaces the empty-string initializer.
            this.m_startAudio = xmlObj.Attribute("startAudio");
            this.m_startNoti = xmlObj.Attribute("startNoti");
            this.m_endNoti = xmlObj.Attribute("endNoti");
            this.m_stepNoti = new List<string>();
            // "stepNoti" and "stepAudio" are ','-separated lists. An absent or empty attribute
            // leaves an empty list, and an empty entry such as in "a,,b" is kept as an empty
            // string so positions still line up.
            string attrText = xmlObj.Attribute("stepNoti");
            if (!string.IsNullOrEmpty(attrText))
            {
                // Entries are not trimmed, so "a, b" yields "a" and " b" with its leading space.
                string[] notiNames = attrText.Split(new char[]
                {
                    ','
                });
                if (notiNames != null && notiNames.Length > 0)
                {
                    int notiCount = notiNames.Length;
                    for (int i = 0; i < notiCount; i++)
                    {
                        this.m_stepNoti.Add(notiNames[i]);
                    }
                }
            }
            // The audio list is built separately from the notification list, and nothing checks
            // that the two have the same length.
            this.m_stepAudio = new List<string>();
            attrText = xmlObj.Attribute("stepAudio");
            if (!string.IsNullOrEmpty(attrText))
            {
                string[] audioNames = attrText.Split(new char[]
                {
                    ','
                });
                if (audioNames != null && audioNames.Length > 0)
                {
                    int audioCount = audioNames.Length;
                    for (int j = 0; j < audioCount; j++)
                    {
                        this.m_stepAudio.Add(audioNames[j]);
                    }
                }
            }
        }

        public string getKey()
        {
            return this.m_key;
        }

        public int getType()
        {
            return this.m_type;
        }

        public int getIndex()
        {
            return this.m_index;
        }

        public float getDelay()
        {
            return this.m_delay;
        }

        public string getQueue()
        {
            return this.m_queue;
        }

        public int getLanName()
        {
            return this.m_lanName;
        }

        public int getLanHelp()
        {
            return this.m_lanHelp;
        }

        public string getStartAudio()
        {
            return this.m_startAudio;
        }

        public string getStartNotification()
        {
            return this.m_startNoti;
        }

        public string getEndNotification()
        {
            return this.m_endNoti;
        }

        /// <summary>
        /// Returns the stored list itself, so a caller's Add or Remove changes this config for
        /// every other caller.
        /// </summary>
        public List<string> getStepNotifications()
        {
            return this.m_stepNoti;
        }

        public List<string> getStepAudios()
        {
            return this.m_stepAudio;
        }
    }
}
