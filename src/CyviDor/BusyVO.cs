/*
 * Plain record of a busy message's id, index, elapsed time, dirty flag and statistics value.
 */
using UnityEngine;
namespace CyviDor
{
    public class BusyVO
    {
        public int busyMsgId;
        public int busyMsgIndex;
        public float busyDeltaTime;
        public bool dirty;
        public int sendStatistics;
    }
}
