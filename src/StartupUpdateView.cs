/*
 * Startup update screen component that holds a progress bar, an info label, a hint label, two
 * buttons and a background. init prepares these wrappers, and the show and hide methods switch the
 * progress pair on and off.
 */
using UnityEngine;

public class StartupUpdateView : MonoBehaviour
{
    /// <summary>
    /// 资源更新进度条
    /// </summary>
    public UIProgressBarWrapper progressBar;
    /// <summary>
    /// 资源更新信息
    /// </summary>
    public UILabelWrapper updateLabel;
    public UIPanel panel;      
    /// <summary>
    ///提醒标题
    /// </summary>
    public UILabelWrapper hintLabel = null;
    /// <summary>
    ///确定按钮
    /// </summary>
    public UIButtonWrapper okButton = null;
    /// <summary>
    ///取消按钮
    /// </summary>
    public UIButtonWrapper cancelButton = null;
    public UITextureWrapper bgImage = null;


    /// <summary>
    /// Each wrapper is initialised immediately before any clear or hide call uses it; afterwards
    /// the texts and bar are empty, both buttons are hidden and the progress pair is inactive.
    /// </summary>
    public void init()
    {
        progressBar.initWrapperImmediate();
        updateLabel.initWrapperImmediate();
        hintLabel.initWrapperImmediate();
        okButton.initWrapperImmediate();
        cancelButton.initWrapperImmediate();
        bgImage.initWrapperImmediate();

        progressBar.clearValue();
        updateLabel.clearText();
        hintLabel.clearText();
        okButton.label.clearText();
        cancelButton.label.clearText();

        updateLabel.clearText();
        progressBar.clearValue();
        okButton.hide();
        cancelButton.hide();

        hideProgressView();
    }
   
    /// <summary>
    /// Switches the GameObjects of the label and the bar together, so the two are shown or hidden
    /// as a pair.
    /// </summary>
    public void showProgressView()
    {
        updateLabel.gameObject.SetActive(true);
        progressBar.gameObject.SetActive(true);
    }
    
    public void hideProgressView()
    {
        updateLabel.gameObject.SetActive(false);
        progressBar.gameObject.SetActive(false);
    }      
}
