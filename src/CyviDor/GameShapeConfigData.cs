/*
 * Shape game settings read in initData with int.Parse: shape count, count seconds, and the
 * "round_txt_secs" value that getRoundSecs returns.
 */
using System.Security;

namespace CyviDor
{
    public class GameShapeConfigData : BaseXmlConfigData
    {
        private int m_shapeNum;
        private int m_countSecs;
        private int m_roundSecs;

        public GameShapeConfigData(SecurityElement xmlobj) : base(xmlobj)
        {
        }

        public override void initData(SecurityElement xmlObj)
        {
            m_shapeNum = int.Parse(xmlObj.Attribute("shape_num"));
            m_countSecs = int.Parse(xmlObj.Attribute("count_secs"));
            m_roundSecs = int.Parse(xmlObj.Attribute("round_txt_secs"));
        }

        public int getShapeNum()
        {
            return m_shapeNum;
        }

        public int getCountSecs()
        {
            return m_countSecs;
        }

        public int getRoundSecs()
        {
            return m_roundSecs;
        }
    }
}
