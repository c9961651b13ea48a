// Project class (written from its callers): the result of a campus small game, as BaseGameMediator sends it (1 won, 0 lost).
namespace CyviDor
{
    public class CyviDorDef
    {
        public const int GAME_RESULT_FAILED = 0;
        public const int GAME_RESULT_SUCCESS = 1;
    }
}
