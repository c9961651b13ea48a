/*
 * Shows a floor number, a countdown and a kill-progress bar with boss effects for a secret copy.
 * setCopyID loads the copy's config, and setKillMonsterProgress depends on it: until a config is
 * loaded, progress calls are ignored. Progress becomes a fill amount that a TweenPercent, found or
 * added on the bar, animates toward. The caller's callback runs when that tween finishes.
 */
using UnityEngine;
using CyviDor;

namespace CyviDor
{
public class SecretBarWrapper : UIWrapper
{
    /// <summary>
    /// Tween seconds per unit of fill, so filling the whole bar from 0 to 1 takes 0.03 seconds.
    /// </summary>
    public const float SP_AMOUNT_SPEED = 0.03f;

    /// <summary>
    /// Seconds into the boss-full effect at which the boss-coming event fires.
    /// </summary>
    public const float BOSS_COMMING_EFFECT_EVENT_TIME = 4.0f;

    public UISpriteWrapper m_background;
    public UISpriteWrapper m_spBar;
    public TextFieldWrapper m_centTxt;
    public TextFieldWrapper m_countDownTxt;
    public Transform m_center;
    public UIEffectHookWrapper m_bossFullEffect;
    public UIEffectHookWrapper m_bossFlashEffect;
    public UIEffectHookWrapper m_bossPlusEffect;
    public TimeEventData m_bossFullEffectEvent;
    protected SecretCopyConfigData m_config;
    protected bool init;
    protected TweenPercent m_tweenPercent;

    /// <summary>
    /// The fill range that the progress fraction maps onto. With 0 and 1 the fill equals the
    /// fraction.
    /// </summary>
    private float m_spMin = 0f;
    private float m_spMax = 1f;

    #region UIWrapper

    protected override void onDispose(bool destroy)
    {
        base.onDispose(destroy);
        UIWrapperHelper.instance.dispose(m_background, false, destroy, true);
        m_background = null;
        UIWrapperHelper.instance.dispose(m_spBar, false, destroy, true);
        m_spBar = null;
        UIWrapperHelper.instance.dispose(m_centTxt, false, destroy, true);
        m_centTxt = null;
        UIWrapperHelper.instance.dispose(m_countDownTxt, false, destroy, true);
        m_countDownTxt = null;
        UIWrapperHelper.instance.dispose(m_bossFullEffect, false, destroy, true);
        m_bossFullEffect = null;
        UIWrapperHelper.instance.dispose(m_bossFlashEffect, false, destroy, true);
        m_bossFlashEffect = null;
        UIWrapperHelper.instance.dispose(m_bossPlusEffect, false, destroy, true);
        m_bossPlusEffect = null;
        UIWrapperHelper.instance.dispose(m_bossFullEffectEvent, false, destroy, true);
        m_bossFullEffectEvent = null;

        m_center = null;
        m_config = null;

        m_tweenPercent = null;
    }

    #endregion
    
    public void initView()
    {
    }

    public void clearEffect()
    {
        // Each boss effect that is wired is stopped and hidden; null ones are skipped.
        if (m_bossFullEffect != null)
        {
            m_bossFullEffect.stop(true);
            m_bossFullEffect.hide();
        }
        if (m_bossFlashEffect != null)
        {
            m_bossFlashEffect.stop(true);
            m_bossFlashEffect.hide();
        }
        if (m_bossPlusEffect != null)
        {
            m_bossPlusEffect.stop(true);
            m_bossPlusEffect.hide();
        }
    }

    public void showBoss()
    {
        m_background.show();
        m_spBar.show();
    }

    public void hideBoss()
    {
        m_background.hide();
        m_spBar.hide();
    }

    public void clearTime()
    {   
        m_countDownTxt.m_label.text = string.Empty;
    }

    public void setTime(int seconds)
    {   
        m_countDownTxt.m_label.text = GameFunction.getCountDownWithoutHourStr(seconds,false);
    }

    public void reset()
    {
        m_spBar.fillAmount = 0f;
    }

    public void setCopyID(int copy)
    {
        // The loaded config is kept for setKillMonsterProgress, which reads the full-progress
        // value from it.
        m_config = ConfigDataManagerCenter.getInstance().getData(127, copy) as SecretCopyConfigData;

        m_centTxt.m_label.text = m_config.getFloor().ToString();
    }

    public void setKillMonsterProgress(int curValue, EventDelegate.Callback callback)
    {
        if (m_config == null)
        {
            return;
        }
        if (m_tweenPercent == null)
        {
            m_tweenPercent = m_spBar.gameObject.GetComponent<TweenPercent>();
        }

        if (m_tweenPercent == null)
        {
            m_tweenPercent = m_spBar.gameObject.AddComponent<TweenPercent>();
            // Only a freshly added tween is set to ignore time scale; a tween already on the bar
            // keeps its own setting.
            m_tweenPercent.ignoreTimeScale = true;
        }

        // Drops earlier callbacks so only this call's callback fires when the tween ends.
        m_tweenPercent.onFinished.Clear();

        int nFullProgress = m_config.getFullProgress();
        // A full-progress value of zero or less gives fraction 0. For example, 15 of 20 gives
        // 0.75, and so a fill of 0.75.
        float percentSp = nFullProgress > 0 ? (float)curValue / (float)nFullProgress : 0f;
        float fillAmount = (m_spMax - m_spMin) * percentSp + m_spMin;
        m_tweenPercent.from = m_spBar.fillAmount;
        m_tweenPercent.to = fillAmount;
        // Only increases take time; a drop gets duration 0 and applies at once. Going from 0.25 to
        // 0.75 lasts 0.5 × 0.03 = 0.015 seconds.
        m_tweenPercent.duration = Mathf.Max(0f, fillAmount - m_spBar.fillAmount) * SP_AMOUNT_SPEED;
        EventDelegate.Add(m_tweenPercent.onFinished, callback);
        // Restarts from the new from value even if an earlier tween was still running.
        m_tweenPercent.ResetToBeginning();
        m_tweenPercent.PlayForward();
    }

}
}
