// Project class (written from its callers): UI trigger ids (UITriggerConfigData trigger id) the login window plays.
namespace CyviDor
{
    public class GuideTriggerDefine
    {
        public enum Type
        {
            FirstSceneFirstPlay = 1,
            RecoverFromLogin = 2,
        }
    }
}
