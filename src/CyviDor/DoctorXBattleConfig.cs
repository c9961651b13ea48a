/*
 * A CopyPartConfigData that adds nothing; its constructor does no work.
 */
using UnityEngine;

namespace CyviDor
{
    public class DoctorXBattleConfig : CopyPartConfigData
    {
        public DoctorXBattleConfig()
        {
            
        }
    }
}
