// Project class (written from its caller BaseMoveStateController): the carrier types RoleData's carrier settings take.
namespace CyviDor
{
    /// <summary>
    /// RoleData.getCarrierAccTime and its siblings read 2 as the boat, 3 as the car and 4 as the
    /// airship.
    /// </summary>
    public class CarrierInfo
    {
        public const int NORMAL_BOAT = 2;
        public const int NORMAL_RIDE = 3;
    }
}
