// Project class (written from its caller SGamePlayer): the kinds of action effects SPlayerSprite.removeActionEffects drops.
namespace CyviDor
{
    public class SActionEffect
    {
        /// <summary>
        /// The type of the frame sounds an action starts; SPlayerSprite itself drops type 1 when
        /// the behaviour changes and type 3 when the state changes.
        /// </summary>
        public enum eActionEffect
        {
            ActionEffect_Do_Behavior = 1,
            ActionEffect_Move = 2,
        }
    }
}
