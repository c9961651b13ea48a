/*
 * Loads an audio bank by numeric id through the audio controller. The state is set to CompleteWait
 * right after the call, so completion reaches listeners on the next updateState.
 */
using UnityEngine;
using CyviDor;

namespace CyviDor
{
	/// <summary>
	/// 加载 bank资源项
	/// </summary>
	public class LoadAssetBankItem:LoadAsset {

		private int m_bankId;

		public LoadAssetBankItem(string name):base(name){

		}

		public void setAsset(string bankStr){
			// A string that does not parse leaves m_bankId at 0.
			int.TryParse(bankStr,out m_bankId);
		}

		override protected void loadInner ()
		{
			base.loadInner ();
			setStateLoading();
			ApplicationControllerCenter.getInstance().audioApplicationController().loadBank(m_bankId);
			setStateCompleteWait();

		}

		override protected void loadNowInner ()
		{
			base.loadNowInner ();
			ApplicationControllerCenter.getInstance().audioApplicationController().loadBank(m_bankId);
			setStateCompleteWait();
		}
	}
}
