// Project enum (written from its caller PlayerWithTerrainMediator): the params a synced trigger hands to its completion callback.
namespace CyviDor
{
    public enum EntityMove_Param
    {
        PARAM_SYNC_PVP_BATTLE_TYPE = 1,
    }
}
