using System;
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// 消息提示接口，使用此接口提供的方法，打开各种不同类型的提示方式
///
/// 默认消息框架之外的其他消息提示方式，需要实现IPromptApplicationEventListener接口，
/// 并调用addPromptApplicationEventListener进行监听
/// </summary>
public interface IPromptApplicationController : IApplicationController
{
    /// <summary>
    /// Listeners added here receive the prompt events for display methods outside the default
    /// message box.
    /// </summary>
    void addPromptApplicationEventListener(IPromptApplicationEventListener listener);

    /// <summary>
    /// 设置自定义按钮的文字，仅在调用一次之后有效；重复调用showPromptMessageBox方式，需要重新设置文字
    /// </summary>
    /// <param name="style">需要设置的按钮类型</param>
    /// <param name="label">需要设置的文字</param>
    void setButtonLabel(PromptDefine.ButtonStyle style, string label);

    /// <summary>
    /// Reads the label previously set with setButtonLabel.
    /// </summary>
    string getButtonLabel(PromptDefine.ButtonStyle style);
    /// <summary>
    /// Clears a label set with setButtonLabel before the next box is shown.
    /// </summary>
    void clearButtonLabel(PromptDefine.ButtonStyle style);

    /// <summary>
    /// 清除当前的提示信息框
    /// </summary>
    void clearPrompt();

    /// <summary>
    /// 清除当前信息框及缓冲池中的信息
    /// </summary>
    void clearAllPrompts();

    /// <summary>
    /// 发送简易的文字提示框
    /// </summary>
    /// <param name="content">文字内容</param>
    /// <param name="audioStyle">文字提示框提示音</param>
    void showSimplePromptMessageBox(string content, PromptDefine.AudioStyle audioStyle = PromptDefine.AudioStyle.None);

    /// <summary>
    /// 显示浮动的提示文字
    /// </summary>
    /// <param name="content">文字内容</param>
    /// <param name="audioStyle">文字提示提示音</param>
    void showSimplePromptFloatUpBox(string content, PromptDefine.AudioStyle audioStyle = PromptDefine.AudioStyle.Item);

    /// <summary>
    /// 显示浮动属性变化的提示文字
    /// </summary>
    /// <param name="attrList">属性列表KeyValueVO</param>
    /// <param name="audioStyle">文字提示提示音</param>
    void showAttrArtPromptFloatUpBox(List<KeyValueVO> attrList, PromptDefine.AudioStyle audioStyle = PromptDefine.AudioStyle.Item);

    /// <summary>
    /// 发送提示消息
    /// </summary>
    /// <param name="content">消息内容</param>
    /// <param name="title">消息标题</param>
    /// <param name="param">传入参数，将在响应时，原样传回IPromptEventListener</param>
    /// <param name="button">显示的按钮，可选</param>
    /// <param name="alignment">对齐方式</param>
    /// <param name="overflow">文字溢出处理，建议使用Overflow.ResizeHeight，当内容较少时，自动调高文字框高度，并相应调高背景图片</param>
    /// <param name="listener">事件处理类</param>
    /// <param name="audioStyle">提示音，默认情况下，点确定有提示音，点取消，点关闭，无提示音。因功能特殊，选择了无提示音的，需要传入此参数定制提示音</param>
    void showFreePromptMessageBox(string content, string title, System.Object param, PromptDefine.ButtonStyle button, NGUIText.Alignment alignment, UILabel.Overflow overflow, IPromptEventListener listener, PromptDefine.AudioStyle audioStyle = PromptDefine.AudioStyle.Confirm);
    /// <summary>
    /// This overload adds subContent and letter spacing. labelSpacingX only matters when
    /// hasLabelSpacingX is true.
    /// </summary>
    void showFreePromptMessageBox(string content, string subContent, string title, System.Object param, PromptDefine.ButtonStyle button, NGUIText.Alignment alignment, UILabel.Overflow overflow, IPromptEventListener listener, PromptDefine.AudioStyle audioStyle = PromptDefine.AudioStyle.Confirm, bool hasLabelSpacingX = false, int labelSpacingX = 0);

    /// <summary>
    /// The short form of the message box, without the alignment and overflow parameters.
    /// </summary>
    void showPromptMessageBox(string content, string title, System.Object param, PromptDefine.ButtonStyle button, IPromptEventListener listener, PromptDefine.AudioStyle audioStyle = PromptDefine.AudioStyle.Confirm);
    /// <summary>
    /// Adds a subContent line to the short form.
    /// </summary>
    void showPromptMessageBox(string content, string subContent, string title, System.Object param, PromptDefine.ButtonStyle button, IPromptEventListener listener, PromptDefine.AudioStyle audioStyle = PromptDefine.AudioStyle.Confirm);

    /// <summary>
    /// 物品弹窗
    /// </summary>
    /// <param name="items">物品列表</param>
    /// <param name="param">原样传回监听器</param>
    /// <param name="listener">监听器</param>
    void showPromptItemBox(List<KeyValueVO> items, System.Object param, IPromptEventListener listener = null, PromptDefine.AudioStyle audioStyle = PromptDefine.AudioStyle.Item);

    /// <summary>
    /// 往上浮现的物品弹窗
    /// </summary>
    /// <param name="item">物品</param>
    void showPromptItemBoxFloatUp(KeyValueVO item, PromptDefine.AudioStyle audioStyle = PromptDefine.AudioStyle.Item);

    /// <summary>
    /// 往上浮现的物品弹窗
    /// </summary>
    /// <param name="items">物品列表</param>
    void showPromptItemBoxFloatUp(List<KeyValueVO> items, PromptDefine.AudioStyle audioStyle = PromptDefine.AudioStyle.Item);

    /// <summary>
    /// 界面底部显示获取物品的弹窗
    /// </summary>
    /// <param name="item">物品</param>
    /// <param name="param">原样传回监听器</param>
    /// <param name="listener">监听器</param>
    /// <param name="autoDisappear">自动消失</param>
    void showBottomPromptItemBox(KeyValueVO item, System.Object param, IPromptEventListener listener = null, bool autoDisappear = false, PromptDefine.AudioStyle audioStyle = PromptDefine.AudioStyle.Item);

    /// <summary>
    /// 助手弹窗
    /// </summary>
    /// <param name="content">文本</param>
    /// <param name="param">原样传回监听器</param>
    /// <param name="listener">监听器</param>
    /// <param name="iconType">头像类型</param>
    void showPromptAssistBox(string content, System.Object param, IPromptEventListener listener, GameCommonRes.IconType iconType = GameCommonRes.IconType.None, PromptDefine.AudioStyle audioStyle = PromptDefine.AudioStyle.Item);
    /// <summary>
    /// This overload takes an atlas and sprite name in place of the icon type.
    /// </summary>
    void showPromptAssistBox(string content, System.Object param, IPromptEventListener listener, string atlas, string sprite, PromptDefine.AudioStyle audioStyle = PromptDefine.AudioStyle.Item);

    /// <summary>
    /// 底部显示助手弹窗
    /// </summary>
    /// <param name="content">文本</param>
    /// <param name="param">原样传回监听器</param>
    /// <param name="listener">监听器</param>
    /// <param name="iconType">头像类型</param>
    void showBottomPromptAssistBox(string content, System.Object param, IPromptEventListener listener, GameCommonRes.IconType iconType = GameCommonRes.IconType.None, PromptDefine.AudioStyle audioStyle = PromptDefine.AudioStyle.Item);
    /// <summary>
    /// Adds autoDisappear on top of the atlas and sprite form.
    /// </summary>
    void showBottomPromptAssistBox(string content, System.Object param, IPromptEventListener listener, string atlas, string sprite, bool autoDisappear = false, PromptDefine.AudioStyle audioStyle = PromptDefine.AudioStyle.Item);

    /// <summary>
    /// 显示底部引导
    /// </summary>
    /// <param name="content">文本</param>
    /// <param name="autoDisappear">是否自动消失</param>
    void showBottomPromptGuideBox(string content, bool autoDisappear = false, PromptDefine.AudioStyle audioStyle = PromptDefine.AudioStyle.Common);

    /// <summary>
    /// 显示助手引导
    /// </summary>
    /// <param name="content">文本</param>
    /// <param name="autoDisappear">是否自动消失</param>
    void showPromptGuideBox(string content, bool autoDisappear = false, PromptDefine.AudioStyle audioStyle = PromptDefine.AudioStyle.Common);

    /// <summary>
    /// 立即显示助手引导
    /// </summary>
    /// <param name="content">文本</param>
    /// <param name="autoDisappear">是否自动消失</param>
    void showPromptGuideBoxImmediately(string content, bool autoDisappear = false, PromptDefine.AudioStyle audioStyle = PromptDefine.AudioStyle.Common);

    /// <summary>
    /// 显示助手引导（带遮罩版）
    /// </summary>
    void showPromptGuideBoxBlock(string content, PromptDefine.AudioStyle audioStyle = PromptDefine.AudioStyle.Common);

    /// <summary>
    /// 显示助手多条
    /// </summary>
    void showPrompMutiBox(List<string> contents, System.Object param, IPromptEventListener listener = null, PromptDefine.AudioStyle audioStyle = PromptDefine.AudioStyle.Common);

    /// <summary>
    /// 显示提示框 包含物品资金消耗
    /// </summary>
    void showPromptCostBox(string content, KeyValueVO costvo, System.Object param, IPromptEventListener listener, PromptDefine.AudioStyle audioStyle = PromptDefine.AudioStyle.Confirm);

    /// <summary>
    /// 显示带有两行说明的提示框 包含消耗
    /// </summary>
    void showPromptCostTwoLineBox(string content1, string content2, KeyValueVO costvo, System.Object param, IPromptEventListener listener, PromptDefine.AudioStyle audioStyle = PromptDefine.AudioStyle.Confirm);
}
