/*
 * Shows the pet offered by the recharge activity keyed by ReChargeActConfigData.RE_LING_SHOU: its
 * name, a rendered model, and a go button that sends OPEN_LING_SHOU_BY with the pet id.
 */
using UnityEngine;

namespace CyviDor
{
	public class VipLingShouWrapper : UIWrapper, IUIButtonWrapperEventListener
	{
		public UIRenderHookWrapper m_petAvatar;

		public UILabelWrapper m_nameTxt;

		public UIImageButtonWrapper m_btnGo;

		public VipLingShouWrapper()
		{
		}

		protected override void onDispose(bool destroy)
		{
			base.onDispose(destroy);
			UIWrapperHelper.instance.dispose(this.m_petAvatar, false, destroy, true);
			this.m_petAvatar = null;
			UIWrapperHelper.instance.dispose(this.m_nameTxt, false, destroy, true);
			this.m_nameTxt = null;
			UIWrapperHelper.instance.dispose(this.m_btnGo, false, destroy, true);
			this.m_btnGo = null;
		}

		protected override void onInitWrapper()
		{
			base.onInitWrapper();
			this.m_btnGo.addListener(this);
		}

		public void reset()
		{
			// Clears the cached model id so the next setDetail renders the model again.
			this.m_petAvatar.setParam(0);
		}

		public void setDetail()
		{
			// The go button is visible only while the player has the LingShou system open.
			if (AppCC.instance.myPlayerController.isSysOpen((int)com.bridano.v2.enm.kSysID.enmSystemID_LingShou))
			{
				this.m_btnGo.show();
			}
			else
			{
				this.m_btnGo.hide();
			}
			ReChargeActConfigData reChargeActConfigData = CDMC.instance.getData(201, ReChargeActConfigData.RE_LING_SHOU) as ReChargeActConfigData;
			// Only the first id in the activity's param list is used; it also becomes the go
			// button's param.
			int lingShouId = reChargeActConfigData.getParamList()[0];
			this.m_btnGo.setParam(lingShouId);
			LingShouConfigData lingShouConfigData = CDMC.instance.getData((int)ConfigDataType.LINGSHOU, lingShouId) as LingShouConfigData;
			this.m_nameTxt.text = reChargeActConfigData.getName();
			// The avatar param caches the model config id last rendered, so repeated setDetail
			// calls skip re-rendering the same model.
			int shownModelId = (int)this.m_petAvatar.getParam();
			if (shownModelId != lingShouConfigData.getConfigID())
			{
				AppCC.instance.textureRenderApplicationController().trySetRenderTextureByModelID(lingShouConfigData.getConfigID(), this.m_petAvatar, 917);
				shownModelId = lingShouConfigData.getConfigID();
				this.m_petAvatar.setParam(shownModelId);
			}
		}

		public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
		{
			if (wrapper.Equals(this.m_btnGo))
			{
				int lingShouId = (int)wrapper.getParam();
				ApplicationFacade.getInstance().SendNotification("OPEN_LING_SHOU_BY", lingShouId);
			}
		}

		public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
		{
		}

		public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
		{
		}
	}
}
