/*
 * Extends the simple HP bar with a boss header holding a head icon, name, level and HP text.
 * setConfigID resolves the boss's icon atlas and sprite through the copy controller and caches the
 * loaded atlas, and clear resets the id, the base UID and the icon.
 */
using UnityEngine;

namespace CyviDor
{
    public class BattleBossHpBar : BattleHpBarSimple
    {
        public UISpriteWrapper m_headBackground;
        public UISpriteWrapper m_headIcon;
        public UILabelWrapper m_nameLabel;
        public UILabelWrapper m_lvLabel;
        public UILabelWrapper m_hpLabel;

        private int m_configId = -1;

        private UIAtlas m_cachedBossAtlas;

        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(m_headBackground, false, destroy, true);
            m_headBackground = null;
            UIWrapperHelper.instance.dispose(m_headIcon, false, destroy, true);
            m_headIcon = null;
            UIWrapperHelper.instance.dispose(m_nameLabel, false, destroy, true);
            m_nameLabel = null;
            UIWrapperHelper.instance.dispose(m_lvLabel, false, destroy, true);
            m_lvLabel = null;
            UIWrapperHelper.instance.dispose(m_hpLabel, false, destroy, true);
            m_hpLabel = null;
            m_configId = -1;
            m_cachedBossAtlas = null;
        }

        public void setConfigID(int value)
        {
            // Work is skipped only when the id is unchanged and an atlas is cached; with no atlas
            // (id 0, or none found) the same id is looked up again on each call.
            if (m_configId != value || m_cachedBossAtlas == null)
            {
                if (value == 0)
                {
                    m_cachedBossAtlas = null;
                    m_headIcon.atlas = null;
                    m_headIcon.spriteName = string.Empty;
                }
                else
                {
                    string iconId = string.Empty;
                    // The controller returns the atlas id and fills iconId by reference; a
                    // negative atlas id means the sprite name is set with no atlas.
                    int atlasId = ApplicationControllerCenter.getInstance().copyApplicationController().getCopyBossAtlasID(value, ref iconId);
                    if (atlasId >= 0)
                    {
                        string path = ResourcePath.getCopyBossAtlasPath(atlasId);
                        m_cachedBossAtlas = ApplicationControllerCenter.getInstance().loadApplicationController().startLoadNow<UIAtlas>(LoadApplicationController.LoadAssetType.Atlas, path, path, false, false, false);
                        m_headIcon.atlas = m_cachedBossAtlas;
                        m_headIcon.spriteName = iconId;
                    }
                    else
                    {
                        m_headIcon.atlas = null;
                        m_headIcon.spriteName = iconId;
                    }
                }
            }
            // Stored on every call, including calls that did no work.
            m_configId = value;
        }

        public void setName(string value)
        {
            m_nameLabel.text = value;
        }

        public void setLv(int lv)
        {
            m_lvLabel.text = lv.ToString();
        }

        public void setHPValue(int currentHP, int totalHp)
        {
            // Shown as current/total, for example 120/500.
            m_hpLabel.text = string.Format("{0}/{1}", currentHP, totalHp);
        }

        public void clear()
        {
            // Resets the base bar's UID and this bar's boss id, then blanks the head icon.
            setUID(0);
            setConfigID(0);
            m_cachedBossAtlas = null;
            m_headIcon.atlas = null;
            m_headIcon.spriteName = string.Empty;
        }
    }
}
