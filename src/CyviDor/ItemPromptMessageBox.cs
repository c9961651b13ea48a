/*
 * Shows reward lines, up to four per page, each with a text row and an icon. `setDataInner` takes
 * entries off the front of the `PromptItemInfo` items list, which changes the caller's info. Each
 * mask click calls `setData` again with the same info to show the next batch. Once the list is
 * empty, a click closes through the base class, and prompts with `autoDisappear` ignore clicks.
 */
using UnityEngine;
using System.Collections.Generic;

namespace CyviDor
{
	// 没有用到这个
	[System.Obsolete( "no use" )]
	public class ItemPromptMessageBox : PromptClickableMessageBox
	{
		public int contentPaddingY;
		public int contentGap;
		public UISpriteWrapper background;

		public UIWrapper contentContainer;
		public List<UILabelWrapper> contents = new List<UILabelWrapper>();
		public List<UIHookWrapper> icons = new List<UIHookWrapper>();

		public UIWrapper container;

		private PromptItemInfo m_itemInfo;

		public ItemPromptMessageBox()
		{

		}

		protected override void onDispose( bool destroy )
		{
			base.onDispose( destroy );
			UIWrapperHelper.instance.dispose( background, false, destroy );
			background = null;
			UIWrapperHelper.instance.dispose( contentContainer, false, destroy );
			contentContainer = null;
			UIWrapperHelper.instance.dispose( contents, false, destroy );
			contents = null;
			UIWrapperHelper.instance.dispose( icons, false, destroy );
			icons = null;
		}

		protected override void onMaskClick(GameObject go)
		{
			if( m_itemInfo == null )
			{
				base.onMaskClick( go );
				return;
			}

			if( m_itemInfo.autoDisappear )
			{
				return;
			}

			// An empty list means every entry has been shown, so the stored info is dropped before
			// closing.
			if( m_itemInfo.items.Count <= 0 )
			{
				m_itemInfo = null;
				base.onMaskClick( go );
			}
			else
			{
				setData( m_itemInfo );
			}
		}

		protected override void setDataInner(PromptInfo info)
		{
			base.setDataInner( info );

			m_itemInfo = info as PromptItemInfo;

			container.transform.localPosition = info.offset;

			float cd = 0.0f;
			int h = 0;
			// Each pass removes one entry whether or not `setItemData` accepts it; rejected
			// entries hide their row and take no space.
			for( int i = 0; i < 4; ++i )
			{
				if( m_itemInfo.items.Count > 0 )
				{
					if( setItemData( i, m_itemInfo.items[0] ) )
					{
						contents[i].show();
						icons[i].show();

						// Rows stack downward: heights 30 and gap 6 place them at y 0, -36 and
						// -72, each icon half a row below its text's y.
						contents[i].y = cd;
						icons[i].y = contents[i].y - contents[i].height * 0.5f;
                        
						h += ( contents[i].height + contentGap );
						cd -= ( contents[i].height + contentGap );
					}
					else
					{
						contents[i].hide();
						icons[i].hide();
					}
					m_itemInfo.items.RemoveAt( 0 );
				}
				else
				{
					contents[i].hide();
					icons[i].hide();
				}
			}

			// Two rows of 30 with gap 6 give h 72, so the block is 66 high, the container sits at
			// y 33 and the background is 66 plus twice the padding; with no rows, both values come
			// out `contentGap` less.
			contentContainer.y = ( h - contentGap ) * 0.5f;
			background.height = h - contentGap + contentPaddingY * 2;

			if( m_itemInfo.autoDisappear )
			{
				// 自动消失
			}
			else
			{
				// Only prompts closed by a click get the bobbing arrow.
				updateArrowPosition( background.y - background.height * 0.5f );
			}
		}

		/// <summary>
		/// Looks the key up as an item in config table 32; function type 11 uses the pet name.
		/// Otherwise it treats the key as a numeric attribute if shown as a number. Returns false
		/// when neither applies, with the row left unchanged.
		/// </summary>
		protected bool setItemData( int index, KeyValueVO vo )
		{
			ItemConfigData item = ConfigDataManagerCenter.getInstance().getData( 32, vo.m_key ) as ItemConfigData;
			if( item != null )
			{
				string itemName = item.getHtmlName();
				// 宠物卡
				if (item.getFuncType() == 11) 
				{
					itemName = item.getPetHtmlName();
				}

				string s = LanguageConfig.instance.getCommonString( 358, itemName, vo.m_value );
				contents[index].setText( s );

				icons[index].setHookData( ResourcePath.ITEM_ICON_ATLAS, item.getIconID().ToString() );

				return true;
			}
			else if( ConfigDataUtility.isShowNumValue( vo.m_key ) )
			{
				string attrName = ConfigDataManagerCenter.getNumAttriName( vo.m_key );
				string s = LanguageConfig.instance.getCommonString( 357, vo.m_value, attrName );
				contents[index].setText( s );

				icons[index].setHookData( ResourcePath.NUM_ICON_ATLAS, vo.m_key.ToString() );
				return true;
			}
			return false;
		}

		/// <summary>
		/// Also empties every icon hook, not only those used by the last page.
		/// </summary>
		public override void clear()
		{
			base.clear();
			int len = icons.Count;
			for( int i = 0; i < len; ++i )
			{
				icons[i].clearHookData();
			}
		}
	}
}
