/*
 * Two separate sets of integer state codes, each numbered upward from zero.
 */
using UnityEngine;


namespace CyviDor
{
    public class AwardStateTypeDefine
    {
        public const int CAN_NOT_GAIN = 0;
        public const int CAN_GAIN = 1;
        public const int GAIN = 2;
        public const int OUT_DATE = 3;
    }
    
    /// <summary>
    /// These values overlap the award codes, so a bare number only has meaning together with its
    /// set.
    /// </summary>
    public class StateTypeDefine
    {
        public const int NOT_OPEN = 0;
        public const int OPEN = 1;
        public const int FINISH = 2;
    }
}
