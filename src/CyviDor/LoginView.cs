/*
 * Login window that reads the saved local account, shows the version and account name, and
 * switches the hint, progress and loop effect displays on request. onInitWrapper chooses the
 * starting account from the local user list in platform mode 0, and in other modes empties and
 * disables the name input. The server address list is read through index-based getters, each entry
 * formatted by IPAddress. onDispose releases every wrapper through UIWrapperHelper and empties the
 * address list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace CyviDor
{
	internal class LoginView : UIWindowWrapper
	{
		public UIImageButtonWrapper m_btnLogin;

		public UIImageButtonWrapper m_btnChangeServer;

		public UIImageButtonWrapper m_btnWX;

		public UIImageButtonWrapper m_btnQQ;

		public UIImageButtonWrapper m_btnLoginSDK;

		public UIImageButtonWrapper m_btnBindAccount;

		public TextFieldWrapper m_serverLabel;

		public UITextInputWrapper m_nameInputTxt;

		public GameObject m_hintContainer;

		public UIBackgroundLabelWrapper m_hintLabel;

		public GameObject m_hintProgressContainer;

		public UIProgressBarWrapper m_hintProgress;

		public UILabelWrapper m_hintProgressLabel;

		public UIEffectHookWrapper m_loopEffect;

		public UISpriteWrapper m_black;

		public UILabelWrapper m_gameLabel;

		public UIWrapper m_loginContainer;

		public UISpriteWrapper m_logoSpt;

		public UILabelWrapper m_subLabel;

		public UILabelWrapper m_versionLabel;

		public UISpriteWrapper m_logoChuan;

		public UISpriteWrapper m_lightSpt;

		public List<UISpriteWrapper> m_frameSpts;

		public UISpriteWrapper m_bgFullSpt;

		public UISpriteWrapper m_bgSpt;

		/// <summary>
		/// Server addresses offered by the getters below; it may be null, which
		/// getServerAddressCount treats as empty.
		/// </summary>
		private List<LoginView.IPAddress> m_ipList;

		public LoginView()
		{
		}

		/// <summary>
		/// The two hint containers are plain GameObjects, so they are only dereferenced and not
		/// passed to the helper.
		/// </summary>
		protected override void onDispose(bool destroy)
		{
			base.onDispose(destroy);
			UIWrapperHelper.instance.dispose(this.m_btnLogin, false, destroy, true);
			this.m_btnLogin = null;
			UIWrapperHelper.instance.dispose(this.m_btnChangeServer, false, destroy, true);
			this.m_btnChangeServer = null;
			UIWrapperHelper.instance.dispose(this.m_btnWX, false, destroy, true);
			this.m_btnWX = null;
			UIWrapperHelper.instance.dispose(this.m_btnQQ, false, destroy, true);
			this.m_btnQQ = null;
			UIWrapperHelper.instance.dispose(this.m_btnLoginSDK, false, destroy, true);
			this.m_btnLoginSDK = null;
			UIWrapperHelper.instance.dispose(this.m_serverLabel, false, destroy, true);
			this.m_serverLabel = null;
			UIWrapperHelper.instance.dispose(this.m_nameInputTxt, false, destroy, true);
			this.m_nameInputTxt = null;
			UIWrapperHelper.instance.dispose(this.m_hintLabel, false, destroy, true);
			this.m_hintLabel = null;
			UIWrapperHelper.instance.dispose(this.m_hintProgress, false, destroy, true);
			this.m_hintProgress = null;
			UIWrapperHelper.instance.dispose(this.m_hintProgressLabel, false, destroy, true);
			this.m_hintProgressLabel = null;
			UIWrapperHelper.instance.dispose(this.m_loopEffect, false, destroy, true);
			this.m_loopEffect = null;
			UIWrapperHelper.instance.dispose(this.m_black, false, destroy, true);
			this.m_black = null;
			UIWrapperHelper.instance.dispose(this.m_logoSpt, false, destroy, true);
			this.m_logoSpt = null;
			UIWrapperHelper.instance.dispose(this.m_gameLabel, false, destroy, true);
			this.m_gameLabel = null;
			UIWrapperHelper.instance.dispose(this.m_subLabel, false, destroy, true);
			this.m_subLabel = null;
			UIWrapperHelper.instance.dispose(this.m_versionLabel, false, destroy, true);
			this.m_versionLabel = null;
			UIWrapperHelper.instance.dispose(this.m_btnBindAccount, false, destroy, true);
			this.m_btnBindAccount = null;
			UIWrapperHelper.instance.dispose(this.m_loginContainer, false, destroy, true);
			this.m_loginContainer = null;
			UIWrapperHelper.instance.dispose(this.m_logoChuan, false, destroy, true);
			this.m_logoChuan = null;
			UIWrapperHelper.instance.dispose(this.m_lightSpt, false, destroy, true);
			this.m_lightSpt = null;
			// The frame sprites are a list and use the generic list overload of dispose.
			UIWrapperHelper.instance.dispose<UISpriteWrapper>(this.m_frameSpts, false, destroy, true);
			this.m_frameSpts = null;
			UIWrapperHelper.instance.dispose(this.m_bgFullSpt, false, destroy, true);
			this.m_bgFullSpt = null;
			UIWrapperHelper.instance.dispose(this.m_bgSpt, false, destroy, true);
			this.m_bgSpt = null;
			// The list is emptied but kept.
			if (this.m_ipList != null)
			{
				this.m_ipList.Clear();
			}
			this.m_hintContainer = null;
			this.m_hintProgressContainer = null;
		}

		/// <summary>
		/// The account id must be settled before the name input below is filled from it.
		/// </summary>
		protected override void onInitWrapper()
		{
			List<LocalUserinfo> localUserNames = ApplicationControllerCenter.getInstance().localinfoController.getLocalUserNames();
			// In mode 0 the first saved local user becomes the account; with none saved, the id is
			// cleared only in the internet or bForBanShu builds and otherwise keeps its earlier
			// value.
			if (GameCommonInfo.PLATFORM_MODE == 0)
			{
				if (localUserNames != null && localUserNames.Count > 0)
				{
					GameCommonInfo.ACCOUNT_ID = localUserNames[0].sUserName;
				}
				else if (GameCommonInfo.bUsingInternet || GameCommonInfo.bForBanShu)
				{
					GameCommonInfo.ACCOUNT_ID = string.Empty;
				}
			}
			if (this.m_gameLabel != null)
			{
				if (GameCommonInfo.bShowLoginMsg)
				{
					this.m_gameLabel.show();
				}
				else
				{
					this.m_gameLabel.hide();
				}
			}
			if (this.m_versionLabel != null)
			{
				// Shows the game version with the PF_ID in brackets.
				this.m_versionLabel.text = string.Format("Ver.{0} ({1})", GameCommonInfo.GAME_VERSION, GameCommonInfo.PF_ID);
			}
			if (GameCommonInfo.PLATFORM_MODE == 0)
			{
				this.m_nameInputTxt.setText(GameCommonInfo.ACCOUNT_ID);
			}
			else
			{
				// Outside mode 0 the account is not typed in, so the input is emptied and locked.
				this.m_nameInputTxt.clearText();
				this.m_nameInputTxt.isEnabled = false;
			}
			// All three server label texts start blank until a server is shown.
			this.m_serverLabel.m_content.text = string.Empty;
			this.m_serverLabel.m_content2.text = string.Empty;
			this.m_serverLabel.m_label.text = string.Empty;
		}

		public int getServerAddressCount()
		{
			if (this.m_ipList != null)
			{
				return this.m_ipList.Count;
			}
			return 0;
		}

		/// <summary>
		/// Returns null for an out-of-range index instead of throwing.
		/// </summary>
		public LoginView.IPAddress getServerAddressAt(int index)
		{
			if (index >= 0 && index < this.m_ipList.Count)
			{
				return this.m_ipList[index];
			}
			return null;
		}

		public void showLoginUIs()
		{
			this.m_loginContainer.show();
		}

		public void hideLoginUIs()
		{
			this.m_loginContainer.hide();
		}

		public void showHintLabel(string content)
		{
			this.m_hintContainer.SetActive(true);
			this.m_hintLabel.setText(content, true);
		}

		public void hideHintLabel()
		{
			this.m_hintContainer.SetActive(false);
		}

		/// <summary>
		/// progress is a percentage on a 0 to 100 scale, so 40 fills the bar to 40 percent.
		/// </summary>
		public void showHintProgress(string content, int progress)
		{
			this.m_hintProgressContainer.SetActive(true);
			this.m_hintProgressLabel.setText(content);
			this.m_hintProgress.setValue((long)progress, 0L, 100L, false);
		}

		public void hideHintProgress()
		{
			this.m_hintProgressContainer.SetActive(false);
		}

		/// <summary>
		/// Does nothing when the prefab has no loop effect.
		/// </summary>
		public void showLoopEffect(bool showOrNot)
		{
			if (this.m_loopEffect == null)
			{
				return;
			}
			if (showOrNot)
			{
				this.m_loopEffect.show();
			}
			else
			{
				this.m_loopEffect.hide();
			}
		}

		/// <summary>
		/// One server entry; value is its display text, built once in the constructor.
		/// </summary>
		public class IPAddress
		{
			public string name = string.Empty;

			public string ip = string.Empty;

			public int port;

			public string value = string.Empty;

			public IPAddress(string vName, string vIP, int vPort)
			{
				this.name = vName;
				this.ip = vIP;
				this.port = vPort;
				// Name Main, host h and port 8000 give "[Main]h:8000"; later changes to the fields
				// do not update value.
				this.value = string.Format("[{0}]{1}:{2}", this.name, this.ip, this.port);
			}
		}
	}
}
