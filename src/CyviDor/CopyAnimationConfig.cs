/*
 * Extends the copy config with a list of animation names from the animations attribute. initData
 * runs the BaseCopyConfigData parsing first, then clears the list and refills it, so a repeated
 * call does not append duplicates.
 */
using System.Collections.Generic;
using System.Security;

namespace CyviDor
{
    public class CopyAnimationConfig : BaseCopyConfigData
    {
        public List<string> m_lCopyAnimations;

        public CopyAnimationConfig(SecurityElement xmlObj)
            : base(xmlObj)
        {
            m_lCopyAnimations = new List<string>();
        }

        public override void initData(SecurityElement xmlObj)
        {
            base.initData(xmlObj);
            m_lCopyAnimations.Clear();
            ConfigDataUtility.parseMultiValue(xmlObj.Attribute("animations"), ref m_lCopyAnimations);
        }
    }
}
