/*
 * Shows a pooled head display (name, gang, HP bar, level, titles, state icon, battle mark, prompt
 * and talk bubble) that floats above a player or above the player's boat. setupHeader binds the
 * player, requests a RoleHeaderSprite from PrefabPoolManager, fills its data and places it.
 * setInCity, setInSea and setInCopy rewrite the m_needShow* flags for the current scene and then
 * run processHeaderRefresh, which reapplies layout, visibility, data and position. update is
 * called repeatedly to follow the player and to drive the HP bar that appears on damage. release
 * returns the titles and the sprite to their pools, and the static helpers do the same layout,
 * placement, gang and camera work for a sprite this class does not own.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using CyviDor;

namespace CyviDor
{
	/// <summary>
	/// 玩家角色顶部头饰表现类.
	/// </summary>
	public class SPlayerHeaderInfo
	{
		/// <summary>
		/// Player whose data and position drive the header. It is set by setupHeader and cleared by
		/// release, and most methods expect it to be set.
		/// </summary>
		private IPlayer m_rolePlayer;							// 哪个玩家的头饰
		/// <summary>
		/// When true, positions use the boat's position, offset, height and scale, the name can
		/// include the boat name, and setInSea hides title, state icon and gang.
		/// </summary>
		private bool m_isBoatHeader;							// 是否是坐骑头饰
		/// <summary>
		/// Sprite requested from the header pool in initHeader and returned in release. It is null
		/// before setup and after release.
		/// </summary>
		private RoleHeaderSprite m_roleHeaderSprite;			// 头饰实例

		/// <summary>
		/// Visibility set only by show and hide. tryHide and tryShow act only while it is true, and
		/// update and updateHeaderHP return early while it is false.
		/// </summary>
		private bool m_activated;								// 头部信息是否激活
		
		/// <summary>
		/// The m_needShow* flags are overwritten by each setIn* method, applied by
		/// processUpdateHeaderVisible and read by resort for layout.
		/// </summary>
		private bool m_needShowLv;								// 是否显示等级
		private bool m_needShowName = true;						// 是否显示名字
		private bool m_needShowTitle;							// 是否显示称号
		private bool m_needShowGang = true;						// 是否显示帮派信息
		private bool m_needShowHp = true;						// 是否显示HP
		private bool m_needShowStateIcon;						// 是否显示头顶图标
		private bool m_needShowBattleStatus;					// 是否显示战斗标志
		/// <summary>
		/// Applied to the sprite by processUpdateHeaderVisible and updateHeaderGroupInfo; the
		/// setIn* methods switch it to white for other roles.
		/// </summary>
		private Color m_nameColor = Color.cyan;					// 名字的颜色

		/// <summary>
		/// While true, processUpdateHeaderPosition moves the talk label to the head UI world
		/// position on every update.
		/// </summary>
		private bool m_shownTalk;								// 是否显示聊天内容
		/// <summary>
		/// 受伤时HP显示判断.
		/// </summary>
		private bool m_judgeHpShow;
		/// <summary>
		/// Time.time of the last observed HP change; the bar fades once 5 seconds pass with no
		/// further change.
		/// </summary>
		private float m_judgeHpTime;
		/// <summary>
		/// Current HP last seen, truncated to int, and compared on each update to detect a change.
		/// </summary>
		private int m_judgeHpRecord;
		/// <summary>
		/// Becomes true on the first update where max HP is above 0, and no HP check runs before
		/// that. setInCopy resets it.
		/// </summary>
		private bool m_judgeInit;

		/// <summary>
		/// 头顶标题文字Y轴上的偏移值
		/// </summary>
		public static float m_headerOffsetY = 0.05f;

		/// <summary>
		/// The gang name shows only when the gang id is above 0. Otherwise it is hidden and
		/// cleared, so showGang has no effect for roles without a gang.
		/// </summary>
		public static void updateGangName(bool showGang, RoleData roleData, RoleHeaderSprite header)
		{
			// 是否显示帮派信息
			if(roleData.getGangID() > 0)
			{
				header.showGangName(showGang);
				int job = roleData.getGangJob();
				string gangName = roleData.getGangNameWithJob();
				header.setGangName(gangName);
			}
			else
			{
				header.showGangName(false);
				header.setGangName(string.Empty);
			}
		}

		// 根据显示内容重新计算位置(会立即执行)
		public static void sortRenderHeaderContent(RoleHeaderSprite header, RoleData roleData)
		{
			if (header == null)
			{
				return;
			}

			// Unlike resort, this static layout ignores any instance flags: it always counts the
			// name, decides on the gang only by gang id and always places the title container.
			bool needShowGang = roleData.getGangID() > 0;
			int index = 0;
			float pos = 0f;
			Vector3 localPos = Vector3.zero;

			// pos builds upward from the slot 0 offset plus the top of the name label. With offset
			// 0.1, name y 0.2 and text height 0.3 it gives 0.6, and nameBGOffset is added when a
			// name background exists.
			pos += header.getLayoutOffset(index);
			pos += header.nameLabel.transform.localPosition.y + header.nameLabel.textHeight;
			if (header.hasRoleNameBG())
			{
				pos += header.nameBGOffset;
			}
			index++;
			// The gang label sits at pos plus the slot 1 offset, and pos then moves past its text
			// height, so the title is placed directly above the gang.
			if (needShowGang)
			{
				pos += header.getLayoutOffset(index);
				localPos = header.gangLabel.transform.localPosition;
				localPos.y = pos;
				header.gangLabel.transform.localPosition = localPos;
				pos += header.gangLabel.textHeight;
			}
			index++;
			localPos = header.headTitleContainer.transform.localPosition;
			localPos.y = pos;
			header.headTitleContainer.transform.localPosition = localPos;

			// The name background is centred on the name label, at its y plus half its text
			// height.
			localPos = header.nameLabel.transform.localPosition;
			localPos.y += header.nameLabel.textHeight * 0.5f;
			header.nameBGContainer.transform.localPosition = localPos;
		}

		// 刷新头饰的位置
		public static void refreshRenderHeaderPos(RoleHeaderSprite header, IPlayer player)
		{
			// World position is the player position plus the header offset plus height × scale +
			// m_headerOffsetY. Height 2 and scale 1.5 put it 3.05 above the position, before the
			// offset.
			if(header != null)
			{
				// 计算头饰的位置
				header.transform.position = player.getPosition3() + player.getPlayerHeaderOffset() + new Vector3(0 , player.getPlayerHeight() * player.getPlayerScale() + m_headerOffsetY, 0);
			}
		}

		// 清理头顶称号
		public static void clearHeaderTitle(RoleHeaderSprite header)
		{
			if(header != null)
			{
				// Setting a slot to null returns the object it held, and that object goes back to
				// the title pool.
				PrefabPoolManager.instance.title.recycle(header.setRoleHeadTitle(null));
				PrefabPoolManager.instance.title.recycle(header.setRoleNameBG(null));
			}
		}

		public static void bindHeaderCamera(RoleHeaderSprite header, Camera cam)
		{
			if (header == null)
			{
				return;
			}
			// Passing true includes inactive children, so parts that are hidden now still get the
			// camera.
			LookAtCamera[] lookAtCameras = header.GetComponentsInChildren<LookAtCamera>(true);
			if (lookAtCameras != null && lookAtCameras.Length > 0)
			{
				int count = lookAtCameras.Length;
				for (int i = 0; i < count; i++)
				{
					lookAtCameras[i].setBindCam(cam);
				}
			}
		}

		public void setScale(float value)
		{
			if (m_roleHeaderSprite != null)
			{
				// Uniform scale; setInCopy uses it for PK score battles.
				m_roleHeaderSprite.transform.localScale = new Vector3(value, value, value);
			}
		}
		
		public void setDontDestroyOnLoad(bool value)
		{
			if (m_roleHeaderSprite != null)
			{
				// Keeps the sprite's GameObject alive across scene loads.
				UnityEngine.Object.DontDestroyOnLoad(m_roleHeaderSprite.gameObject);
			}
		}
		
		public bool activated()
		{
			return m_activated;
		}
		
		// 显示头饰
		public void show()
		{
			// The flag is recorded even without a sprite, so update and updateHeaderHP begin
			// working once one exists.
			m_activated = true;
			if(m_roleHeaderSprite != null)
			{
				m_roleHeaderSprite.show();
			}
		}
		// 隐藏头饰
		public void hide()
		{
			m_activated = false;
			if(m_roleHeaderSprite != null)
			{
				m_roleHeaderSprite.hide();
			}
		}
		// 尝试隐藏头饰
		public void tryHide()
		{
			// Hides the sprite but keeps m_activated, so tryShow can bring it back. A header
			// turned off with hide is left alone.
			if(m_activated && m_roleHeaderSprite != null)
			{
				m_roleHeaderSprite.hide();
			}
		}
		// 尝试显示头饰
		public void tryShow()
		{
			if(m_activated && m_roleHeaderSprite != null)
			{
				m_roleHeaderSprite.show();
			}
		}
		
		public void setPrompt(GameObject prompt)
		{
            // Needs the sprite, so call it after setupHeader.
            m_roleHeaderSprite.setRolePrompt(prompt);
		}
		
		// 更新任务商店的位置
		public void updatePromptPosition()
		{
			// 刷新头饰位置
			processUpdateHeaderPosition(true);
		}

		/// <summary>
		/// 创建头顶角色模型状态信息
		/// </summary>
		public void setupHeader(IPlayer player, bool isBoatHeader = false)
		{
			// The player must be stored before initHeader, which reads its unique id for the
			// sprite name. Data is filled next, then a forced placement puts the header in place
			// even when the fighter is off camera.
			m_rolePlayer = player;
			m_isBoatHeader = isBoatHeader;
			initHeader();
			processUpdateHeaderData();
			processUpdateHeaderPosition(true);
		}

		// 初始化HEADER
		protected void initHeader()
		{
			// 玩家头顶的角色模型状态信息类
			if(m_roleHeaderSprite != null)
			{
				// Repeated setup or refresh reuses the existing sprite.
				return;
			}
			m_roleHeaderSprite = PrefabPoolManager.instance.header.request();
			// 并且显示出来
			m_roleHeaderSprite.show();
			// 设置名字
			m_roleHeaderSprite.name = StringUtils.combine(m_rolePlayer.getRoleData().uniqueID.ToString(), "Header");
			// 初始化不同的位置
			m_roleHeaderSprite.transform.position = Vector3.zero;
			// Position and scale are reset here; the real position is set by
			// processUpdateHeaderData and processUpdateHeaderPosition.
			m_roleHeaderSprite.transform.localScale = Vector3.one;
			// When the name text re-renders, onNameTextureUpdated moves the state icon so it stays
			// aligned with the new width.
			m_roleHeaderSprite.nameLabel.setLabelTextureUpdateCallback(onNameTextureUpdated);
		}

		protected void onNameTextureUpdated(MeshUILabelWrapper wrapper)
		{
			if (m_needShowStateIcon && m_roleHeaderSprite.stateIcon != null)
			{
				Vector3 pos = m_roleHeaderSprite.stateIcon.transform.localPosition;
				// The icon x is set to the name's left edge, its x minus half its width; x 0 and
				// width 1.2 give -0.6.
				pos.x = wrapper.transform.localPosition.x - wrapper.textWidth * 0.5f;
				m_roleHeaderSprite.stateIcon.transform.localPosition = pos;
			}
		}

		// 初始化数据
		protected void processUpdateHeaderData()
		{
			RoleData roleData = m_rolePlayer.getRoleData();
			if (m_roleHeaderSprite != null)
			{
				// 是否是坐骑头饰
				if (m_isBoatHeader)
				{
					// 显示坐骑名字
					BoatModelConfigData boatConfig = roleData.getExistBoatConfig();
					if (boatConfig != null)
					{
						string boatName = boatConfig.getName();
						// For a boat, the boat name and role name are combined through a language
						// string. Without a boat config, the plain role name is used.
						string boatHeaderName = LanguageConfig.instance.getCommonString(1842, boatName, roleData.getName());
						m_roleHeaderSprite.setRoleName(boatHeaderName);
					}
					else
					{
						m_roleHeaderSprite.setRoleName(roleData.getName());
					}
				}
				else
				{
					// 设置头饰名字
					m_roleHeaderSprite.setRoleName(roleData.getName());
				}
				// 设置头饰的等级
				m_roleHeaderSprite.setRoleLv(roleData.getLevel());
				// 设置头饰的HP为0
				m_roleHeaderSprite.setRoleHpPercent(0);
				// 设置角色的状态
				m_roleHeaderSprite.setRoleStateIcon( RoleUtility.getNameIconSpriteName(roleData.uniqueID));
				// 处理头饰帮派名
				updateGangName(m_needShowGang, roleData, m_roleHeaderSprite);
			}
			
			// 刷新头饰位置（立即执行）
			if (m_isBoatHeader)
			{
				// Same formula as refreshRenderHeaderPos, with the boat's position, offset, height
				// and scale.
				m_roleHeaderSprite.transform.position = m_rolePlayer.getBoatPosition3() + m_rolePlayer.getBoatHeaderOffset() + new Vector3(0 , m_rolePlayer.getBoatHeight() * m_rolePlayer.getBoatScale() + m_headerOffsetY, 0);
			}
			else
			{
				m_roleHeaderSprite.transform.position = m_rolePlayer.getPosition3() + m_rolePlayer.getPlayerHeaderOffset() + new Vector3(0 , m_rolePlayer.getPlayerHeight() * m_rolePlayer.getPlayerScale() + m_headerOffsetY, 0);
			}
			// 处理称号更新
			processUpdateHeaderTitle(roleData);
		}
		
		protected void processUpdateHeaderTitle(RoleData roleData)
		{
			// Both title slots are cleared and their objects recycled first, so only titles
			// equipped now remain. Roles that are not players end with no titles.
			setHeadTitle(null);
			setNameBG(null);
			if (roleData.getType() == RoleData.RoleType.TYPE_PLAYER)
			{
				// 添加称号
				List<int> titles = roleData.getEquipTitle();
				if (titles.Count > 0)
				{
					int length = titles.Count;
					for (int i = 0 ; i < length ; ++i)
					{
						// Each call replaces its slot and recycles what was there before. When
						// several equipped titles share a resource type, the last one in the list
						// stays.
						processHeaderTitle(titles[i], roleData.uniqueID);
					}
				}
			}
		}

		protected void processUpdateHeaderGang(RoleData roleData)
		{
			if (roleData.getType() == RoleData.RoleType.TYPE_PLAYER)
			{
				updateGangName(m_needShowGang, roleData, m_roleHeaderSprite);
				// Gang text height shifts the title and the prompt, so the layout is rebuilt.
				resort();
			}
		}

		// 处理称号
		protected void processHeaderTitle(int titleID, int uid)
		{
			// Unknown ids and titles with an empty resource are skipped.
			TitleConfigData titleConfig = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.CONFIG_DATA_TYPE.CONFIG_DATA_TITLE, titleID) as TitleConfigData;
			if (titleConfig == null)
			{
				return;
			}
			if (string.IsNullOrEmpty(titleConfig.getRes()))
			{
				return;
			}
			// Resource type 1 becomes a name background and is always shown. Other types show for
			// the local player, and for others only when the local controller's canShowTitle
			// allows.
			if (titleConfig.getResType() != 1 &&
			    uid != GameCommonInfo.MY_UID &&
			    ApplicationControllerCenter.getInstance().myPlayerApplicationController().canShowTitle() == false)
			{
				return;
			}
			// Requested from the title pool by id. When the pool gives null, an error is logged in
			// debug builds and nothing is attached.
			GameObject title = PrefabPoolManager.instance.title.request(titleID);
			if (title == null)
			{
				if (DebugInfo.DEBUG)
				{
					Debug.LogError(string.Format("找不到称号 {0} 的资源", titleID));
				}
				return;
			}
			if (titleConfig.getResType() == 1)
			{
				setNameBG(title);
			}
			else
			{
				setHeadTitle(title);
			}
		}

		// 刷新头饰位置
		protected void processUpdateHeaderPosition(bool forced = false)
		{
			if(m_rolePlayer == null)
			{
				return;
			}
			// Unforced calls skip fighters that are not shown in the camera. Setup and refresh
			// pass forced to place the header anyway.
			if (!forced && !m_rolePlayer.getFighter().isShowInCamera())
			{
				return;
			}
			// The prompt stays hidden while the global story mode state is on.
			if (GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.STORY_MODE))
			{
				m_roleHeaderSprite.hidePrompt();
			}
			else
			{
				m_roleHeaderSprite.showPrompt();
			}

			if(m_roleHeaderSprite != null)
			{
				// 是否是坐骑头饰
				if (m_isBoatHeader)
				{
					m_roleHeaderSprite.transform.position = m_rolePlayer.getBoatPosition3() + m_rolePlayer.getBoatHeaderOffset() + new Vector3(0 , m_rolePlayer.getBoatHeight() * m_rolePlayer.getBoatScale() + m_headerOffsetY, 0);
				}
				else
				{
					m_roleHeaderSprite.transform.position = m_rolePlayer.getPosition3() + m_rolePlayer.getPlayerHeaderOffset() + new Vector3(0 , m_rolePlayer.getPlayerHeight() * m_rolePlayer.getPlayerScale() + m_headerOffsetY, 0);
				}
				// Talk
				if (m_shownTalk && m_roleHeaderSprite.talkLabel != null)
				{
					Vector3 pos = Vector3.zero;
					// The talk label moves only when a head UI position is available.
					if (UIUtility.getPlayerHeadUIWorldPosition(m_rolePlayer, ref pos))
					{
						m_roleHeaderSprite.talkLabel.transform.position = pos;
					}
				}
				// 受伤时显示HP
				if (m_needShowHp && m_judgeHpShow)
				{
					RoleData roleData = m_rolePlayer.getRoleData();
					if (!m_judgeInit && roleData.getHP() > 0)
					{
						m_judgeInit = true;
						m_judgeHpRecord = roleData.getHP();
					}
					if (m_judgeInit)
					{
						if (!m_rolePlayer.getFighter().isAlive())
						{
							if (m_roleHeaderSprite.isHpShown())
							{
								m_roleHeaderSprite.tweenHideRoleHp();
							}
						}
						else if (roleData.getCurrentHP() / roleData.getHP() <= 0.2f)
						{
							// The record is not updated in this branch, so after healing above 20%
							// the next update counts as a change and restarts the 5 s timer.
							if (!m_roleHeaderSprite.isHpShown())
							{
								m_roleHeaderSprite.showRoleHp(true);
								updateHeaderHP();
							}
						}
						else if (m_judgeHpRecord != (int)roleData.getCurrentHP())
						{
							m_judgeHpRecord = (int)roleData.getCurrentHP();
							m_judgeHpTime = Time.time;
							m_roleHeaderSprite.showRoleHp(true);
							updateHeaderHP();
						}
						else if (m_roleHeaderSprite.isHpShown())
						{
							float now = Time.time;
							if (now - m_judgeHpTime >= 5f)
							{
								m_roleHeaderSprite.tweenHideRoleHp();
							}
						}
					}
				}
			}
		}

		// 刷新头饰上的内容
		protected void processUpdateHeaderVisible()
		{
			if (m_roleHeaderSprite == null)
			{
				return;
			}
			// The talk bubble is hidden on every refresh, while m_shownTalk keeps its value.
			m_roleHeaderSprite.hideTalk();
			// 玩家显示名字
			m_roleHeaderSprite.showRoleName(m_needShowName);
			// 显示帮派
			m_roleHeaderSprite.showGangName(m_needShowGang);
			// 显示HP
			m_roleHeaderSprite.showRoleHp(m_needShowHp && !m_judgeHpShow);
			// 显示等级
			m_roleHeaderSprite.showRoleLv(m_needShowLv);
			// 显示称号
			m_roleHeaderSprite.showRoleTitle(m_needShowTitle);
			// 显示图标
			m_roleHeaderSprite.showRoleStateIcon(m_needShowStateIcon);
			// 显示战斗标志
			m_roleHeaderSprite.showBattleStatusIcon(m_needShowBattleStatus);
			// 特定状态需要特别的显示
			m_roleHeaderSprite.setRoleNameColor(m_nameColor);
		}

		//处理头顶名字等更新
		protected void processHeaderRefresh()
		{
			// Order: make sure a sprite exists, mark it shown, lay it out, apply visibility, then
			// refill data. The data step also repositions the header and reapplies titles, and
			// setNameBG inside it runs resort again. A forced placement comes last.
			initHeader();
			show();
			resort();
			processUpdateHeaderVisible();
			processUpdateHeaderData();
			processUpdateHeaderPosition(true);
		}

		// 重新整理头饰内容的节点
		protected void resort()
		{
			/*
			 * HP是特殊的
			 */
			Vector3 localPos = Vector3.zero;
			// The HP bar's x depends on whether the level is shown. With the name visible, its y
			// sits above the name at name y + text height + HP background height.
			if (m_needShowHp)
			{
				if (m_needShowName)
				{
					localPos = m_roleHeaderSprite.hpContainer.transform.localPosition;
					localPos.x = m_needShowLv ? m_roleHeaderSprite.hpLvOffset : m_roleHeaderSprite.hpOffset;
					localPos.y = m_roleHeaderSprite.nameLabel.transform.localPosition.y + m_roleHeaderSprite.nameLabel.textHeight + m_roleHeaderSprite.hpBackground.realHeight;
					m_roleHeaderSprite.hpContainer.transform.localPosition = localPos;
				}
				else
				{
					localPos = m_roleHeaderSprite.hpContainer.transform.localPosition;
					localPos.x = m_needShowLv ? m_roleHeaderSprite.hpLvOffset : m_roleHeaderSprite.hpOffset;
					m_roleHeaderSprite.hpContainer.transform.localPosition = localPos;
				}
			}
			/*
			 * 状态图标X轴是跟随名字
			 */
			if (m_needShowStateIcon && m_needShowName)
			{
				localPos = m_roleHeaderSprite.stateIcon.transform.localPosition;
				localPos.x = m_roleHeaderSprite.nameLabel.transform.localPosition.x - m_roleHeaderSprite.nameLabel.textWidth * 0.5f;
				m_roleHeaderSprite.stateIcon.transform.localPosition = localPos;
			}

			/*
			 * 刷新头饰排版
			 */
			int index = 0;
			float headerLayoutPos = 0f;
			if (m_needShowName)
			{
				headerLayoutPos += m_roleHeaderSprite.getLayoutOffset(index);
				headerLayoutPos += m_roleHeaderSprite.nameLabel.transform.localPosition.y + m_roleHeaderSprite.nameLabel.textHeight;
			}
			index++;
			// With title and name shown, the name background is centred on the name, and
			// nameBGOffset is added when a background exists.
			if (m_needShowTitle && m_needShowName)
			{
				localPos = m_roleHeaderSprite.nameLabel.transform.localPosition;
				localPos.y += m_roleHeaderSprite.nameLabel.textHeight * 0.5f;
				m_roleHeaderSprite.nameBGContainer.transform.localPosition = localPos;
				if (m_roleHeaderSprite.hasRoleNameBG())
				{
					headerLayoutPos += m_roleHeaderSprite.nameBGOffset;
				}
			}
			if (m_needShowGang)
			{
				headerLayoutPos += m_roleHeaderSprite.getLayoutOffset(index);
				localPos = m_roleHeaderSprite.gangLabel.transform.localPosition;
				localPos.y = headerLayoutPos;
				m_roleHeaderSprite.gangLabel.transform.localPosition = localPos;
				headerLayoutPos += m_roleHeaderSprite.gangLabel.textHeight;
			}
			index++;
			if (m_needShowTitle)
			{
				// Title height is not added, so the prompt shares the title's y. For example: name
				// offset 0.1 and top 0.5 give 0.6; gang offset 0.05 puts the gang at 0.65 and,
				// with height 0.2, moves pos to 0.85; title offset 0.05 puts the title and the
				// prompt at 0.9.
				headerLayoutPos += m_roleHeaderSprite.getLayoutOffset(index);
				localPos = m_roleHeaderSprite.headTitleContainer.transform.localPosition;
				localPos.y = headerLayoutPos;
				m_roleHeaderSprite.headTitleContainer.transform.localPosition = localPos;
			}
			index++;
			localPos = m_roleHeaderSprite.promptContainer.transform.localPosition;
			localPos.y = headerLayoutPos;
			m_roleHeaderSprite.promptContainer.transform.localPosition = localPos;
		}

		protected void setHeadTitle(GameObject go)
		{
			if (m_roleHeaderSprite != null)
			{
				// The previous title comes back from the sprite and returns to the pool; passing
				// null just clears the slot.
				GameObject oldTitle = m_roleHeaderSprite.setRoleHeadTitle(go);
				if (oldTitle != null)
				{
					PrefabPoolManager.instance.title.recycle(oldTitle);
				}
			}
			else
			{
				// Without a sprite, the object passed in still goes back to the pool.
				PrefabPoolManager.instance.title.recycle(go);
			}
		}

		protected void setNameBG(GameObject go)
		{
			if (m_roleHeaderSprite != null)
			{
				// Same swap as setHeadTitle; the background changes how far the layout moves up,
				// so resort follows.
				GameObject oldTitle = m_roleHeaderSprite.setRoleNameBG(go);
				if (oldTitle != null)
				{
					PrefabPoolManager.instance.title.recycle(oldTitle);
				}
				// 重新整理头饰的排布
				resort();
			}
			else
			{
				PrefabPoolManager.instance.title.recycle(go);
			}
		}
		
		public void setInCity()
		{
			// Names show for players, dummies, and NPCs whose subtype is not 0.
			m_needShowName = (m_rolePlayer.getRoleData().getType() == RoleData.RoleType.TYPE_PLAYER);
			if (!m_needShowName)
			{
				m_needShowName = (m_rolePlayer.getRoleData().getType() == RoleData.RoleType.TYPE_DUMMY);
			}
			if (!m_needShowName)
			{
				m_needShowName = (m_rolePlayer.getRoleData().getType() == RoleData.RoleType.TYPE_NPC
				                  && m_rolePlayer.getRoleData().getSubType() != 0);
			}
			m_needShowHp = false;
			m_needShowLv = false;
			// Titles show only for players; the state icon shows only for players other than the
			// local one.
			m_needShowTitle = (m_rolePlayer.getRoleData().getType() == RoleData.RoleType.TYPE_PLAYER);
			m_needShowStateIcon = (m_rolePlayer.getRoleData().getType() == RoleData.RoleType.TYPE_PLAYER
			                       && m_rolePlayer.getRoleData().uniqueID != GameCommonInfo.MY_UID);
			m_needShowBattleStatus = false;
			m_needShowGang = true;
			int terrainType = AppCC.instance.terrainApplicationController().getCurrentSceneType();
			// Scene types 3 and 9 hide both name and gang.
			if (terrainType == 3
			    || terrainType == 9)
			{
				m_needShowName = false;
				m_needShowGang = false;
			}
			m_judgeHpShow = false;
			m_nameColor = Color.cyan;
			// Other roles get white names, and the local player's name stays cyan.
			if (m_needShowName)
			{
				// 玩家,自己不处理
				if (m_rolePlayer.getRoleData().uniqueID != GameCommonInfo.MY_UID)
				{
					m_nameColor = Color.white;
				}
			}
			// 处理头饰的刷新
			processHeaderRefresh();
		}
		
		public void setInSea()
		{
			m_needShowName = (m_rolePlayer.getRoleData().getType() == RoleData.RoleType.TYPE_PLAYER);
			// At sea the gang follows the name, so it shows only for players.
			m_needShowGang = m_needShowName;
			m_needShowHp = false;
			m_needShowLv = false;
			m_needShowTitle = (m_rolePlayer.getRoleData().getType() == RoleData.RoleType.TYPE_PLAYER);
			m_needShowStateIcon = (m_rolePlayer.getRoleData().getType() == RoleData.RoleType.TYPE_PLAYER
			                       && m_rolePlayer.getRoleData().uniqueID != GameCommonInfo.MY_UID);
			m_judgeHpShow = false;
			m_needShowBattleStatus = false;
			m_nameColor = Color.cyan;
			if (m_needShowName)
			{
				// 玩家,自己不处理
				if (m_rolePlayer.getRoleData().uniqueID != GameCommonInfo.MY_UID)
				{
					m_nameColor = Color.white;
				}
			}
			// Boat headers drop the title, the state icon and the gang.
			if (m_isBoatHeader)
			{
				// 坐骑上排除称号、picIcon
				m_needShowTitle = false;
				m_needShowStateIcon = false;
				// 帮派 取消 2013/4/22
				m_needShowGang = false;
			}
			// 处理头饰的刷新
			processHeaderRefresh();
		}
		
		public void setInCopy()
		{
			BattleStateDefine.BattleType battleType = ApplicationControllerCenter.getInstance().battleApplicationController().getBattleType();
			// TEAM_PVP and PK_SCORE count as both team and PK battles.
			bool isTeamBattle = battleType == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_PVE
				|| battleType == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_SINGLE
				|| battleType == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_PVP
				|| battleType == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_GVG
				|| battleType == BattleStateDefine.BattleType.BATTLE_TYPE_PK_SCORE;
			bool isPkBattle = battleType == BattleStateDefine.BattleType.BATTLE_TYPE_PK_MATCH
				|| battleType == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_PVP
				|| battleType == BattleStateDefine.BattleType.BATTLE_TYPE_PK_SCORE;
			bool isActvitiyBattle = battleType == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_ACTIVITY;
			if (battleType == BattleStateDefine.BattleType.BATTLE_TYPE_PK_SCORE)
			{
				setScale(GameCommonInfo.PKSCORE_HEADER_SCALE);
			}
			// Names show only for players in team, PK or team activity battles.
			m_needShowName = (isTeamBattle || isPkBattle || isActvitiyBattle)
				&& m_rolePlayer.getRoleData().getType() == RoleData.RoleType.TYPE_PLAYER;
			// Gang and title show only in team activity battles while the global
			// ACTIVITY_BATTLE_NOW state is off.
			m_needShowGang = isActvitiyBattle && !GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.ACTIVITY_BATTLE_NOW);
			// HP always shows in PK score battles; otherwise it shows only for monsters of subtype
			// 0.
			m_needShowHp = (battleType == BattleStateDefine.BattleType.BATTLE_TYPE_PK_SCORE ? true
				: (m_rolePlayer.getRoleData().getType() == RoleData.RoleType.TYPE_MONSTER
					&& m_rolePlayer.getRoleData().getSubType() == 0));
			m_needShowLv = false;
			m_needShowTitle = isActvitiyBattle && !GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.ACTIVITY_BATTLE_NOW);
			m_needShowStateIcon = false;
			m_needShowBattleStatus = false;
			m_nameColor = Color.cyan;
			if (m_needShowName)
			{
				// Other roles are white in the local player's group, yellow in group 0, red in
				// group 3 or as monsters, and magenta otherwise. The local player, or a missing
				// local role data, leaves cyan.
				if (isTeamBattle || isPkBattle)
				{
					if (m_rolePlayer.getRoleData().uniqueID != GameCommonInfo.MY_UID)
					{
						RoleData roleData = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
						if (roleData != null)
						{
							if (m_rolePlayer.getRoleData().groupID == roleData.groupID)
							{
								m_nameColor = Color.white;
							}
							else if (m_rolePlayer.getRoleData().groupID == 0)
							{
								m_nameColor = Color.yellow;
							}
							else if (m_rolePlayer.getRoleData().groupID == 3)
							{
								m_nameColor = Color.red;
							}
							else if (m_rolePlayer.getRoleData().getType() == RoleData.RoleType.TYPE_MONSTER)
							{
								m_nameColor = Color.red;
							}
							else
							{
								m_nameColor = Color.magenta;
							}
						}
					}
				}
				else if (isActvitiyBattle)
				{
					if (m_rolePlayer.getRoleData().uniqueID != GameCommonInfo.MY_UID)
					{
						if (m_rolePlayer.getRoleData().getType() == RoleData.RoleType.TYPE_PLAYER)
						{
							m_nameColor = Color.white;
						}
						else if (m_rolePlayer.getRoleData().groupID == 0)
						{
							// 0黄色（NPC队伍）
							m_nameColor = Color.yellow;
						}
						else
						{
							// 红色（NPC队伍）
							m_nameColor = Color.red;
						}
					}
				}
			}
			// 排行是否监听血量变动（切换目标更新）
			m_judgeHpShow = (battleType == BattleStateDefine.BattleType.BATTLE_TYPE_PK_SCORE ? false : m_needShowHp);
			m_judgeHpRecord = 0;
			m_judgeInit = false;
			// 处理头饰的刷新
			processHeaderRefresh();
		}
		
		public void update(bool forced = false)
		{
			if (!m_activated)
			{
				return;
			}
			// Runs only while activated; unforced calls skip fighters that are off camera.
			processUpdateHeaderPosition(forced);
		}
		
		// 更新头饰上的HP数据
		public void updateHeaderHP()
		{
			if (!m_activated)
			{
				return;
			}
			if(m_roleHeaderSprite == null)
			{
				return;
			}
			// Sets the bar to current HP divided by max HP.
			m_roleHeaderSprite.setRoleHpPercent(m_rolePlayer.getRoleData().getCurrentHP() / m_rolePlayer.getRoleData().getHP());
		}

		/// <summary>
		/// In these battle types, players are recoloured by groupID (1 white, 2 magenta, anything
		/// else cyan), including the local player. The colour goes straight to the sprite with no
		/// full refresh.
		/// </summary>
		public void updateHeaderGroupInfo()
		{
			// 单人+3v3都是显示（NPC信息）
			if (ApplicationControllerCenter.getInstance().battleApplicationController().getBattleType() == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_PVE
				|| ApplicationControllerCenter.getInstance().battleApplicationController().getBattleType() == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_SINGLE
				|| ApplicationControllerCenter.getInstance().battleApplicationController().getBattleType() == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_PVP
				|| ApplicationControllerCenter.getInstance().battleApplicationController().getBattleType() == BattleStateDefine.BattleType.BATTLE_TYPE_TEAM_GVG
				|| ApplicationControllerCenter.getInstance().battleApplicationController().getBattleType() == BattleStateDefine.BattleType.BATTLE_TYPE_PK_SCORE)
			{
				if (m_rolePlayer.getRoleData().getType() == RoleData.RoleType.TYPE_PLAYER)
				{
					if (m_rolePlayer.getRoleData().groupID == 1)
					{
						m_nameColor = Color.white;
					}
					else if (m_rolePlayer.getRoleData().groupID == 2)
					{
						m_nameColor = Color.magenta;
					}
					else
					{
						m_nameColor = Color.cyan;
					}
					m_roleHeaderSprite.setRoleNameColor(m_nameColor);
				}
			}
		}

		// 刷新头饰上的状态信息
		public void updateHeaderStateInfo()
		{
			if(m_roleHeaderSprite == null)
			{
				return;
			}
			if(!m_needShowStateIcon)
			{
				return;
			}
			// Only refreshes the icon when it is enabled for this scene.
			m_roleHeaderSprite.setRoleStateIcon( RoleUtility.getNameIconSpriteName(m_rolePlayer.getRoleData().uniqueID));
		}
		// 刷新头饰上的头饰
		public void updateHeaderTitleInfo()
		{
			if(m_roleHeaderSprite == null)
			{
				return;
			}
			if(!m_needShowTitle)
			{
				return;
			}
			// Rebuilds both title slots from the equipped titles.
			processUpdateHeaderTitle(m_rolePlayer.getRoleData());
		}

		// 刷新头饰上的帮派信息
		public void updateHeaderGangInfo()
		{
			if(m_roleHeaderSprite == null)
			{
				return;
			}
			if (!m_needShowGang)
			{
				return;
			}
			// Updates the gang text and rebuilds the layout.
			processUpdateHeaderGang(m_rolePlayer.getRoleData());
		}

		// 显示战斗中角色头顶的内容
		public void showBattleStatus()
		{
			if(m_roleHeaderSprite == null)
			{
				return;
			}
			// Keeping the flag lets later visibility passes keep the mark, until a setIn* method
			// clears it.
			m_needShowBattleStatus = true;
			m_roleHeaderSprite.showBattleStatusIcon(true);
		}
		
		// 隐藏战斗中角色头顶的内容
		public void hideBattleStatus()
		{
			if(m_roleHeaderSprite == null)
			{
				return;
			}
			m_needShowBattleStatus = false;
			m_roleHeaderSprite.showBattleStatusIcon(false);
		}
	
		// 销毁自身
		public void release()
		{
			// 清理称号
			setHeadTitle(null);
			// Titles are recycled to the title pool before the sprite goes back to the header
			// pool.
			setNameBG(null);
			// 清理数据
			m_rolePlayer = null;
			// 隐藏内容
			if (m_roleHeaderSprite != null && m_roleHeaderSprite.talkLabel != null)
			{
				m_roleHeaderSprite.hideTalk();
			}
			// 清理头饰
			if(m_roleHeaderSprite != null)
			{
				// After this the instance holds no sprite or player, and setupHeader must run
				// again before it is reused.
				PrefabPoolManager.instance.header.recycle(m_roleHeaderSprite);
				m_roleHeaderSprite = null;
			}
		}

		/// <summary>
		/// 显示聊天框
		/// </summary>
		public void showTalk(string content)
		{
			// The flag is set even without a sprite, and it makes update keep the talk label on
			// the head position.
			m_shownTalk = true;
			if (m_roleHeaderSprite != null)
			{
				m_roleHeaderSprite.showTalk(content);
			}
		}

		/// <summary>
		/// 隐藏聊天框
		/// </summary>
		public void hideTalk()
		{
			// Clearing the flag stops update from moving the talk label.
			m_shownTalk = false;
			if (m_roleHeaderSprite != null)
			{
				m_roleHeaderSprite.hideTalk();
			}
		}
	}
}
