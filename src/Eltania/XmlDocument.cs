/*
 * Collects top-level elements and writes them to a file as UTF-8 text. AppendChild places each
 * element at indent level 0. Save serializes every element at that moment, so changes made after
 * appending still show up. It joins the elements with newlines, empties the target file and writes
 * the bytes.
 */
using System;
using System.Collections.Generic;
using System.Text;

using System.IO;


namespace Eltania
{
    public class XmlDocument
    {
        private List<XmlElement> m_lElements;

        public XmlDocument()
        {
            this.m_lElements = new List<XmlElement>();
        }

        public XmlElement CreateElement(string name)
        {
            XmlElement aXmlEle = new XmlElement(name);
            return aXmlEle;
        }

        public void AppendChild(XmlElement ele)
        {
            if(null != ele)
            {
                this.m_lElements.Add(ele);
                // Resets this element and its whole subtree to start at depth 0. This holds even
                // if the element was earlier a child of another element, so its text starts with
                // no tabs.
                ele.SetLevel(0);
            }
        }

        public void Save(string filePath)
        {
            int nCount = this.m_lElements.Count;
            string bodyStr;
            if(nCount == 1)
            {
                bodyStr = this.m_lElements[0].ToString();
            }
            else
            {
                StringBuilder strBody = new StringBuilder();
                for (int i = 0; i < nCount; i++)
                {
                    if (i > 0)
                    {
                        strBody.AppendFormat(Environment.NewLine);
                    } 
                    strBody.Append(this.m_lElements[i].ToString());
                }
                bodyStr = strBody.ToString();
            }
            
            // With no elements, the else branch leaves bodyStr empty. The method then returns
            // before opening the file, so an existing file is left untouched.
            if(string.IsNullOrEmpty(bodyStr))
            {
                return;
            }

            FileInfo fileInfo = new FileInfo(filePath);
            FileStream fs = fileInfo.OpenWrite();
            // OpenWrite does not truncate an existing file. Without this, bytes from a longer
            // previous file would remain after the new text.
            fs.SetLength(0);
            // GetBytes writes no byte order mark, so the file starts directly with the first tag.
            byte[] data_ = Encoding.UTF8.GetBytes(bodyStr);
            fs.Write(data_, 0, data_.Length);
            fs.Close();
            fs.Dispose();

        }
    }
}
