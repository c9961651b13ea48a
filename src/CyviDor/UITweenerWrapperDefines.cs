// Game class missing from the sources: ids and step indices the tweener queues of the role window use.
namespace CyviDor
{
    public class UITweenerWrapperDefines
    {
        /// <summary>
        /// Static step indices whose end notification carries a parameter.
        /// </summary>
        public enum TweenerQueueStaticStepParams
        {
            ROUND_QUEUE_RELATED_STEP_3 = 3,
            ROUND_QUEUE_RELATED_STEP_5 = 5,
            ROUND_QUEUE_RELATED_STEP_6 = 6,
        }

        /// <summary>
        /// Optional step indices whose notification carries a parameter.
        /// </summary>
        public class TweenerQueueOptionalStepParams
        {
            public const int ROUND_QUEUE_OPTIONAL_PE3 = 3;
            public const int ROUND_QUEUE_OPTIONAL_PE4 = 4;
        }

        /// <summary>
        /// Tweener queue ids in the role window (RolePF).
        /// </summary>
        public enum FairyExpWrapperTweenerID
        {
            ROLE_RANK_UP_SMALL = 6,
            ROLE_RANK_UP = 7,
        }
    }
}
