/*
 * Holds the two team panels and switches between them by mode. reset hides both and resets the
 * secret panel. showWrapper plays tween queue 2 and fills the copy panel for COPY, or plays queue
 * 3 and fills the secret panel for SECRET. Any other value does nothing.
 */
using UnityEngine;
using CyviDor;
using com.bridano.v2.skill;
using com.bridano.v2.character;
using com.bridano.v2.chat;

namespace  CyviDor
{
    class TeamWindowView : UIWindowWrapper
    {
        
        /// <summary>
        /// Mode values that the mediator stores in m_type and passes to showWrapper.
        /// </summary>
        public const int COPY = 1;
        public const int SECRET = 2;
        public TeamCopyWrapper m_copyWrapper;
        public TeamSecretWrapper m_secretWrapper;
        
        /// <summary>
        /// Assigned by setMediator from the mediator's doInitUIs and nulled in onDispose.
        /// </summary>
        TeamWindowMediator m_mediator;
        public TeamWindowView()
        {

        }
        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);

             UIWrapperHelper.instance.dispose(m_copyWrapper, false, destroy);
            this.m_copyWrapper = null;
             UIWrapperHelper.instance.dispose(m_secretWrapper, false,destroy);
            this.m_secretWrapper = null;
           this.m_mediator = null;

        }
        public void setMediator(TeamWindowMediator me)
        {
            m_mediator = me;
        }
        protected override void onInitWrapper()
        {
            base.onInitWrapper();

            
        }

        public void reset()
        {
            this.m_copyWrapper.hide();
            this.m_secretWrapper.hide();
            this.m_secretWrapper.reset();
        }
        public void showWrapper(int showType)
        {
            if (showType == COPY)
            {
                UITweenerWrapperManager.instance.playTweenerQueue(GameFunction.TEAM_WINDOW_PF_NAME, 2);
                    
                m_copyWrapper.setWipeCopyList();

            }
            else if(showType == SECRET)
            {
                UITweenerWrapperManager.instance.playTweenerQueue(GameFunction.TEAM_WINDOW_PF_NAME, 3);
                
                this.m_secretWrapper.setDetails();
            }
        }
  
    }
}
