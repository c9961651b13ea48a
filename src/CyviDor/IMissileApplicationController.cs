/*
 * Creates and destroys missile systems. The interface has no access modifier, so it is internal to
 * its assembly.
 */
namespace CyviDor
{
    interface IMissileApplicationController
    {
        IMissileSystem createMisslieSystemWithID(RoleData fighterData, int skillID, int id, int groupID, int uniqueID);
        void destroyMissileSystem(IMissileSystem missileSystem);
    }
}
