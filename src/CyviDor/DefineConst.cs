// Project class (written from its caller updater): run-mode and memory-level values the resource updater compares against GameCommonInfo.
namespace CyviDor
{
    public class DefineConst
    {
        /// <summary>
        /// GameCommonInfo.GameRunMode of a normal build (its default 0); the test-file mode of
        /// GameConstant.GameRunMode takes the test version URL instead.
        /// </summary>
        public enum GameRunMode
        {
            RunMode_Normal_Version = 0,
        }

        /// <summary>
        /// Memory tiers on GameCommonInfo.MachineLevel: low-end is LOW and below, as
        /// PlayerApplicationController's cache sizes take it.
        /// </summary>
        public enum MemoryLevel
        {
            Level_LowEnd = GameCommonInfo.MachineLevel.LOW,
        }
    }
}
