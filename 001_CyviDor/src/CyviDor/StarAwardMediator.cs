// Project class (written from its caller ViewsInitializeCommand and WindowMediatorNameDefine): the window of the island star awards.
using System.Collections.Generic;
using PureMVC.Interfaces;
using UnityEngine;

namespace CyviDor
{
    /// <summary>
    /// Registered as STAR_AWARD_MEDIATOR. The panel content has no view class in the project, so
    /// the window shows its prefab only and listens to nothing.
    /// </summary>
    public class StarAwardMediator : BaseWindowApplicationViewMediator
    {
        public StarAwardMediator() : base(WindowMediatorNameDefine.STAR_AWARD_MEDIATOR, "StarAwardPF")
        {
        }

        protected override void doInitUIs(GameObject view)
        {
        }

        protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
        {
        }

        protected override void handleNotificationInner(INotification notification)
        {
        }
    }
}
