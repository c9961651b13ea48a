/*
 * Keeps an in-memory element tree that renders itself as tab-indented XML text. Each element holds
 * a name, an attribute map, ordered children and a depth. AppendChild and SetLevel push that depth
 * down the subtree, and ToString uses it to put one tab per level before each opening and closing
 * tag. Typed SetAttribute overloads turn values into strings before storing them.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Eltania
{
    public class XmlElement
    {
        private string m_sName;
        private Dictionary<string, string> m_dAttributes;
        private List<XmlElement> m_lChildren;
        /// <summary>
        /// Nesting depth, used only for indentation. It is 0 until the element is appended
        /// somewhere.
        /// </summary>
        private int m_nLevel;

        public XmlElement(string name)
        {
            this.m_sName = name;
            this.m_dAttributes = new Dictionary<string, string>();
            this.m_lChildren = new List<XmlElement>();
        }

        public void SetAttribute(string attr, string val)
        {
            // Setting an existing attribute replaces its value, so a name never appears twice in
            // the output.
            if(this.m_dAttributes.ContainsKey(attr))
            {
                this.m_dAttributes[attr] = val;
            }
            else
            {
                this.m_dAttributes.Add(attr, val);
            }
        }

        /// <summary>
        /// Recursive. For example, SetLevel(1) on an element with a child that has a grandchild
        /// gives depths 1, 2 and 3.
        /// </summary>
        public void SetLevel(int nLevel)
        {
            this.m_nLevel = nLevel;
            int cLevel = this.m_nLevel + 1;
            int count = this.m_lChildren.Count;
            for (int i = 0; i < count; i++)
            {
                this.m_lChildren[i].SetLevel(cLevel);
            }
        }

        public void SetAttribute(string attr, int val)
        {
            this.SetAttribute(attr, val.ToString());
        }

        public void SetAttribute(string attr, float val)
        {
            // float.ToString uses the current culture, so the decimal separator in the output can
            // differ between machines.
            this.SetAttribute(attr, val.ToString());
        }

        public void SetAttribute(string attr, bool val)
        {
            // Booleans are stored as "1" or "0", not "true" or "false".
            this.SetAttribute(attr, val ? "1" : "0");
        }

        public void AppendChild(XmlElement ele)
        {
            if(null != ele)
            {
                this.m_lChildren.Add(ele);
                // The child's depth comes from the parent's depth at the time of appending. If the
                // parent is later appended elsewhere, that parent's SetLevel recomputes it.
                ele.SetLevel(this.m_nLevel + 1);
            }
        }

        public int getChildCount()
        {
            return this.m_lChildren.Count;
        }

        public override string ToString()
        {
            StringBuilder strB = new StringBuilder();
            this.buildTab(strB);
            strB.AppendFormat("<{0}", this.m_sName);

            foreach (KeyValuePair<string, string> kv in this.m_dAttributes)
            {
                strB.AppendFormat(" {0}=\"{1}\"", kv.Key, kv.Value);
            }
            int childCount = this.m_lChildren.Count;
            // Childless elements close themselves, for example <b x="1"/>.
            if (0 == childCount)
            {
                strB.AppendFormat("/>");
            }
            else
            { 
                strB.AppendFormat(">");
                // Each child starts on its own line and adds its own tabs through its ToString.
                // For example, root "a" at level 0 with one childless child "b" gives "<a>",
                // "\t<b/>", "</a>" on three lines.
                for (int i = 0; i < childCount; i++)
                {
                    strB.AppendFormat(Environment.NewLine);

                    strB.Append(this.m_lChildren[i].ToString());
                }
                strB.AppendFormat(Environment.NewLine);
                // Indents the closing tag to line up with the opening tag.
                buildTab(strB);
                strB.AppendFormat("</{0}>", this.m_sName);
            }
            return strB.ToString();
        }

        private void buildTab(StringBuilder strB)
        {
            for(int i = 0; i < this.m_nLevel; i++)
            {
                strB.Append("\t");
            }
        }
    }
}
