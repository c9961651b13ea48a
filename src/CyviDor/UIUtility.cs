/*
 * Static helpers for the game UI, in four groups. The first builds rich-text labels that compare a
 * current value with a needed, added, reduced or next value: each piece gets a hex color from
 * ColorUtils, is wrapped by ConfigDataUtility.getColorText and is joined with StringUtils.combine.
 * The second binds icons to hook wrappers, picking the atlas through getResoucePath and using the
 * key as the sprite name. The third converts positions between screen, UI and world space through
 * the main UI camera and Camera.main. The last lays out one sprite per digit: sortNumberText picks
 * and reuses sprites and measures them, then sortNumberTextInner places them around a pivot.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

namespace CyviDor
{
    public class UIUtility
    {
		//称号用到的分割符
		public const string MULTI_VALUE_SPLIT   = ",";	//同一层数据之间,如,1,2  切分的时候用
		public const string MULTI_KEY_SPLIT     = "|";	//另一层数据之间,如:1|2   切分的时候用
		public const string MULTI_SECTION_SPLIT = "*";	//帮派科技每级之间,第一级中,第二级*,第三级*,第四级，如1*2*3*4 
		public const string KEY_VALUE_SPLIT     = ":";	//插入动态数据 如1:2

        /// <summary>
        /// A static field rather than a const, because a Color value cannot be a C# constant.
        /// grayColorUISprite builds its own gray and does not read this field.
        /// </summary>
        public static Color GRAY_COLOR = new Color(0.5f, 0.5f, 0.5f, 1f);

        /**
         * 获得talk的父图片
         * */
        public static UIAtlas getAtlas(string path)
        {
            // Passes the same path as both path arguments, with the last flag false. The loader's
            // result is returned unchanged, so callers must deal with whatever it gives back.
            UIAtlas atlas = AppCC.instance.loadApplicationController().
                 startLoadNow<UIAtlas>(LoadApplicationController.LoadAssetType.Atlas,
                                        path, path, false);
            return atlas;
        }

        public static void playImageLoopAnimation(GameObject m_newZiImage)
        {
            m_newZiImage.SetActive(true);
            UITweenData chcheData = null;
            UITweenDataQueue dataQueue = new UITweenDataQueue();
            dataQueue.setQueueType(UITweenDataQueue.QueueType.Order);
            // An ordered queue with the Loop style plays the three scale steps below one after
            // another and then starts again. One cycle lasts 0.3 + 0.2 + 2.5 = 3.0 seconds.
            dataQueue.setStyle(UITweener.Style.Loop);

            chcheData = new UITweenData(UITweenData.TweenType.Scale);
            // Ignoring the time scale keeps the pulse running while game time is slowed or paused.
            chcheData.ignoreTimeScale = true;
            chcheData.duration = 0.3f;
            // Only Y changes. The image grows from flat (Y 0) to 1.2 times its height, settles
            // back to 1.0 in the second step, and holds still for the third step.
            chcheData.setFrom(new Vector3(1.0f, 0, 1.0f));
            chcheData.setTo(new Vector3(1.0f, 1.2f, 1.0f));
            dataQueue.addData(chcheData);

            chcheData = new UITweenData(UITweenData.TweenType.Scale);
            chcheData.ignoreTimeScale = true;
            chcheData.duration = 0.2f;
            chcheData.setFrom(new Vector3(1.0f, 1.2f, 1.0f));
            chcheData.setTo(new Vector3(1.0f, 1.0f, 1.0f));
            dataQueue.addData(chcheData);

            chcheData = new UITweenData(UITweenData.TweenType.Scale);
            chcheData.ignoreTimeScale = true;
            chcheData.duration = 2.5f;
            chcheData.setFrom(new Vector3(1.0f, 1.0f, 1.0f));
            chcheData.setTo(new Vector3(1.0f, 1.0f, 1.0f));
            dataQueue.addData(chcheData);

            UITweenHelper.instance.startTween(m_newZiImage, dataQueue);
        }

        public static void grayColorUISprite(UISprite ui)
        {
            // Keeps the sprite's current alpha, so a faded sprite stays faded while it is tinted
            // to half brightness.
            ui.color = new Color(0.5f, 0.5f, 0.5f, ui.alpha);
        }

        public static void recoverColorUISprite(UISprite ui)
        {
            ui.color = new Color(1.0f, 1.0f, 1.0f, ui.alpha);
        }

        public static void applyNetStateIcon(UISprite spt, int state)
        {
            // A null sprite is ignored. Good gives the green icon, Normal gives yellow, and any
            // other state value, including unknown ones, gives red.
            if (spt == null) return;
            if (state == (int)RelayServerAppDefine.NetworkState.Good)   spt.spriteName = "wifi_green";
            else if (state == (int)RelayServerAppDefine.NetworkState.Normal) spt.spriteName = "wifi_yellow";
            else spt.spriteName = "wifi_red";
        }

        public static void setOwnFormat(UILabelWrapper label, int myCount, string titleStr = "none", string endStr = "")
        {
            string chcheTitleStr = titleStr;
            // The sentinel "none" selects the default title from the common language strings. An
            // empty string is kept as an empty title.
            if(titleStr.Equals("none")) titleStr = LanguageConfig.instance.getCommonString(213);

            string formatStr = GameFunction.formatNumberText(myCount);
            label.text = StringUtils.combine(titleStr, formatStr, endStr);
        }

        public static void setNeedFormat(UILabelWrapper label, int needCount, string fuhaoStr = "", string fuhaoEnd = "")
        {
            label.text = StringUtils.combine(fuhaoStr, needCount.ToString(), fuhaoEnd);
        }

        /**
          * 结构:
          * 所需/拥有(拥有不足变红)
          * */
        public static void setNeedAndOwnFormat(UILabelWrapper label, int needCount, int ownCount, string normalColor, string errorColor)
        {
            // The slash is attached to the need count, so the label reads need/own with the
            // separator in the normal color.
            string needStr = ConfigDataUtility.getColorText(StringUtils.combine(needCount.ToString(), "/"), normalColor);

            string ownStr = GameFunction.formatNumberText(ownCount);
            string ownTransformable = ConfigDataUtility.getColorText(ownStr, normalColor);  
            // When the owned amount is short, it is shown in the error color. For example need 10
            // and own 3 gives "10/" in the normal color and "3" in the error color.
            if (ownCount < needCount)
            {
                ownTransformable = ConfigDataUtility.getColorText(ownCount.ToString(), errorColor);  
            }

            label.text = StringUtils.combine(needStr, ownTransformable);
        }

        /**
         * 结构: 拥有/需要(拥有不足变红)
         * */
        public static void setOwnAndNeedFormat(UILabelWrapper label, int ownCount, int needCount, string normalColor, string errorColor)
        {
            string needStr = ConfigDataUtility.getColorText(needCount.ToString(), normalColor);

            string ownStr = GameFunction.formatNumberText(ownCount);
            // Gives own/need. The owned part takes the error color only when ownCount < needCount,
            // so equal amounts count as enough.
            string ownTransformable = ConfigDataUtility.getColorText(StringUtils.combine(ownStr.ToString(), ""), normalColor);
            if (ownCount < needCount)
            {
                ownTransformable = ConfigDataUtility.getColorText(StringUtils.combine(ownStr.ToString(), ""), errorColor);
            }

            label.text = StringUtils.combine(ownTransformable, "/", needStr);
        }

		public static string getNotEnoughColor()
		{
			// The same RGB value as getRedAttriColor, so the "not enough" color and the
			// reduced-attribute color look the same.
			string NOTENOUGH_HEXCOLOR = ColorUtils.getStringColorBy(192, 52, 24);
			return NOTENOUGH_HEXCOLOR;
		}

		public static string getNorAttriColor()
		{
			return ColorUtils.getStringColorBy(252, 255, 255);
		}

		public static string getGrayColor()
		{
			return ColorUtils.getStringColorBy(118, 118, 118);
		}

		public static string getNorLvYellowColor()
		{
			return ColorUtils.getStringColorBy(251, 221, 22);
		}

		public static string getNextAttriColor()
		{
			string NEXT_ATTRI_HEXCOLOR = ColorUtils.getStringColorBy(44, 233, 62);
			return NEXT_ATTRI_HEXCOLOR;
		}

		public static string getRedAttriColor()
		{
			string RED_ATTRI_HEXCOLOR = ColorUtils.getStringColorBy(192, 52, 24);
			return RED_ATTRI_HEXCOLOR;
		}

		public static string getCurAttrColorStr(int cur)
		{
			string NOR_ATTRI_HEXCOLOR = getNorAttriColor();

			string curTransformable = ConfigDataUtility.getColorText(StringUtils.combine(cur.ToString()), NOR_ATTRI_HEXCOLOR);

			return curTransformable;
		}

		public static string geAddonNorAttriColor()
		{
			return ColorUtils.getStringColorBy(232, 219, 96);
		}

		/*
		 * 正常属性拥有的属性+比较属性附加的属性；必须要显示；
		 * 正常属性拥有+比较属性附加的属性；showZero要显示；
		 * */
		public static string getCurAndAddonrUserColor(int cur, int addon, bool showZero, string curColor, string nextColor, string fuhaoTitle = "+")
		{
			//属性
			string fuhaoTransformable = ConfigDataUtility.getColorText(fuhaoTitle, nextColor);

			string curTransformable   = ConfigDataUtility.getColorText(cur.ToString(), curColor);     //要显示以前的

			string addonTransformable = ConfigDataUtility.getColorText(addon.ToString(), nextColor);

			// A zero addon is left out unless showZero is set. For cur 100 and addon 20 the result
			// is "100" in curColor, followed by "+" and "20" in nextColor. For addon 0 only "100"
			// is returned.
			if ((addon == 0) && (showZero == false))
			{
				return curTransformable;
			}
			else
			{
				return StringUtils.combine(curTransformable, fuhaoTransformable, addonTransformable);
			}

		}

		//多个属性 带附加  显示
		public static string getCurAndUserNeedShowColor(string firstStr, string needShowStr, string curColor,
		                                                string nextColor, string fuhaoTitle = "")
		{
			//属性
			string fuhaoTransformable = ConfigDataUtility.getColorText(fuhaoTitle, nextColor);

			// Concatenates firstStr, the symbol and needShowStr with no spaces and no zero check.
			// All three are always present, even when fuhaoTitle is empty.
			string curTransformable = ConfigDataUtility.getColorText(firstStr, curColor); 	//要显示以前的

			string needshowTransformable = ConfigDataUtility.getColorText(needShowStr, nextColor); 

			return StringUtils.combine(curTransformable, fuhaoTransformable, needshowTransformable);
		}

		/*
		 * 正常属性拥有的属性+比较属性附加的属性；必须要显示；
		 * 正常属性拥有+比较属性附加的属性；showZero要显示；
		 * */
		public static string getCurAndAddonStrBy(string cur, string addon, bool showZero = false, string fuhaoTitle = "+")
		{
			string curColor = getNorAttriColor();
			string addonColor = getNextAttriColor();

			//属性
			string fuhaoTransformable = ConfigDataUtility.getColorText(fuhaoTitle, addonColor);

			string curTransformable = ConfigDataUtility.getColorText(cur.ToString(), curColor);     //要显示以前的

			string addonTransformable = ConfigDataUtility.getColorText(addon.ToString(), addonColor);

			// This is a plain string comparison, so only the exact text "0" is hidden. Texts such
			// as "00" or "0.0" are still shown with the symbol.
			if ((addon.Equals("0")) && (showZero == false))
			{
				return curTransformable;
			}
			else
			{
				return StringUtils.combine(curTransformable, fuhaoTransformable, addonTransformable);
			}

		}

		public static string getCurAndAddonStr(int cur, int addon, bool showZero = false, string fuhaoTitle = "+")
		{
            // cur takes the normal attribute color and addon takes the next-attribute color,
            // whatever these local names say.
            string RED_ATTRI_COLOR = getNorAttriColor();
			string NOR_ATTRI_COLOR = getNextAttriColor();

			//属性
			string fuhaoTransformable = ConfigDataUtility.getColorText(fuhaoTitle, NOR_ATTRI_COLOR);

			string curTransformable = ConfigDataUtility.getColorText(cur.ToString(), RED_ATTRI_COLOR);     //要显示以前的

			string addonTransformable = ConfigDataUtility.getColorText(addon.ToString(), NOR_ATTRI_COLOR);

			if ((addon == 0) && (showZero == false))
			{
				return curTransformable;
			}
			else
			{
				return StringUtils.combine(curTransformable, fuhaoTransformable, addonTransformable);
			}

		}

		public static string getCurAndDescStr(int cur, int descValue, bool showZero, string fuhaoTitle = "")
		{
			string curColor      = getNorAttriColor();
			string descColor     = getRedAttriColor();

			//属性
			string fuhaoTransformable = ConfigDataUtility.getColorText(fuhaoTitle, descColor);

			string curTransformable   = ConfigDataUtility.getColorText(cur.ToString(), curColor);     //要显示以前的

			string descTransformable  = ConfigDataUtility.getColorText(descValue.ToString(), descColor);

			// Same layout as the addon form, but the extra value and its symbol use the red
			// attribute color. A zero descValue is left out unless showZero is set.
			if ((descValue == 0) && (showZero == false))
			{
				return curTransformable;
			}
			else
			{
                return StringUtils.combine(curTransformable, fuhaoTransformable, descTransformable);
			}
		}

		public static string getCurAndNextAttrStr(int cur, int next, string fuhaoTitle = "")
		{
            string RED_ATTRI_HEXCOLOR = getNorAttriColor();
			string NEXT_ATTRI_HEXCOLOR = getNextAttriColor();

			//属性
			string fuhaoTransformable = ConfigDataUtility.getColorText(LanguageConfig.instance.getCommonString(722), NEXT_ATTRI_HEXCOLOR);
			// fuhaoTitle is put in front of both numbers. The separator between them is common
			// string 722, in the next color.
			string curTransformable   = ConfigDataUtility.getColorText(fuhaoTitle + cur.ToString(), RED_ATTRI_HEXCOLOR);
			string nextTransformable  = ConfigDataUtility.getColorText(fuhaoTitle + next.ToString(), NEXT_ATTRI_HEXCOLOR);

            return StringUtils.combine(curTransformable, fuhaoTransformable, nextTransformable);
		}

		/**
		 * 等级字符对比显示
		 * */
		public static string getCurAndNextStrLevelYellow(string cur, string next, bool isNormalColor = false)
		{
			string RED_ATTRI_HEXCOLOR = getNorLvYellowColor();
			string NEXT_ATTRI_HEXCOLOR = getNextAttriColor();

			//属性
			string curTransformable   = ConfigDataUtility.getColorText(cur, RED_ATTRI_HEXCOLOR);

			string fuhaoTransformable = ConfigDataUtility.getColorText(LanguageConfig.instance.getCommonString(722), NEXT_ATTRI_HEXCOLOR);

			string nextTransformable  = ConfigDataUtility.getColorText(next, NEXT_ATTRI_HEXCOLOR);

			// With isNormalColor, the separator and the next value take the same yellow as the
			// current value, so the whole text is one color.
			if (isNormalColor)
			{
				fuhaoTransformable = ConfigDataUtility.getColorText(LanguageConfig.instance.getCommonString(722), RED_ATTRI_HEXCOLOR);

				nextTransformable  = ConfigDataUtility.getColorText(next, RED_ATTRI_HEXCOLOR);
			}
			return StringUtils.combine(curTransformable, fuhaoTransformable, nextTransformable);
 		}

		public static string getCurAndNextStr(string cur, string next, bool isNormalColor = false)
		{
			string RED_ATTRI_HEXCOLOR = getNorAttriColor();
			string NEXT_ATTRI_HEXCOLOR = getNextAttriColor();

			//属性
			string curTransformable   = ConfigDataUtility.getColorText(cur, RED_ATTRI_HEXCOLOR);

			string fuhaoTransformable = ConfigDataUtility.getColorText(LanguageConfig.instance.getCommonString(722), NEXT_ATTRI_HEXCOLOR);

			string nextTransformable  = ConfigDataUtility.getColorText(next, NEXT_ATTRI_HEXCOLOR);

			// Same rule as the level version above, but the base color is the normal attribute
			// color instead of yellow.
			if (isNormalColor)
			{
                fuhaoTransformable = ConfigDataUtility.getColorText(LanguageConfig.instance.getCommonString(722), RED_ATTRI_HEXCOLOR);

                nextTransformable  = ConfigDataUtility.getColorText(next, RED_ATTRI_HEXCOLOR);
			}
			return StringUtils.combine(curTransformable, fuhaoTransformable, nextTransformable);

		}

		/*
		 * key是资源的key
		 * 挂接资源钩子
		 * */
		public static int hookLazyObjectLeftCout(int key, int value, ButtonHookWrapper hookWrapper, bool showMyCount)
		{
			// srvvalue keeps 0 unless the my-count path fills it in. This method returns that
			// value, while hookLazyObject returns the open flag.
			int srvvalue = 0;
			bool isOpen = true;
            string resourcePath = getResoucePath(key);   //资源路径打表

			string userValue = string.Empty;
			//如果显示我的个数，那么转化一下
			if (showMyCount)
			{
				userValue = GameFunction.getKeyValueStrWithMyCount(key, value, ref isOpen, ref srvvalue);
			}
			else
			{
				userValue = GameFunction.formatNumberText(value);
			}
            // The key's string is used as the sprite name inside the atlas chosen by
            // getResoucePath.
            hookWrapper.setHookData(resourcePath, key.ToString());

			if (hookWrapper.m_labelTxt != null)
			{
				hookWrapper.m_labelTxt.text = userValue;   //这个是具体的数据
			}
			return srvvalue;
		}

		/*
		 * key资源的key
		 * 挂接资源钩子
		 * */
		public static void hookWrapperLazyObject(int key, IUIHookWrapper hookWrapper)
		{
			string resourcePath = getResoucePath(key);   //资源路径打表
			
			hookWrapper.setHookData(resourcePath, key.ToString());
		}
		
		public static void setNumIconValue(int key, int value, TextFieldWrapper wrapper, bool needTitle)
		{
			// The sprite name is "attr" followed by the key, so key 5 shows sprite "attr5". The
			// label gets a name only when needTitle is set and the wrapper has a label.
			string title = global::StringUtils.combine("attr", key);
			wrapper.m_SP.spriteName = title;
			wrapper.m_content.text = value.ToString();
			if(needTitle && wrapper.m_label != null)
			{
				wrapper.m_label.text = ConfigDataManagerCenter.getNumAttriName(key);
			}
		}

		/**
		 * 关键辅助函数 2015/6/16
		 * 挂接资源--带类型 小图标 101
		 * */
		public static bool hookLazyObject(int key, int value, ButtonHookWrapper hookWrapper, bool showMyCount = false)
		{
			// isOpen stays true unless the my-count path changes it. Without showMyCount the value
			// is just formatted and true is returned.
			bool isOpen = true;
			string resourcePath = getResoucePath(key);   //资源路径

			string userValue = string.Empty;
			int srvvalue = 0;
			//如果显示我的个数，那么转化一下
			if (showMyCount)
			{
				userValue = GameFunction.getKeyValueStrWithMyCount(key, value, ref isOpen, ref srvvalue);
			}
			else
			{
				userValue = GameFunction.formatNumberText(value);
			}
			hookWrapper.setHookData(resourcePath, key.ToString());

			if (hookWrapper.m_labelTxt != null)
			{
				hookWrapper.m_labelTxt.text = userValue;   //这个是具体的数据
			}
			return isOpen;
		}

		public static string getResoucePath(int key)
		{
			string resourcePath = string.Empty;;
			// Item keys map to an icon atlas. Any key outside the item range is treated as a
			// numeric resource and uses the number icon atlas.
			if (ItemConfigData.isItemRange(key))
			{
				if (ConfigDataManagerCenter.isWeaponItemRange(key))
				{
					// Weapons keep one small-icon atlas per career, so the atlas depends on the
					// weapon's career and not on the key alone.
					resourcePath = ResourcePath.getWeaponSmallIconAtlasPath(ConfigDataManagerCenter.getWeaponCareer(key)); //获取装备图标
				}
				else
				{
					// This is the default for non-weapon items. It is kept if no config is found
					// or neither pet check below matches.
					resourcePath = CyviDor.ResourcePath.ITEM_ICON_ATLAS;
					ItemConfigData itemConfigData = ConfigDataManagerCenter.getItemConfig(key);
					if(itemConfigData != null)
					{
						if(itemConfigData.getFuncType() == (int)ItemConfigData.FUN_TYPE_PET)
						{
							resourcePath = ResourcePath.NPET_ICON_ATLAS;
						}
						else
						{
							// The item's extra value is used as the lookup id. The pet atlas is
							// chosen only when that lookup returns an NPetConfigData.
							NPetConfigData npetConfigData = CDMC.instance.getData(194, itemConfigData.getExtra()) as NPetConfigData; //宠物extra里面是npetid
							if(npetConfigData != null)
							{
								resourcePath = ResourcePath.NPET_ICON_ATLAS; //徽章路径
							}
						}
					}
				}
			}
			else  //不是物品  那么就认为是数值类型的 ---如经验 元宝  绑定元宝 铜钱
			{
 				resourcePath = CyviDor.ResourcePath.NUM_ICON_ATLAS;
 			}
			return resourcePath;
		}

		public static void hookPetData(int key, string userValueStr, ButtonHookWrapper hookWrapper, int pet_rank)
		{
			string resourcePath = null;

			
			// pet_rank is not used here. The icon path comes from the key, and the label shows the
			// caller's text as given.
			resourcePath = getResoucePath(key);   //资源路径打表

			string userValue = userValueStr;
			hookWrapper.setHookData(resourcePath, key.ToString());
			if (hookWrapper.m_labelTxt != null)
			{
				hookWrapper.m_labelTxt.text = userValue;   //这个是具体的数据
			}
		}

		public static void hookLingShouData(int lingshouid, ButtonHookWrapper hookWrapper)
		{
			string resourcePath = null;
			
			// Unlike the key-based hooks, the atlas here is fixed, and the id alone picks the
			// sprite. No label text is set.
			resourcePath = CyviDor.ResourcePath.LING_ICON_SHOU_ATLAS;   //资源路径打表

			hookWrapper.setHookData(resourcePath, lingshouid.ToString());
		}

		/**
		 * 法宝技能
		 * */ 
		public static void hookMgSkillIcon(int mgskillid, ButtonHookWrapper hookWrapper)
		{
			string resourcePath = null;
			resourcePath = CyviDor.ResourcePath.MG_SKILL_ICON_ATLAS;   //资源路径打表
			hookWrapper.setHookData(resourcePath, mgskillid.ToString());
		}

		public static void hookLazyObjectWithWords(int key, string userValueStr, ButtonHookWrapper hookWrapper)
		{
			string resourcePath = null;

            resourcePath = getResoucePath(key);   //资源路径打表

			string userValue = userValueStr;
			hookWrapper.setHookData(resourcePath, key.ToString());
			if (hookWrapper.m_labelTxt != null)
			{
				hookWrapper.m_labelTxt.text = userValue;   //这个是具体的数据
			}
		}

		public static bool screenToUIPosition(Vector3 screenPosition, ref Vector3 uiPosition)
		{
			// Uses the main UI camera, and returns whatever result the layout gives for the
			// conversion.
			return UIWrapperLayout.instance.screenToUIPosition(GameCommonInfo.mainUICamera, screenPosition, ref uiPosition);
		}
		
		public static bool uiToScreenPosition(Vector3 uiPosition, ref Vector3 screenPosition)
		{
			return UIWrapperLayout.instance.uiToScreenPosition(GameCommonInfo.mainUICamera, uiPosition, ref screenPosition);
		}
		
		public static bool worldToUIPosition(Vector3 worldPosition, ref Vector3 uiPosition, bool forced = false, bool resetZPosition = true)
		{
			// World conversions need both the 3D main camera and the UI camera. forced and
			// resetZPosition are passed on unchanged.
			return UIWrapperLayout.instance.worldToUIPosition(GameCommonInfo.mainUICamera, Camera.main, worldPosition, ref uiPosition, forced, resetZPosition);
		}
		
		public static bool uiToWorldPosition(Vector3 uiPosition, ref Vector3 worldPosition, bool forced = false)
		{
			return UIWrapperLayout.instance.uiToWorldPosition(GameCommonInfo.mainUICamera, Camera.main, uiPosition, ref worldPosition, forced);
		}
		
		//获取角色名的世界坐标
        public static bool getPlayerHeadUIWorldPosition(IPlayer player, ref Vector3 worldPosition, bool forced = false)
		{
			if(player == null) return false;
			
			if(GameCommonInfo.mainUICamera == null) return false;
			
			if(Camera.main == null) return false;
			
			// The anchor is the player's position raised by the player's height, so it sits above
			// the head and not at the feet.
			Vector3 ppos = player.getPosition3() + new Vector3(0.0f, player.getPlayerHeight(), 0.0f);
			Vector3 vec1 = Camera.main.WorldToViewportPoint(ppos);
			if(!forced)
			{
				// Unless forced, a head outside the viewport (any coordinate outside 0..1) gives
				// false and leaves worldPosition unchanged.
				if (vec1.x < 0f || vec1.x > 1f || vec1.y < 0f || vec1.y > 1f) 
				{
					return false;
				}
			}
			
			// The viewport depth is reset to zero before mapping into the UI camera, so the result
			// depends only on the screen-relative point.
			vec1.z = 0f;
			worldPosition = GameCommonInfo.mainUICamera.cachedCamera.ViewportToWorldPoint(vec1);
			return true;
		}
		
		public static void sortNumberText(string prefix, char numHeader, int num, GameObject parent, UIWrapper parentWrapper,
		                                   NumberAtlasProxy atlasProxy, List<UISpriteWrapper> numberSprites,
		                                   float gap = 0, UIWidget.Pivot sortPivot = UIWidget.Pivot.Center, UIWidget.Pivot numberPivot = UIWidget.Pivot.TopLeft, int numberDepth = 0,
		                                      float offsetX = 0, float offsetY = 0, float alpha = 1.0f, bool dontDestroyOnDisable = false)
		{
			if(atlasProxy == null) return;
			
			// int.MinValue means "no number", so only the header character is drawn. With no
			// header either, there is nothing to draw.
			if(numHeader == 0 && num == int.MinValue) return;
			
			int i = 0;
			int number = 0;
			int totalChar = 0;
			if(num != int.MinValue)
			{
                // Counts the digits. For 305, totalChar becomes 1, number becomes 30, the loop
                // turns it to 3 and totalChar to 2, and the final increment gives 3.
                if (num < 10)
                {
                    totalChar = 1;
                }
                else
                {
                    totalChar++;
                    number = num / 10;
                    while (number >= 10)
                    {
                        number /= 10;
                        totalChar++;
                    }
                    totalChar++;
                }
			}
			if(numHeader != 0)
			{
				// The header character takes one slot before the digits, so with header '+' and
				// 305 there are four characters.
				totalChar++;
			}
            Vector3 spriteSize = Vector3.zero;
			
			int numCount = 0, spriteCount = 0;
			UISpriteData data = null;
			UISpriteWrapper sw = null;
			
			// Seeds the cell size from the '8' sprite, which sets a base width for each digit.
			// Wider digits found later raise it.
			UISpriteData tempData = atlasProxy.GetSprite(prefix, '8');
			if(tempData != null)
			{
				spriteSize.x = tempData.width;
				spriteSize.y = tempData.height;
			}
			
			for(i = 0; i < totalChar; i++)
			{
				if(i == 0 && numHeader != 0)
				{
					data = atlasProxy.GetSprite(prefix, numHeader);
				}
                else if (i == totalChar - 1)
                {
                    // The last slot is the ones digit, num mod 10, worked out without the %
                    // operator. For 305 that gives 305 - 300 = 5.
                    if (num < 10)
                    {
                        data = atlasProxy.GetSprite(prefix, GameFunction.NumberStrings[num][0]);
                    }
                    else
                    {
                        number = num - (num / 10) * 10;
                        data = atlasProxy.GetSprite(prefix, GameFunction.NumberStrings[number][0]);
                    }
                }
                else
                {
					// Middle slots divide by the place value and keep the last digit. For 305 with
					// a header, i=1 divides by 100 to get 3, and i=2 gives 30, which becomes 0.
					number = num / (int)Mathf.Pow(10, totalChar - i - 1);
					if(number >= 10)
					{
						number -= (number / 10) * 10;
					}
					data = atlasProxy.GetSprite(prefix, GameFunction.NumberStrings[number][0]);
				}
				
				// A character missing from the atlas is skipped: no sprite is counted and the
				// width is not measured.
				if(data == null) continue;
				spriteCount++;
				
				// Existing wrappers in the caller's list are reused by index. New ones are made
				// only when the list is too short, so one list can be used again for each new
				// number.
				if(i < numberSprites.Count)
				{
					sw = numberSprites[i];
					sw.atlas = atlasProxy.uiAltas;
					sw.spriteName = data.name;
					sw.snap();
					sw.localDepth = numberDepth;
				}
				else
				{
					sw = UIWrapperCreator.instance.createUISpriteWrapper(parent, UIBasicSprite.Type.Simple, atlasProxy.uiAltas, data.name,
					                                                     true, UIWidget.Pivot.TopLeft, numberDepth);
					numberSprites.Add(sw);
					
					if(parentWrapper != null)
					{
						parentWrapper.addChild(sw, true);
					}
				}
				
				sw.dontDestroyDisable = dontDestroyOnDisable;
				sw.pivot = numberPivot;
				sw.name = data.name;
				sw.localAlpha = alpha;
				
				if(i == 0 && numHeader != 0)
				{
					spriteSize.y = Mathf.Max(sw.height, spriteSize.y);
					// The header is measured apart from the digits. z holds its width plus the
					// gap, so it takes no digit cell.
					spriteSize.z = sw.width + gap;
				}
				else
				{
					spriteSize.x = Mathf.Max(sw.width, spriteSize.x);
					spriteSize.y = Mathf.Max(sw.height, spriteSize.y);
					numCount++;
				}
			}
			
			// spriteCount is passed as the character count, so sprites past the ones actually
			// drawn are hidden by the inner layout.
			sortNumberTextInner(numberSprites, sortPivot, numberPivot, offsetX, offsetY, gap, spriteSize, numCount, spriteCount);
		}
		
		private static void sortNumberTextInner(List<UISpriteWrapper> numberSprites, UIWidget.Pivot sortPivot, UIWidget.Pivot numberPivot,
		                                        float offsetX, float offsetY, float gap, Vector3 spriteSize, int numCount, int totalChar)
		{
			Vector3 origin = new Vector3();
			
			switch(sortPivot)
			{
				case UIWidget.Pivot.TopLeft:
					break;
				case UIWidget.Pivot.Top:
					// Total width = header + digit cells + gaps between digits. For z=0, x=20,
					// three digits and gap 2 that is 64, so centered pivots start at x=-32.
					origin.x = -(spriteSize.z + spriteSize.x * numCount + gap * (numCount - 1)) * 0.5f;
					break;
				case UIWidget.Pivot.TopRight:
					origin.x = -(spriteSize.z + spriteSize.x * numCount + gap * (numCount - 1));
					break;
				case UIWidget.Pivot.Left:
					// Vertical origins follow the pivot: top pivots start at 0, middle ones at
					// half the row height, and bottom ones at the full height.
					origin.y = spriteSize.y * 0.5f;
					break;
				case UIWidget.Pivot.Center:
					origin.x = -(spriteSize.z + spriteSize.x * numCount + gap * (numCount - 1)) * 0.5f;
					origin.y = spriteSize.y * 0.5f;
					break;
                case UIWidget.Pivot.Right:
					origin.x = -(spriteSize.z + spriteSize.x * numCount + gap * (numCount - 1));
					origin.y = spriteSize.y * 0.5f;
					break;
                case UIWidget.Pivot.BottomLeft:
					origin.y = spriteSize.y;
					break;
                case UIWidget.Pivot.Bottom:
					origin.x = -(spriteSize.z + spriteSize.x * numCount + gap * (numCount - 1)) * 0.5f;
					origin.y = spriteSize.y;
					break;
                case UIWidget.Pivot.BottomRight:
					origin.x = -(spriteSize.z + spriteSize.x * numCount + gap * (numCount - 1));
					origin.y = spriteSize.y;
					break;
			}
			
			int n1 = numberSprites.Count;
			int maxn = Mathf.Max(n1, totalChar);
			
			Vector3 pos = origin;
			Vector3 local = Vector3.zero;
			// Runs to the larger of the list size and the character count, so leftover sprites
			// from a longer earlier number are hidden.
			for(int n = 0; n < maxn; n++)
			{
				if(n < totalChar)
				{
					numberSprites[n].show();
					
					if(numberPivot == UIWidget.Pivot.TopLeft || numberPivot == UIWidget.Pivot.Top || numberPivot == UIWidget.Pivot.TopRight)
					{
						// A sprite shorter than the row is moved by half the height difference, so
						// digits of different heights line up on one center.
						pos.y = origin.y - (spriteSize.y - numberSprites[n].height) * 0.5f;
					}
					else if(numberPivot == UIWidget.Pivot.BottomLeft || numberPivot == UIWidget.Pivot.Bottom || numberPivot == UIWidget.Pivot.BottomRight)
					{
						pos.y = origin.y + (spriteSize.y - numberSprites[n].height) * 0.5f;
					}
					else
					{
						pos.y = origin.y;
					}
					local.Set(pos.x + offsetX, pos.y + offsetY, 0);
					
					// The header advances the pen by its own width plus the gap. Each digit
					// advances by the widest digit width plus the gap.
					if(n == 0 && spriteSize.z > 0)
					{
						pos.x += spriteSize.z;
					}
					else
					{
						pos.x += spriteSize.x + gap;
						if(numberPivot == UIWidget.Pivot.TopLeft || numberPivot == UIWidget.Pivot.Left || numberPivot == UIWidget.Pivot.BottomLeft)
						{
							// Inside its cell, a left-pivot digit moves right and a right-pivot
							// digit moves left by half the spare width. Center-pivot digits
							// already sit centered.
							local.x += (spriteSize.x - numberSprites[n].width) * 0.5f;
						}
						else if(numberPivot == UIWidget.Pivot.TopRight || numberPivot == UIWidget.Pivot.Right || numberPivot == UIWidget.Pivot.BottomRight)
						{
							local.x -= (spriteSize.x - numberSprites[n].width) * 0.5f;
						}
						else
						{
						}
					}
					numberSprites[n].transform.localPosition = local;
				}
				else if(n < n1)
				{
					numberSprites[n].hide();
				}
			}
		}
    }
}
