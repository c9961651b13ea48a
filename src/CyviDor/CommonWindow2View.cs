/*
 * Holds the shared popup's background sprite and its four panels: laba, pet drop, pop image and
 * dig. The mediator wires the background for clicks. reset hides every panel so the mediator's
 * initData can show only the one chosen by its index. Only the laba and pet panels are also reset
 * here; the others are reset in initData. Dispose releases each child and drops its reference.
 */
using UnityEngine;
using PureMVC.Interfaces;

	 namespace CyviDor
	{
	 	/// <summary>
		/// 通用通知界面2
		/// </summary>
		public class CommonWindow2View : UIWindowWrapper
		{
			/// <summary>
			/// 背景
			/// </summary>
			public UISpriteWrapper m_bgSp;
			/// <summary>
			/// 喇叭发送
			/// </summary>
			public LaBaSendWrapper m_labaWrapper;
			/// <summary>
			/// 获得宠物
			/// </summary>
			public NPetDropWrapper m_petWrapper;
			/// <summary>
			/// 世界名将图片
			/// </summary>
			public PopImageWrapper m_popWrapper;
			/// <summary>
			/// 抽卡挖魄气
			/// </summary>
			public DigCardWrapper m_digWrapper;

			protected override void onDispose (bool destroy)
			{
				base.onDispose (destroy);
				UIWrapperHelper.instance.dispose(this.m_bgSp,false,destroy,true);
				this.m_bgSp=null;
				UIWrapperHelper.instance.dispose(this.m_labaWrapper,false,destroy,true);
				this.m_labaWrapper=null;
				UIWrapperHelper.instance.dispose(this.m_petWrapper,false,destroy,true);
				this.m_petWrapper=null;
				UIWrapperHelper.instance.dispose(this.m_popWrapper,false,destroy,true);
				this.m_popWrapper=null;
				
				UIWrapperHelper.instance.dispose(this.m_digWrapper,false,destroy,true);
				this.m_digWrapper=null;
			}

			protected override void onInitWrapper ()
			{
				base.onInitWrapper ();
			}
			
			/// <summary>
			/// 重置
			/// </summary>
			public void reset(){
				this.m_labaWrapper.hide();
				this.m_labaWrapper.reset();
				this.m_petWrapper.hide();
				this.m_petWrapper.reset();
				this.m_popWrapper.hide();
				this.m_digWrapper.hide();
			}
		}
	 }
