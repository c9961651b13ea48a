/*
 * Shows a floating text effect and an icon-plus-text panel. EffectUILablWrapper.showEffectTxt sets
 * the text and then starts one parallel tween group. The label drifts by (addx, addy), pops in
 * through a two-step scale sequence, and runs an alpha step once the pop is over. When the group
 * reports completion with the key "end", the label destroys itself. IconTextWrapper holds an icon,
 * two labels and a background sprite. It can clear its texts and icon, or show an attribute icon
 * with a value.
 */
using UnityEngine;

namespace CyviDor
{
    /// <summary>
    /// A one-shot effect label that destroys itself from its own tween-complete callback, so each
    /// shown text needs its own instance.
    /// </summary>
    public class EffectUILablWrapper : UILabelWrapper, IUITweenWrapperEventListener
    {
        /// <summary>
        /// addx and addy are the offset of the move tween; with the defaults the text travels (0,
        /// 80, 0).
        /// </summary>
        public int addx= 0;
        public int addy = 80;
        /// <summary>
        /// secs is the length of the move and of the alpha step. zoneBigSecs and zoneSmallSecs are
        /// the grow and shrink steps of the pop; their sum is also the alpha step's delay.
        /// </summary>
        public float secs = 0.5f;
        public float zoneBigSecs = 0.1f;
        public float zoneSmallSecs = 0.1f;


        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
        }

        public void showEffectTxt(string strTxt)
        {
            text = strTxt;
            localDepth = 8;

            // The Abreast queue runs its three entries side by side: the move, the nested scale
            // queue, and the alpha step.
            UITweenDataQueue parallelQueue = new UITweenDataQueue();
            parallelQueue.setQueueType(UITweenDataQueue.QueueType.Abreast);
            UITweenData dataPosion = new UITweenData(UITweenData.TweenType.Position);
            // Every axis of both ends of the move is flagged Current, with from set to zero and to
            // set to (addx, addy, 0).
            dataPosion.fromCurrentX = UITweenData.TweenFromType.Current;
            dataPosion.fromCurrentY = UITweenData.TweenFromType.Current;
            dataPosion.fromCurrentZ = UITweenData.TweenFromType.Current;
            dataPosion.toCurrentX = UITweenData.TweenFromType.Current;
            dataPosion.toCurrentY = UITweenData.TweenFromType.Current;
            dataPosion.toCurrentZ = UITweenData.TweenFromType.Current;
            dataPosion.setFrom(Vector3.zero);
            dataPosion.setTo(new Vector3(addx, addy, 0));
            dataPosion.duration = secs;
            dataPosion.ignoreTimeScale = false;

            parallelQueue.addData(dataPosion);

            // scaleQueue takes the default queue type; the grow and shrink steps are meant to run
            // one after the other while the move keeps going beside them.
            UITweenDataQueue scaleQueue = new UITweenDataQueue();
            dataPosion = new UITweenData(UITweenData.TweenType.Scale);
            dataPosion.fromCurrentX = UITweenData.TweenFromType.Current;
            dataPosion.fromCurrentY = UITweenData.TweenFromType.Current;
            dataPosion.fromCurrentZ = UITweenData.TweenFromType.Current;
            dataPosion.setFrom(Vector3.zero);
            // The first scale step goes from zero to 1.5 over zoneBigSecs, which is 0.1 s by
            // default.
            dataPosion.setTo(new Vector3(1.5f, 1.5f, 1.5f));
            dataPosion.duration = zoneBigSecs;
            dataPosion.ignoreTimeScale = false;

            scaleQueue.addData(dataPosion);

            dataPosion = new UITweenData(UITweenData.TweenType.Scale);
            dataPosion.fromCurrentX = UITweenData.TweenFromType.Current;
            dataPosion.fromCurrentY = UITweenData.TweenFromType.Current;
            dataPosion.fromCurrentZ = UITweenData.TweenFromType.Current;
            dataPosion.setFrom(Vector3.zero);
            // The second scale step settles back to 1.0 over zoneSmallSecs, so with the defaults
            // the pop lasts 0.2 s in all.
            dataPosion.setTo(new Vector3(1.0f, 1.0f, 1.0f));
            dataPosion.duration = zoneSmallSecs;
            dataPosion.ignoreTimeScale = false;

            scaleQueue.addData(dataPosion);


            // The nested scale queue counts as one branch of parallelQueue, so the pop runs
            // during the move.
            parallelQueue.addData(scaleQueue);

            UITweenData dataAlpha = new UITweenData(UITweenData.TweenType.Alpha);
            dataAlpha.fromCurrentX = UITweenData.TweenFromType.Current;
            // Alpha is held at 0 from start to end of this step.
            dataAlpha.setFrom(0f);
            dataAlpha.setTo(0f);
            dataAlpha.duration = secs;
            // The alpha step waits until the pop is over. With the defaults that is a 0.2 s delay
            // plus 0.5 s, so it ends at 0.7 s, after the 0.5 s move.
            dataAlpha.delay = zoneBigSecs + zoneSmallSecs;
            dataAlpha.ignoreTimeScale = false;

            parallelQueue.addData(dataAlpha);

            // The "end" string is passed as the tween's param and comes back through getParam in
            // onUITweenWrapperComplete.
            UITweenHelper.instance.startTween(gameObject, parallelQueue, "end", this);
        }

        public void onUITweenWrapperComplete(IUITweenWrapper tween)
        {
            // A tween with no param is ignored. A non-null param must be a string, because the
            // cast below would throw on any other type.
            if(tween.getParam() != null)
            {
                string tweenKey = (string)tween.getParam();
                if(tweenKey.Equals("end"))
                {
                    // Only the "end" key destroys the label. After this call the wrapper must not
                    // be used.
                    UIWrapperHelper.instance.destroy(this, true, true);
                }
            }
        }
    }

    /**
     * @brief 图标-文字框
     * */
    public class IconTextWrapper : UIParamWrapper
    {
        /// <summary>
        /// Child widgets assigned outside this class. onDispose releases each of them and sets it
        /// to null.
        /// </summary>
        public UISpriteWrapper m_iconSP;
        public UILabelWrapper m_label;
        public UILabelWrapper m_content;
        public UISpriteWrapper m_bgSp;

        protected override void onInitWrapper()
        {
            base.onInitWrapper();
        }

        protected override void onDispose(bool destroy)
        {
            // The base class is disposed first. Then each child is disposed with the same destroy
            // flag and its field is nulled, so later calls see null rather than a released widget.
            base.onDispose(destroy);

            UIWrapperHelper.instance.dispose(m_iconSP, false, destroy, true);
            m_iconSP = null;

            UIWrapperHelper.instance.dispose(m_label, false, destroy, true);
            m_label = null;

            UIWrapperHelper.instance.dispose(m_content, false, destroy, true);
            m_content = null;

            UIWrapperHelper.instance.dispose(m_bgSp, false, destroy, true);
            m_bgSp = null;
        }

        /**
         * @brief 重置文本框
         * */
        public void reset()
        {
            // Each field is null-checked, so reset can run on a partly wired panel. m_bgSp is left
            // as it is.
            if(m_label != null)
            {
                m_label.text = string.Empty;
            }

            if(m_content != null)
            {
                m_content.text = string.Empty;
            }

            if(m_iconSP != null)
            {
                m_iconSP.spriteName = string.Empty;
            }
        }

        /// <summary>
        /// Unlike reset, this method does no null checks, so m_iconSP and m_label must both be
        /// assigned. The sprite name is "attr" combined with key, and the label shows the raw
        /// value.
        /// </summary>
        public void setLabelKeyValue(int key, int value)
        {
            //设置属性图片
            m_iconSP.spriteName = StringUtils.combine("attr", key);
            //设置属性值
            m_label.text = value.ToString();
        }


    }//class END
} //namespace END
