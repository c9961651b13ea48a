/*
 * Grade record. initData reads an open score minimum and maximum with int.Parse, which throws if
 * either is missing, and a display name from "grade_name".
 */
using System.Security;

namespace CyviDor
{
    public class CampusGradeConfigData : BaseXmlConfigData
    {

        public CampusGradeConfigData(SecurityElement xmlobj) : base(xmlobj)
        {
        }

        private int openScoreMin;
        private int openScoreMax;
        private string name;

        public override void initData(SecurityElement xmlObj)
        {
            openScoreMin = int.Parse(xmlObj.Attribute("openscore_min"));
            openScoreMax = int.Parse(xmlObj.Attribute("openscore_max"));
            name = xmlObj.Attribute("grade_name");
        }

        public int getOpenScoreMin()
        {
            return openScoreMin;
        }

        public int getOpenScoreMax()
        {
            return openScoreMax;
        }

        public string getName()
        {
            return name;
        }
    }
}
