// Project class (written from its callers ViewsInitializeCommand, WindowApplicationController and the wrappers that check it): the window of the secret-copy entrance building.
using System.Collections.Generic;
using PureMVC.Interfaces;
using UnityEngine;

namespace CyviDor
{
    /// <summary>
    /// Registered as SECRET_FIGHT_MEDIATOR; WindowApplicationController opens it by default for
    /// building 3, and other panels hide their path buttons while it is visible. The panel content
    /// has no view class in the project, so the window shows its prefab only.
    /// </summary>
    public class SecretFightMediator : BaseWindowApplicationViewMediator
    {
        public SecretFightMediator() : base(WindowMediatorNameDefine.SECRET_FIGHT_MEDIATOR, "SecretFightPF")
        {
        }

        protected override void doInitUIs(GameObject view)
        {
        }

        protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
        {
            listInnerNotifies.Add(ApplicationNotificationCenter.TRY_OPEN_SECRET_FIGHT);
        }

        protected override void handleNotificationInner(INotification notification)
        {
            if (notification.Name.Equals(ApplicationNotificationCenter.TRY_OPEN_SECRET_FIGHT))
            {
                GameFunction.showMediator(WindowMediatorNameDefine.SECRET_FIGHT_MEDIATOR);
            }
        }
    }
}
