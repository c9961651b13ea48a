/*
 * Holds a pair of integer levels, "copy_level" and "energy_level", parsed from one XML row with
 * IntUtils.parse and exposed through getters.
 */
using System.Security;

namespace CyviDor
{
    public class CopyXiuXingConfigData : BaseXmlConfigData
    {
        int nCopyLevel;
        int nEnergyLevel;

        public CopyXiuXingConfigData(SecurityElement xmlObj)
            : base(xmlObj)
        {
        }

        /// <summary>
        /// Does not call base.initData. Only these two attributes are read.
        /// </summary>
        public override void initData(SecurityElement xmlObj)
        {
            nCopyLevel = IntUtils.parse(xmlObj.Attribute("copy_level"));
            nEnergyLevel = IntUtils.parse(xmlObj.Attribute("energy_level"));
        }

        public int getCopyLevel()
        {
            return nCopyLevel;
        }

        public int getEnergyLevel()
        {
            return nEnergyLevel;
        }
    }
}
