/*
 * Integer codes passed to showPopInfo to choose which pop-up info panel appears.
 */
namespace CyviDor
{
    public class PopInfoDefine
    {
        public const int TYPE_STATIC = 1;
        public const int TYPE_ITEM = 2;
        public const int TYPE_GANG_JOB_SET = 3;
        public const int TYPE_ROB_SHIP = 4;
    }
}
