/*
 * Holds the enums shared by the prompt controller and the PromptInfo classes: the sound a box
 * plays, its buttons, its layout kind, and a list of display types.
 */
using UnityEngine;

namespace CyviDor
{
    /// <summary>
    /// 提示系统的定义类
    /// </summary>
    public class PromptDefine
    {
        /// <summary>
        /// 播放的声音样式.
        /// </summary>
        public enum AudioStyle
        {
            /// <summary>
            /// PromptInfo's constructor defaults to None, and showSimplePromptMessageBox passes it
            /// too.
            /// </summary>
            None,
            Common,
            Error,
            Confirm,
            Item,
            AcceptTask,
            CommitTask,
            CompleteTask,
            NewTask
        };

        /// <summary>
        /// 提示框的按钮样式.
        /// </summary>
        public enum ButtonStyle
        {
            None,
            Ok,
            Cancel,
        };

        /// <summary>
        /// 显示细节类型.
        /// </summary>
        public enum DisplayDetails
        {
            Simple,
            Confirm,
            Item,
            Assist,
            Guide,
            ItemConfirm,
            CostConfirm,
        }

        public enum DisplayType
        {
            ComplexConfirm, //可客户点击的复杂提示面板
            ComplexClickable, //可客户点击的复杂提示面板
            ComplexAuto, //自动消失的复杂提示面板
            ComplexCost,//有Cost显示的复杂面板
            Max,
        }

    }
}
