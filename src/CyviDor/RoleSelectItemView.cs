/*
 * Shows one role slot in a role-select list as a toggle button. It can show a player's name,
 * level, icon and head, show an empty placeholder, or hide itself. Data passed to setData before
 * the wrapper is initialized is cached and replayed in onWrapperInitialized. Selection changes
 * slide the inner container with a short TweenPosition, show the delete button only for a selected
 * filled slot while more than one player exists, and play a UI sound.
 */
using UnityEngine;

namespace CyviDor
{
    public class RoleSelectItemView : UIToggleButtonWrapper
    {
        //-----------------------------------------------------------------
        public UILabelWrapper lvLabel;
        
        //-----------------------------------------------------------------
        public UISpriteWrapper iconSprite;
        
        //-----------------------------------------------------------------
        public UISpriteWrapper emptySprite;
        
        //-----------------------------------------------------------------
        public UISpriteWrapper headSprite;

        //------------------------------------------------
        public UIWrapper container;

        //------------------------------------------------
        public UIImageButtonWrapper deleteButton;

        //-----------------------------------------------------------------
        protected bool m_cachedData;
        //-----------------------------------------------------------------
        protected IPlayer m_cachedPlayer;
        //-----------------------------------------------------------------
        protected bool m_cachedEmptyData;
        //-----------------------------------------------------------------
        protected TweenPosition m_selectedTween = null;

        /// <summary>
        /// Total player count from the last setData. The delete button and select sound rules check
        /// it against 1.
        /// </summary>
        protected int m_cachedTotalPlayer;

        //-----------------------------------------------------------------
        protected override void onDispose(bool destroy)
        {
            // Disposes each child wrapper and drops the cached player and tween so the view holds
            // no references after disposal.
            base.onDispose(destroy);

            UIWrapperHelper.instance.dispose(lvLabel, false, destroy);
            lvLabel = null;
            //-----------------------------------------------------------------
            UIWrapperHelper.instance.dispose(iconSprite, false, destroy);
            iconSprite = null;
            //-----------------------------------------------------------------
            UIWrapperHelper.instance.dispose(emptySprite, false, destroy);
            emptySprite = null;
            //-----------------------------------------------------------------
            UIWrapperHelper.instance.dispose(headSprite, false, destroy);
            headSprite = null;

            UIWrapperHelper.instance.dispose(container, false, destroy);
            container = null;

            UIWrapperHelper.instance.dispose(deleteButton, false, destroy);
            deleteButton = null;

            m_cachedPlayer = null;

            m_selectedTween = null;
        }

        protected override void onWrapperInitialized()
        {
            base.onWrapperInitialized();
            // The flag is cleared before the replay so the cached data is applied only once.
            if (m_cachedData)
            {
                m_cachedData = false;
                setData(m_cachedPlayer, m_cachedTotalPlayer,m_cachedEmptyData);
            }
        }

        /// <summary>
        /// Stores the player as the button param and caches all three arguments before the
        /// initialization check, so an early call can be replayed later with the same values.
        /// </summary>
        public void setData(IPlayer player, int totalPlayer,bool emptyData = false)
        {
            setParam(player);
            m_cachedPlayer = player;
            m_cachedEmptyData = emptyData;
            m_cachedTotalPlayer = totalPlayer;
            if (!this.isInitialized())
            {
                m_cachedData = true;
                return;
            }
            // With a player, the slot is fully opaque and shows the role's name, level,
            // config-based icon and head, and the empty sprite is hidden.
            if (player != null)
            {
                show();
                localAlpha = 1.0f;
                iconSprite.show();
                headSprite.show();
                emptySprite.hide();

                text = player.getRoleData().getName();
                lvLabel.text = string.Format("Lv.{0}", player.getRoleData().getLevel());
                iconSprite.spriteName = string.Format("roleIcon_{0}", player.getRoleData().getConfigID());
                headSprite.spriteName = string.Format("CareerHead{0}", player.getRoleData().getConfigID());
                // The delete button carries the player as its param.
                deleteButton.setParam(player);

                // The delete button appears only on the selected slot and only while more than one
                // player exists. With totalPlayer = 1 it stays hidden.
                if (isSelected && m_cachedTotalPlayer > 1)
                {
                    deleteButton.show();
                }
                else
                {
                    deleteButton.hide();
                }
            }
            else
            {
                // With no player, emptyData decides whether the slot shows as a visible empty
                // placeholder or the whole item is hidden.
                if (emptyData)
                {
                    show();
                    localAlpha = 1.0f;
                    emptySprite.show();
                }
                else 
                {
                    hide();
                }
                // Text, icons and the delete button are cleared in both no-player cases, and the
                // delete button's param is set to null.
                text = string.Empty;
                lvLabel.text = string.Empty;
                iconSprite.hide();
                headSprite.hide();
                deleteButton.hide();
                deleteButton.setParam(null);
            }
        }

        /// <summary>
        /// Finds or adds the container's TweenPosition the first time and caches it. Each state
        /// change then slides the container on x: to 0 when selected and to 10 otherwise.
        /// </summary>
        protected override void onStateChange(UIButtonColor.State state)
        {
            base.onStateChange (state);
            if (m_selectedTween == null)
            {
                m_selectedTween = container.gameObject.GetComponent<TweenPosition>();
            }
            if (m_selectedTween == null)
            {
                m_selectedTween = container.gameObject.AddComponent<TweenPosition>();
            }
            Vector3 newPos = container.transform.localPosition;
            if (isSelected)
            {
                // A hidden empty sprite marks the slot as holding a role, so the delete button
                // needs a filled slot and more than one player.
                if (!emptySprite.visible && m_cachedTotalPlayer > 1)
                {
                    deleteButton.show();
                }
                else
                {
                    deleteButton.hide();
                }
                // Starting from the current position lets a new slide start smoothly even if the
                // previous one is still running.
                m_selectedTween.from = newPos;
                newPos.x = 0;
                m_selectedTween.to = newPos;
            }
            else
            {
                deleteButton.hide();
                m_selectedTween.from = newPos;
                newPos.x = 10;
                m_selectedTween.to = newPos;
            }
            // Ignoring time scale keeps the 0.2 s slide running while the game's time scale is
            // changed. Resetting before PlayForward restarts the tween from the new from value.
            m_selectedTween.ignoreTimeScale = true;
            m_selectedTween.duration = 0.2f;
            m_selectedTween.ResetToBeginning();
            m_selectedTween.PlayForward();
        }

        /// <summary>
        /// Plays a sound only when the slot becomes selected: the select sound for a filled slot
        /// while more than one player exists, and the click sound otherwise.
        /// </summary>
        protected override void onSelectChange(bool selected, bool noti)
        {
            base.onSelectChange(selected, noti);
            if (isSelected)
            {
                if (!emptySprite.visible && m_cachedTotalPlayer > 1)
                {
                    ApplicationControllerCenter.getInstance().audioApplicationController().playUISound(
                          GameCommonRes.instance.audioId_uiCreateSelect, false, false);
                }
                else
                {
                    ApplicationControllerCenter.getInstance().audioApplicationController().playUISound(
                        GameCommonRes.instance.audioId_uiCreateClick, false, false);
                }
            }
        }
    }
     
}
