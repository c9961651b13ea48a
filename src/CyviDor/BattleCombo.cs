/*
 * Shows a combo counter built from a rank sprite name and digit sprites, all drawn from the
 * background's atlas. init must run before any update, because it creates the number proxy and
 * pre-creates the background tween, three digit sprites and their pop tweens. Each updateCombo
 * call either fades the widget out, rescales its alpha from the remaining keep time, or, when the
 * combo changed, picks a rank from the suit table, lays out the digits through sortNumberText and
 * replays their pop tweens. The rank-to-name cache is static and shared by every instance.
 */
using UnityEngine;
using System.Collections.Generic;

namespace CyviDor
{
	/// <summary>
	/// Combo counter. Its opacity fades with the remaining keep time, and its rank sprite is chosen
	/// from the suit table.
	/// </summary>
	public class BattleCombo : UIWrapper
	{
		/// <summary>
		/// Divisor for the fade: a keepTime of 3 gives full opacity, and smaller values scale it
		/// down linearly.
		/// </summary>
		public const float COMMON_KEEP_TIME = 3;//让combo 显示的时间

		public UISpriteWrapper m_background;//底图

		/// <summary>
		/// Passed to sortNumberText as ints, so any fractional part is dropped.
		/// </summary>
		public Vector2 comboOffset = new Vector2 (-55, -100);
		public int comboGap;

		/// <summary>
		/// Last alpha requested; setCombo applies it after laying out the digits, even when
		/// setAlpha was told not to update.
		/// </summary>
		private float m_currentAlpha;
		private int m_currentLevel = -1;
		private string m_sCurrentLevel = "0";
		/// <summary>
		/// x is the minimum combo, y is the maximum and z is the rank. Entries are checked in list
		/// order.
		/// </summary>
		public List<Vector3> m_suitList = new List<Vector3>();//连击的区间 以及 级数
		private List<UISpriteWrapper> m_numberSprites = new List<UISpriteWrapper>();

		private int m_lastCombo;
		private bool m_comboChange;
		private UITweenQueueWrapper m_backgroundTweenWrapper;
		private List<UITweenQueueWrapper> m_numberTweenWrappers;
		private string strComb;

		protected override void onDispose (bool destroy)
		{
			base.onDispose (destroy);

			UIWrapperHelper.instance.dispose(m_background, false, destroy, true);
			m_background = null;
			UIWrapperHelper.instance.dispose< UISpriteWrapper >(m_numberSprites, false, destroy, true);
			m_numberSprites = null;
			UIWrapperHelper.instance.dispose(m_backgroundTweenWrapper, false, destroy, true);
			m_backgroundTweenWrapper = null;
			UIWrapperHelper.instance.dispose< UITweenQueueWrapper >(m_numberTweenWrappers, false, destroy, true);
			m_numberTweenWrappers = null;

			// The proxy exists only after init, so a widget disposed before init skips this.
			if (m_numberProxy != null)
			{
				m_numberProxy.dispose();
				m_numberProxy = null;
			}
		}

        private NumberAtlasProxy m_numberProxy;
        public void init()
        {
			//初始化 numberProxy
            m_numberProxy = new NumberAtlasProxy();
            // The proxy draws digits from the same atlas as the background.
            m_numberProxy.uiAltas = m_background.atlas;
			
			//预创建动画
			preCreate();
        }

		///更新 combo值
		public void updateCombo(int combo, float keepTime)
		{
			//combo 消失后， 不需要清理图标。 当出现伤害统计 页面时， 全部关闭即可(即使全部关闭时， combo消失了， 也不需要单独作处理)
			if (keepTime <= 0)
			{
				// Returns before m_lastCombo is updated, so if the same combo comes back after
				// fading out, it counts as unchanged and the digits are not laid out again.
				setAlpha(0, false);
				return;
			}

			// m_lastCombo starts at 0, so a first combo of 0 counts as unchanged and only sets the
			// alpha.
			m_comboChange = m_lastCombo != combo;
			m_lastCombo = combo;
			show();

			if (m_comboChange)
			{
				// Alpha is the share of COMMON_KEEP_TIME left, e.g. 1.5 s gives 0.5. A keepTime
				// above 3 gives an alpha above 1. When the combo changed, the alpha is only stored
				// here and applied in setCombo after the digits are laid out.
				setAlpha(keepTime / COMMON_KEEP_TIME, true);
				setCombo(combo);
			}
			else
			{
				setAlpha(keepTime / COMMON_KEEP_TIME, false);
			}
		}

		public void resetCombo ()
		{
			// Hides only through alpha; the rank, the digits and m_lastCombo stay as they were.
			setAlpha(0f);
		}

        /// <summary>
        /// 初始化背景的动画
        /// </summary>
        private void initBackgroundTween()
        {
            // Built once; later calls reuse the same wrapper.
            if (m_backgroundTweenWrapper == null)
            {
                //initwrapper
                UITweenDataQueue tweenQueue = new UITweenDataQueue();
                tweenQueue.setQueueType(UITweenDataQueue.QueueType.Order);
                //xing-tu
                UITweenData tweenData = new UITweenData(UITweenData.TweenType.Position);
                tweenData.fromCurrentX = UITweenData.TweenFromType.None;
                tweenData.fromCurrentY = UITweenData.TweenFromType.Current;
                tweenData.fromCurrentZ = UITweenData.TweenFromType.Current;
                // Only X comes from these values while Y and Z stay current, so the background
                // slides from x = -120 to 0 over 0.1 s, then fades from 0 to 1 over 0.05 s.
                tweenData.setFrom(new Vector3(-120, 0, 0));
                tweenData.toCurrentX = UITweenData.TweenFromType.None;
                tweenData.toCurrentY = UITweenData.TweenFromType.Current;
                tweenData.toCurrentZ = UITweenData.TweenFromType.Current;
                tweenData.setTo(new Vector3(0, 0, 0));
                tweenData.duration = 0.1f;
                tweenData.ignoreTimeScale = false;
                tweenQueue.addData(tweenData);
                //jin-tu
                tweenData = new UITweenData(UITweenData.TweenType.Alpha);
                tweenData.fromCurrentX = UITweenData.TweenFromType.None;
                tweenData.setFrom(0f);
                tweenData.toCurrentX = UITweenData.TweenFromType.None;
                tweenData.setTo(1f);
                tweenData.duration = 0.05f;
                tweenData.ignoreTimeScale = false;
                tweenQueue.addData(tweenData);

                m_backgroundTweenWrapper = UITweenHelper.instance.createTweenQueueWrapper(m_background.gameObject, tweenQueue);
                m_backgroundTweenWrapper.preCreate();
            }
        }

        private void initNumberTween(int index, GameObject go, bool needPreCreate = false)
        {
            if (m_numberTweenWrappers == null)
            {
                m_numberTweenWrappers = new List<UITweenQueueWrapper>();
            }
            // Pads with nulls so index can be assigned directly even when it is beyond the current
            // count.
            while (index >= m_numberTweenWrappers.Count)
            {
                 m_numberTweenWrappers.Add(null);
            }

            //initwrapper
            if (m_numberTweenWrappers[index] == null)
            {
                UITweenDataQueue tweenQueue = new UITweenDataQueue();
                tweenQueue.setQueueType(UITweenDataQueue.QueueType.Abreast);

                // Each digit grows to 1.5 times its size and shrinks back, 0.05 s per step.
                UITweenData tweenData = new UITweenData(UITweenData.TweenType.Scale);
                tweenData.setFrom(Vector3.one);
                tweenData.setTo(new Vector3(1.5f, 1.5f, 1.5f));
                tweenData.duration = 0.05f;
                tweenData.ignoreTimeScale = false;
                tweenQueue.addData(tweenData);
                
                tweenData = new UITweenData(UITweenData.TweenType.Scale);
                tweenData.setFrom(new Vector3(1.5f, 1.5f, 1.5f));
                tweenData.setTo(Vector3.one);
                tweenData.duration = 0.05f;
                tweenData.ignoreTimeScale = false;
                tweenQueue.addData(tweenData);

                // setCombo calls this without needPreCreate, so a digit sprite with no wrapper
                // gets one lazily and unprepared.
                m_numberTweenWrappers[index] = UITweenHelper.instance.createTweenQueueWrapper(go, tweenQueue);
                if (needPreCreate)
                {
                    m_numberTweenWrappers[index].preCreate();
                }
            }
        }
        
        /// <summary>
        /// 预创建动画
        /// </summary>
        protected void preCreate()
        {
            //预创建动画
            initBackgroundTween();
            UISpriteWrapper numberSprite = null; 
			// Three digit sprites are made up front. Digits are drawn by sortNumberText into this
			// list.
			while (m_numberSprites.Count < 3)//最大精度
			{
                numberSprite = UIWrapperCreator.instance.createUISpriteWrapper(gameObject, UIBasicSprite.Type.Simple, m_background.atlas, string.Empty, true, UIWidget.Pivot.Left, m_background.depth + 1);
                numberSprite.dontDestroyDisable = true;
                addChild(numberSprite);
                m_numberSprites.Add(numberSprite);
                // Count-1 is the index of the sprite just added, which keeps tween n paired with
                // sprite n.
                initNumberTween(m_numberSprites.Count-1, numberSprite.gameObject, true);
			}
        }
		
		///更新combo数量相关的图标
		public void setCombo(int combo)
		{
			changeSuit(getSuit(combo));
			
			// The rank name is passed as the prefix, the digits are right-pivoted at comboOffset,
			// and their depth is one above the background so they draw over it.
			UIUtility.sortNumberText(m_sCurrentLevel, '\0', combo, gameObject, this, m_numberProxy, m_numberSprites, comboGap, UIWidget.Pivot.Right, UIWidget.Pivot.Right, m_background.depth + 1, (int)comboOffset.x, (int)comboOffset.y, m_currentAlpha, true);
            localAlpha = m_currentAlpha;
			
            m_comboChange = false;
            if (m_comboChange)
            {
                //生成背景板
                UITweenHelper.instance.replayTween(m_backgroundTweenWrapper, false, false);
            }
            // Only digits that sortNumberText left active get the pop tween; inactive ones are
            // skipped.
            for (int index = 0, total = m_numberSprites.Count; index < total; index++)
            {
                if (!m_numberSprites[index].gameObject.activeSelf)
                {
                    continue;
                }
                //生成数字板
                initNumberTween(index, m_numberSprites[index].gameObject);
                UITweenHelper.instance.replayTween(m_numberTweenWrappers[index]);
            }
		}
		
		///设置整个显示的透明度
		public void setAlpha (float alpha, bool doNotUpdate = false)
		{
			// Stored even when doNotUpdate is true, so that setCombo can apply it later.
			m_currentAlpha = alpha;
            if (!doNotUpdate)
            {
                localAlpha = alpha;
            }
		}
		
		///添加级数表
        private static Dictionary<int, string> dicSuitStr = new Dictionary<int, string>();
		public void addSuit (int suit, int min, int max)
		{
			// Stored as floats and truncated back to int in getSuit.
			Vector3 vec = new Vector3 (min, max, suit);
			m_suitList.Add (vec);
		}
		
		///通过值获取级数
		protected int getSuit(int value) 
		{
			// Negative combos are treated as 0.
			if (value < 0)
			{
				value = 0;
			}
			
			int total = m_suitList.Count;
			for (int index = 0; index < total; index++)
			{
				// The last entry ignores its maximum, so with entries (0,9,1), (10,19,2) and
				// (20,0,3) a combo of 25 misses the first two and returns rank 3.
				if (index == total - 1)//最高等级
				{
					if (value >= (int)m_suitList[index].x)
					{
						return (int)m_suitList[index].z;
					}
				}
				else
				{
					if (value >= (int)m_suitList[index].x)
					{
						if (value <= (int)m_suitList[index].y)
						{
							return (int)m_suitList[index].z;
						}
					}
				}
			}
			// Reached when no entry matches or the list is empty; rank 0 is then used.
			return 0;
		}
		
		///改变级数
		protected void changeSuit(int suit)
		{
			// An unchanged rank keeps the cached name. m_currentLevel starts at -1, so the first
			// call always sets it.
			if (m_currentLevel.Equals(suit))
			{
				return;
			}
			
			m_currentLevel = suit;
            // dicSuitStr is static, so every BattleCombo shares the generated "Combo{n}" names
            // instead of formatting a new string on each rank change.
            if (dicSuitStr.ContainsKey(suit))
            {
                m_sCurrentLevel = dicSuitStr[suit];
            }
            else
            {
                m_sCurrentLevel = string.Format("Combo{0}", m_currentLevel);
                dicSuitStr.Add(m_currentLevel, m_sCurrentLevel);
            }
		}
	}
}
