// Game class missing from the sources: text table ids of the small game and campus texts.
namespace CyviDor
{
    public class LanguageArgs
    {
        public const int CAMPUS_COUNT_ACTIVITY = 2734;

        public const int CHAT__ACTIVITY_END = 2735;

        public const int COPY_TEAM_INVITE_SENDED = 2736;

        public const int IVITE_SMALL_GAME = 2737;

        public const int NO_MORE_IN_CAMPUS = 2738;

        public const int SMALLGAME_DISMISSTEAM = 2739;

        public const int TEAM_CANT_JOIN = 2740;
    }
}
