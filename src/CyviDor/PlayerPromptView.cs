// Game class missing from the sources: prompt types shown over the player (the "prompt_<type>" objects).
namespace CyviDor
{
    public class PlayerPromptView
    {
        /// <summary>
        /// The plain prompt, the same type as NPCConfigData.PROMPT_TASK_COMMON.
        /// </summary>
        public const int PROMPT_TYPE_NORMAL = 1;

        public const int PROMPT_TYPE_LEAGUE = 7;
    }
}
