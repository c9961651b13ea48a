/*
 * Declares the one setter that attaches an ISkillAttackEventReceiver to a sender.
 */
namespace CyviDor
{
    public interface ISkillAttackEventSender
    {
        void setSkillAttackEventReceiver(ISkillAttackEventReceiver receiver);
    }
}
