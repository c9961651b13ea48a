/*
 * Drives the overhead display of a role: name, gang and level labels, an HP bar that can fade out,
 * state and battle icons, swappable title, name background and prompt objects, and a talk popup.
 * Each set method returns early unless its wrapper exists and is visible, so the matching show
 * call must come first. reset clears the label textures and hides every part. The HP fade uses a
 * TweenAlpha on the HP container, found or created when first needed, whose finish callback hides
 * the bar. OnDestroy disposes all wrappers and containers through UIWrapperHelper.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RoleHeaderSprite : MonoBehaviour
{
    public MeshUILabelWrapper nameLabel;
    public MeshUILabelWrapper gangLabel;
    public MeshUILabelWrapper lvLabel;
    public MeshUIBatchWrapper hpContainer;
    public MeshUIBatchItemWrapper hpBackground;
    public MeshUIBatchItemWrapper hpBar;
    public MeshUIWrapper stateIcon;
    public MeshUIWrapper battleStatusIcon;
    public GameObject headTitleContainer;
    public GameObject nameBGContainer;
    public GameObject promptContainer;
    public GameObject uiContainer;
    public UIBackgroundLabelWrapper talkLabel;
    /// <summary>
    /// Per-index offsets read through getLayoutOffset.
    /// </summary>
    public List<float> layoutOffsets = new List<float>();
    public float hpOffset;
    public float hpLvOffset;
    public float nameBGOffset;

    private GameObject m_headTitleGo;
    private GameObject m_nameBGGo;
    private GameObject m_promptItem;
    private RoleHeaderNameBackSprite m_nameBGSprite;
    private TweenAlpha m_hpTween;

    public float getLayoutOffset(int index)
    {
        // The index must not be negative; indices past the end yield 0, for example index 3 with
        // two entries.
        if (index < layoutOffsets.Count) {
            return layoutOffsets[index];
        }
        return 0.0f;
    }

    public void show()
    {
        // Skipping when already in the wanted state avoids a redundant SetActive call.
        if (gameObject.activeSelf) {
            return;
        }
        gameObject.SetActive(true);
    }

    public void hide()
    {
        if (!gameObject.activeSelf) {
            return;
        }
        gameObject.SetActive(false);
    }

    public void reset()
    {
        // Textures are cleared first, then every part is hidden, so later set calls do nothing
        // until the matching show call runs.
        clearRoleName();
        clearRoleLv();
        clearGangName();
        showRoleHp(false);
        showRoleLv(false);
        showRoleName(false);
        showRolePrompt(false);
        showRoleStateIcon(false);
        showRoleTitle(false);
        showGangName(false);
        showBattleStatusIcon(false);
        hidePrompt();
        hideTalk();
    }

    public void showRoleName(bool show)
    {
        if (nameLabel == null) {
            return;
        }
        if (show) {
            nameLabel.show();
        }
        else {
            nameLabel.hide();
        }
    }

    public void showGangName(bool show)
    {
        if (gangLabel == null) {
            return;
        }
        if (show) {
            gangLabel.show();
        }
        else {
            gangLabel.hide();
        }
    }

    public void showRoleStateIcon(bool show)
    {
        if (stateIcon == null) {
            return;
        }
        if (show) {
            stateIcon.show();
        }
        else {
            stateIcon.hide();
        }
    }

    public void showBattleStatusIcon(bool show)
    {
        if (battleStatusIcon == null) {
            return;
        }
        if (show) {
            battleStatusIcon.show();
        }
        else {
            battleStatusIcon.hide();
        }
    }

    public void showRoleHp(bool show)
    {
        if (hpBar == null) {
            return;
        }
        if (show) {
            hpBar.show();
            if (hpBackground != null) {
                hpBackground.show();
            }
            // The tween is looked up or created only once. A newly added one fades from 1 to 0
            // over 0.5 s regardless of time scale and calls onTweenHideComplete when done. A
            // TweenAlpha already on the container keeps its own settings and listeners.
            if (m_hpTween == null && hpContainer != null) {
                m_hpTween = hpContainer.gameObject.GetComponent<TweenAlpha>();
                if (m_hpTween == null) {
                    m_hpTween = hpContainer.gameObject.AddComponent<TweenAlpha>();
                    m_hpTween.from = 1.0f;
                    m_hpTween.to = 0.0f;
                    m_hpTween.duration = 0.5f;
                    m_hpTween.ignoreTimeScale = true;
                    EventDelegate.Add(m_hpTween.onFinished, onTweenHideComplete);
                }
                m_hpTween.Cache();
            }
            // Disabling the tween and forcing alpha to 1 cancels any fade in progress, so showing
            // HP mid-fade leaves the bar fully opaque.
            if (m_hpTween != null) {
                m_hpTween.enabled = false;
            }
            if (hpContainer != null) {
                hpContainer.localAlpha = 1.0f;
            }
        }
        else {
            // Hiding leaves the tween and container alpha untouched; the next show call restores
            // alpha.
            hpBar.hide();
            if (hpBackground != null) {
                hpBackground.hide();
            }
        }
    }

    /// <summary>
    /// Stays true during a fade, because only onTweenHideComplete hides the bar.
    /// </summary>
    public bool isHpShown()
    {
        if (hpBar != null) {
            return hpBar.visible;
        }
        return false;
    }

    public void tweenHideRoleHp()
    {
        if (hpBar == null || hpContainer == null) {
            return;
        }
        // A fade that is already running is not restarted, so repeated calls keep the original 0.5
        // s timing.
        if (m_hpTween != null && m_hpTween.enabled) {
            return;
        }
        if (m_hpTween == null) {
            m_hpTween = hpContainer.gameObject.GetComponent<TweenAlpha>();
            if (m_hpTween == null) {
                m_hpTween = hpContainer.gameObject.AddComponent<TweenAlpha>();
                m_hpTween.from = 1.0f;
                m_hpTween.to = 0.0f;
                m_hpTween.duration = 0.5f;
                m_hpTween.ignoreTimeScale = true;
                EventDelegate.Add(m_hpTween.onFinished, onTweenHideComplete);
            }
        }
        // Rewinding first makes every fade start from its from value, even after an earlier run
        // finished.
        m_hpTween.ResetToBeginning();
        m_hpTween.PlayForward();
    }
    
    protected void onTweenHideComplete()
    {
        // Disabled first so a later tweenHideRoleHp sees no running fade and can start again.
        m_hpTween.enabled = false;
        showRoleHp(false);
    }

    public void showRoleLv(bool show)
    {
        if (lvLabel == null) {
            return;
        }
        if (show) {
            lvLabel.show();
        }
        else {
            lvLabel.hide();
        }
    }

    public void showRoleTitle(bool show)
    {
        if (headTitleContainer != null) {
            if (show) {
                headTitleContainer.SetActive(true);
            }
            else {
                headTitleContainer.SetActive(false);
            }
        }
        if (nameBGContainer != null) {
            if (show) {
                nameBGContainer.SetActive(true);
            }
            else {
                nameBGContainer.SetActive(false);
            }
        }
    }

    public void showRolePrompt(bool show)
    {
        if (promptContainer == null) {
            return;
        }
        if (show) {
            promptContainer.SetActive(true);
        }
        else {
            promptContainer.SetActive(false);
        }
    }

    public void setRoleName(string value)
    {
        if (nameLabel == null) {
            return;
        }
        if (!nameLabel.visible) {
            return;
        }
        // A name background, if present, is resized to the new text's measured size.
        nameLabel.setText(value, true);
        if (m_nameBGSprite != null) {
            m_nameBGSprite.resize(nameLabel.textWidth, nameLabel.textHeight);
        }
    }

    public void clearRoleName()
    {
        if (nameLabel == null) {
            return;
        }
        nameLabel.clearTexture();
    }

    public void setGangName(string value)
    {
        if (gangLabel == null) {
            return;
        }
        if (!gangLabel.visible) {
            return;
        }
        gangLabel.text = value;
    }

    public void clearGangName()
    {
        if (gangLabel == null) {
            return;
        }
        gangLabel.clearTexture();
    }

    public void setRoleLv(int lv)
    {
        if (lvLabel == null) {
            return;
        }
        if (!lvLabel.visible) {
            return;
        }
        // For example, lv 12 gives "Lv.12".
        lvLabel.text = StringUtils.combine("Lv.", lv.ToString());
    }

    public void clearRoleLv()
    {
        if (lvLabel == null) {
            return;
        }
        lvLabel.clearTexture();
    }

    public void setRoleHpPercent(float value)
    {
        if (hpBar == null) {
            return;
        }
        if (!hpBar.visible) {
            return;
        }
        // value becomes the bar's horizontal scale, for example 0.5 for half width; the batch
        // texture is then rebuilt to show it.
        hpBar.scaleX = value;
        hpBar.updateBatchTexture();
    }

    public void setRoleNameColor(Color col)
    {
        if (nameLabel == null) {
            return;
        }
        nameLabel.color = col;
    }

    public void setGangNameColor(Color col)
    {
        if (gangLabel == null) {
            return;
        }
        gangLabel.color = col;
    }

    public void setRoleStateIcon(string spt)
    {
        if (stateIcon == null) {
            return;
        }
        if (!stateIcon.visible) {
            return;
        }
        stateIcon.spriteName = spt;
    }

    public void setBattleStatusIcon(string spt)
    {
        if (battleStatusIcon == null) {
            return;
        }
        if (!battleStatusIcon.visible) {
            return;
        }
        battleStatusIcon.spriteName = spt;
    }

    public GameObject setRoleHeadTitle(GameObject go)
    {
        // Passing the current object, or null twice, does nothing and returns null. Otherwise the
        // previous title is only deactivated and handed back, so the caller keeps ownership of it.
        // The new object goes under headTitleContainer with identity local position, scale and
        // rotation, so that container must exist whenever go is not null.
        if (m_headTitleGo != go) {
            GameObject oldTitleGo = m_headTitleGo;
            if (m_headTitleGo != null) {
                m_headTitleGo.SetActive(false);
            }
            m_headTitleGo = go;
            if (m_headTitleGo != null) {
                m_headTitleGo.transform.parent = headTitleContainer.transform;
                m_headTitleGo.transform.localPosition = Vector3.zero;
                m_headTitleGo.transform.localScale = Vector3.one;
                m_headTitleGo.transform.localEulerAngles = Vector3.zero;
                m_headTitleGo.SetActive(true);
            }
            return oldTitleGo;
        }
        return null;
    }

    public GameObject setRoleNameBG(GameObject go)
    {
        // Works like setRoleHeadTitle under nameBGContainer. In addition, a
        // RoleHeaderNameBackSprite on the new object is sized to the name label's current text,
        // which requires nameLabel to be set.
        if (m_nameBGGo != go) {
            GameObject oldNameBGGo = m_nameBGGo;
            if (m_nameBGGo != null) {
                m_nameBGGo.SetActive(false);
                // Cleared so setRoleName stops resizing an object that has been handed back.
                m_nameBGSprite = null;
            }
            m_nameBGGo = go;
            if (m_nameBGGo != null) {
                m_nameBGGo.transform.parent = nameBGContainer.transform;
                m_nameBGGo.transform.localPosition = Vector3.zero;
                m_nameBGGo.transform.localScale = Vector3.one;
                m_nameBGGo.transform.localEulerAngles = Vector3.zero;
                m_nameBGGo.SetActive(true);
                m_nameBGSprite = m_nameBGGo.GetComponent<RoleHeaderNameBackSprite>();
                if (m_nameBGSprite != null) {
                    m_nameBGSprite.resize(nameLabel.textWidth, nameLabel.textHeight);
                }
            }
            return oldNameBGGo;
        }
        return null;
    }

    public bool hasRoleNameBG()
    {
        // True only when the current background carries a RoleHeaderNameBackSprite, not merely
        // when a background object is set.
        return m_nameBGSprite != null;
    }

    public void setRolePrompt(GameObject go)
    {
        // Unlike the title and background setters, the old item is not returned, and the new
        // item's active state and scale are left as they are.
        if (m_promptItem != go) {
            if (m_promptItem != null) {
                m_promptItem.SetActive(false);
            }
            m_promptItem = go;
            if (m_promptItem != null) {
                m_promptItem.transform.parent = promptContainer.transform;
                m_promptItem.transform.localPosition = Vector3.zero;
                m_promptItem.transform.localEulerAngles = Vector3.zero;
            }
        }
    }

    public void showTalk(string content)
    {
        if (talkLabel != null) {
            // The label gets its text before it is shown as a popup at offset 0, 0 through
            // UIRootWrapper.
            talkLabel.setText(content, true);
            UIRootWrapper.instance.showPopup(talkLabel.gameObject, 0, 0);
        }
    }
    public void hideTalk()
    {
        if (talkLabel != null) {
            UIRootWrapper.instance.hideUI(talkLabel.gameObject);
        }
    }

    public void showPrompt()
    {
        if (promptContainer != null) {
            promptContainer.SetActive(true);
        }
    }

    public void hidePrompt()
    {
        if (promptContainer != null) {
            promptContainer.SetActive(false);
        }
    }
    
    void OnDestroy()
    {
        // Each wrapper and container goes to UIWrapperHelper with the same flags and then has its
        // field cleared. The swapped-in title, background and prompt objects and the tween only
        // lose their references here.
        UIWrapperHelper.instance.dispose(talkLabel, true, false, true);
        talkLabel = null;
        UIWrapperHelper.instance.dispose(nameLabel, true, false, true);
        nameLabel = null;
        UIWrapperHelper.instance.dispose(gangLabel, true, false, true);
        gangLabel = null;
        UIWrapperHelper.instance.dispose(lvLabel, true, false, true);
        lvLabel = null;
        UIWrapperHelper.instance.dispose(stateIcon, true, false, true);
        stateIcon = null;
        UIWrapperHelper.instance.dispose(battleStatusIcon, true, false, true);
        battleStatusIcon = null;
        UIWrapperHelper.instance.dispose(hpContainer, true, false, true);
        hpContainer = null;
        UIWrapperHelper.instance.dispose(headTitleContainer, true, false, true);
        headTitleContainer = null;
        UIWrapperHelper.instance.dispose(nameBGContainer, true, false, true);
        nameBGContainer = null;
        UIWrapperHelper.instance.dispose(promptContainer, true, false, true);
        promptContainer = null;
        UIWrapperHelper.instance.dispose(uiContainer, true, false, true);
        uiContainer = null;
        m_nameBGSprite = null;
        m_headTitleGo = null;
        m_nameBGGo = null;
        m_promptItem = null;
        m_hpTween = null;
    }
}
