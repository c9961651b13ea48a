/*
 * Takes missiles through addMissile; a missile system receives an agent through setLoopAgent.
 */
using UnityEngine;

namespace CyviDor
{
    public interface IMissileLoopAgent
    {
        void addMissile(IMissile missile);
    }
}
