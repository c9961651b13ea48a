/*
 * Parses an XML string with Mono's SecurityParser and walks the resulting SecurityElement tree
 * depth-first, calling a callback for matching elements. The public overloads return false for a
 * null parser, empty xml, an empty nodeName or a parse failure. Otherwise they return true after
 * the walk, even if nothing matched. Only descendants of the root element are passed to the
 * callback, never the root itself.
 */
using System;
using UnityEngine;
using System.Security;
using Mono.Xml;

namespace Eltania
{
    public class XmlReader
    {
        /// <summary>
        /// The callback receives the tag name, the element and the param given to ReadXmlNodes,
        /// passed on unchanged.
        /// </summary>
        public delegate void XmlNodesParserDelegate(string nodeName, SecurityElement xmlElement, object param = null);
        public XmlReader()
        {
        }

        public static bool ReadXmlNodes(string xml, XmlNodesParserDelegate parser, object param = null)
        {
            if (null == parser)
            {
                return false;
            }
            if (string.IsNullOrEmpty(xml))
            {
                return false;
            }
            SecurityElement xmlElement = GetXmlElement(xml);

            if (null == xmlElement)
            {
                return false;
            }
            // An empty nodeName makes every descendant match.
            ReadXmlNodes(xmlElement, string.Empty, parser, param);

            return true;
        }

        public static bool ReadXmlNodes(string xml, string nodeName, XmlNodesParserDelegate parser, object param = null)
        {
            if (null == parser)
            {
                return false;
            }
            if (string.IsNullOrEmpty(xml))
            {
                return false;
            }
            if (string.IsNullOrEmpty(nodeName))
            {
                return false;
            }
            SecurityElement xmlElement = GetXmlElement(xml);

            if (null == xmlElement)
            {
                return false;
            }
            ReadXmlNodes(xmlElement, nodeName, parser, param);

            return true;
        }

        protected static SecurityElement GetXmlElement(string xml)
        {
            SecurityParser xmlParser;
            xmlParser = new SecurityParser();
            // Any exception from LoadXml becomes null, so the public overloads return false
            // instead of throwing.
            try
            {
                xmlParser.LoadXml(xml);
            }
            catch
            {
                return null;
            }

            return xmlParser.ToXml();
        }

        protected static void ReadXmlNodes(SecurityElement nodeElement, string nodeName, XmlNodesParserDelegate parser, object param = null)
        {
            if (null == nodeElement.Children)
            {
                return;
            }
            SecurityElement childEle = null;
            int count = nodeElement.Children.Count;
            for (int i = 0; i < count; i++)
            {
                childEle = (SecurityElement)nodeElement.Children[i];
                if (!string.IsNullOrEmpty(nodeName))
                {
                    // The tag match uses string.Equals, which is ordinal and case-sensitive.
                    if (nodeName.Equals(childEle.Tag))
                    {
                        parser(nodeName, childEle, param);
                    }
                }
                else 
                {
                    parser(childEle.Tag, childEle, param);
                }

                // The walk also descends into children of matched elements. Nested elements with
                // the same tag are each reported, a parent before its descendants.
                if (null != childEle.Children && 0 < childEle.Children.Count)
                {
                    ReadXmlNodes(childEle, nodeName, parser, param);
                }
            }
        }
    }
}
