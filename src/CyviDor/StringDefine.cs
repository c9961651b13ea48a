// Project class (written from its callers): sprite-name prefix of attribute icons ("attr_" + attribute key, as FloatPromptView builds it).
namespace CyviDor
{
    public class StringDefine
    {
        public const string attr = "attr_";
    }
}
