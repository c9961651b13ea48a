/*
 * Builds a config record from one XML element. The constructor reads the "id" attribute into the
 * string id and, when hasID allows, converts it to the integer id. Subclasses fill their own
 * fields in initData, which the constructor does not call, so callers must call it after
 * construction.
 */
using UnityEngine;
using System.Security;

namespace CyviDor
{
    public class BaseXmlConfigData : BaseConfigData
    {
        public string m_pszID;
        public BaseXmlConfigData(SecurityElement xmlObj)
        {
            if (xmlObj != null)
            {
                m_pszID = xmlObj.Attribute("id");

                // hasID is virtual, and the override runs even inside this base constructor, so
                // BaseXmlRootConfigData skips the numeric conversion and keeps id 0.
                if (hasID())
                {
                    int value = 0;
                    if (int.TryParse(m_pszID, out value))
                    {
                        m_id = value;
                    }
                    else if (m_pszID.Contains("0x"))
                    {
                        // Text that is not decimal but contains "0x" is read as base 16, which
                        // accepts the prefix: "0x1F" gives 31, while "12" already became 12 above.
                        m_id = System.Convert.ToInt32(m_pszID, 16);
                    }
                    else
                    {
                        // Any other text leaves the id at 0 and logs an error naming the element
                        // tag and the raw id, or a fixed placeholder when the id is empty.
                        Debug.LogError(string.Format("{0}����ID����ʧ�ܣ�{1}", xmlObj.Tag, string.IsNullOrEmpty(m_pszID) ? "���ַ���" : m_pszID));
                    }
                }
            }
        }

        public override string getStringID()
        {
            return m_pszID;
        }

        public virtual void initData(SecurityElement xmlObj)
        {

        }
    }
}
