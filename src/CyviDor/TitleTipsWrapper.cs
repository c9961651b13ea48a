/*
 * Shows a title's tooltip: an avatar with the title over its head, a description, and one row per
 * attribute. onInitWrapper labels each attribute row once from its GameObject name and stores that
 * attribute ID as the row's parameter. setTitle reads those IDs back to pick values from the title
 * configuration. reset restores the avatar render and zeroes every row, and destory releases the
 * avatar's render texture.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CyviDor
{
	public class TitleTipsWrapper : UIWrapper
	{
		public List<TextFieldWrapper>	m_attrList						= null;
		public UILabelWrapper			m_descTxt						= null;
		public UIRoleRenderHookWrapper	m_avatar						= null;

		public TitleTipsWrapper ()
		{
		}
		override protected void onDispose(bool destroy)
		{
			base.onDispose(destroy);

			UIWrapperHelper.instance.dispose(m_avatar, false, destroy);
			m_avatar						= null;

			UIWrapperHelper.instance.dispose(m_attrList, false, destroy);
			m_attrList						= null;

			UIWrapperHelper.instance.dispose(m_descTxt, false, destroy);
			m_descTxt						= null;
		}
		override protected void onInitWrapper()
		{
			base.onInitWrapper();
			
			foreach (TextFieldWrapper wrapper in m_attrList)
			{
				// Each row's GameObject name must be an integer attribute ID, or int.Parse throws
				// FormatException.
				int attrID = int.Parse(wrapper.name);
				wrapper.m_SP.spriteName    = StringUtils.combine("icon_pkAttr_",attrID);
				wrapper.m_label.text = ConfigDataManagerCenter.getPkAttriName(attrID);
				wrapper.setParam(attrID);
			}
		}

		public void hideTitle()
		{
			m_avatar.showHeaderTitle(false);
		}

		public void reset()
		{
			ApplicationControllerCenter.getInstance().textureRenderApplicationController().trySetMyRenderTexture(m_avatar, 917, false);
			m_avatar.playRoleBehavior(917, true);
			m_avatar.showHeaderTitle(true);
			
			foreach (TextFieldWrapper wrapper in m_attrList)
			{
				wrapper.m_content.text = "0";
			}
			
			m_descTxt.text = string.Empty;
		}

		public void setTitle(int titleID)
		{
			TitleConfigData configData = ConfigDataManagerCenter.getInstance().getData(214, titleID) as TitleConfigData;
			// An unknown title leaves the previous text and values in place.
			if (configData == null) return;
			m_descTxt.text = configData.getDesc();
			
			foreach (TextFieldWrapper attrWrapper in m_attrList)
			{
				int attrID = (int)attrWrapper.getParam();
				
				int attrValue = 0;
				// The first matching key wins, and absent attributes show 0. With attributes
				// (3,50) and (5,20), row 5 shows 20 and row 7 shows 0.
				foreach (KeyValueVO keyValue in configData.getAttriList())
				{
					if (keyValue.m_key == attrID)
					{
						attrValue = keyValue.m_value;
						break;
					}
				}
				attrWrapper.m_content.text = attrValue.ToString();
			}


			if (configData != null)
			{
				// Resource type 0 passes the ID as the first argument; any other type passes it as
				// the second.
				if (configData.getResType() == 0)
				{
					m_avatar.setHeaderTitle(titleID, 0);
				}
				else
				{
					m_avatar.setHeaderTitle(0, titleID);
				}
			}
			else
			{
				m_avatar.clearHeaderTitle();
			}
		}

		public void destory()
		{
			if (m_avatar != null)
			{
				ApplicationControllerCenter.getInstance().textureRenderApplicationController().tryReleaseMyRenderTexture(m_avatar, true);
			}
		}
	}
}
