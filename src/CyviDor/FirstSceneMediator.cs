/*
 * Mediator registered as FIRST_LAUNCH_MEDIATOR that adds no notification interests of its own and
 * ignores every notification.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
namespace CyviDor
{
    public class FirstSceneMediator : BaseApplicationViewMediator
    {
        public FirstSceneMediator() : base("FIRST_LAUNCH_MEDIATOR") { }

        protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
        {
        }

        public override void HandleNotification(INotification notification)
        {
        }
    }
}
