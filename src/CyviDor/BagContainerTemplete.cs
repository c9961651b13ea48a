/*
 * Holds a bag container's list of button hook wrappers and disposes each of them after the base
 * wrapper, passing the destroy flag through.
 */
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Interfaces;

namespace CyviDor
{
    public class BagContainerTemplete : UIWrapper
    {
        public List<ButtonHookWrapper> m_bagList;

        public BagContainerTemplete()
            : base()
        {
        }

        protected override void onInitWrapper()
        {
            

        }

        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose<ButtonHookWrapper>(m_bagList, false, destroy);
        }
    }
}
