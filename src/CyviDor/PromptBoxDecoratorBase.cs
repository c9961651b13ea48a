/*
 * Base for prompt-box decorators. A subclass binds to a ComplexPromptMessageBox's widgets in
 * bindComplexBox and fills them in updateContent. It answers updateContentOnClick with true when
 * it showed more content; the default answer is false. Shared helpers wrap label text in a color
 * tag and move the arrow and restart its bob tween, and dispose runs onDispose at most once.
 */
using UnityEngine;

namespace CyviDor
{
    /// <summary>
    /// 在弹出框的基础上做更高层次的修饰。确认后的行为。
    /// 弹出框逻辑中不再做修饰，而是放在这里。根据具体的游戏需求做不同的扩展。
    /// Box结构中只基础部分的按钮和文本类，更加细化的UI元素修饰由具体的Decorator完成。
    /// </summary>
    [ExecuteInEditMode]
    public abstract class PromptBoxDecoratorBase : MonoBehaviour, IDispose
    {
        // 展示过渡效果ID
        public int showTweenId = -1;
        // 隐藏过度效果ID
        public int hideTweenId = -1;

        public int m_minWidth;
        public int m_minHeight;
        /// <summary>
        /// 箭头和背景中心点的偏移
        /// </summary>
        public float arrowOffsetX;
        public float arrowOffsetY;
        /// <summary>
        /// 位置可以以bg为准计算出来
        /// </summary>
        public UISpriteWrapper arrow;

        /// <summary>
        /// 各范围上是指合计余量长度，如果是单个，要除以2.
        /// </summary>
        public Vector4 padding = Vector4.zero;

        public TweenPosition arrowTween;

        protected PromptBoxDecoratorBase()
        {

        }

        /// <summary>
        /// Color markup with the hex color first; with the default color, "Hi" becomes
        /// "[f5d096]Hi[-]".
        /// </summary>
        public static string normalLabelFormat = "[{0}]{1}[-]";
        public string normalTextColor = "f5d096";

        public virtual void bindComplexBox(ComplexPromptMessageBox box)
        {
            arrow = box.arrow;
            if (arrow != null)
            {
                arrowTween = arrow.GetComponent<TweenPosition>();
            }
            else
            {
                arrowTween = null;
            }
        }

        public virtual void updateContent(PromptInfo info)
        {

        }

        public virtual bool updateContentOnClick()
        {
            return false;
        }

        protected void updateArrowPosition(float baseX, float baseY)
        {
            if (arrow == null)
            {
                return;
            }
            arrow.x = baseX + arrowOffsetX;
            arrow.y = baseY + arrowOffsetY;
            // The tween restarts from the arrow's new position and moves 8 units down over half a
            // second, so each relayout restarts the bob.
            arrowTween.from = arrow.transform.localPosition;
            arrowTween.to = arrowTween.from + new Vector3(0, - 8, 0);
            arrowTween.duration = 0.5f;
            arrowTween.ResetToBeginning();
            arrowTween.PlayForward();
        }

        protected void setLabelContent(UILabelWrapper wrapper, string content)
        {
            if (wrapper == null)
            {
                return;
            }
            // Null or empty text clears the label rather than leaving a bare color tag.
            if (!string.IsNullOrEmpty(content))
            {
                wrapper.setText(string.Format(normalLabelFormat, normalTextColor, content));
            }
            else
            {
                wrapper.clearText();
            }
        }

        public virtual void clear()
        {

        }

        #region IDispose Members

        /// <summary>
        /// Set before onDispose runs, so a second dispose call returns at once.
        /// </summary>
        bool m_disposed;
        public void dispose(bool destroy)
        {
            if (m_disposed)
            {
                return;
            }
            m_disposed = true;
            onDispose();
        }

        protected virtual void onDispose()
        {
        }

        #endregion
    }
}
