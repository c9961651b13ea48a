// Project enum (written from its caller BoatMoveStateController): the carrier types RoleData's carrier settings take.
namespace CyviDor
{
    /// <summary>
    /// 2 boat, 4 airship (the winged carrier), as RoleData.getCarrierTilt and its siblings read them.
    /// </summary>
    public enum CarrierType
    {
        CARRIER_BOAT = 2,
        CARRIER_WINGFOOT = 4,
    }
}
