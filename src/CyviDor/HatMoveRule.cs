/*
 * Plain data record of a hat move: source index, target index and updown value.
 */
namespace CyviDor
{
    class HatMoveRule
    {
        public int fromIndex;
        public int toIndex;
        public int updown;

        public HatMoveRule()
        {
            
        }
    }
}
