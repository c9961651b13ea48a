/*
 * Shows a list of rewards, each row an icon plus a text, up to four rows per page. updateContent
 * takes items from the front of the info's list, removing each one as it goes, and fills slots 0
 * to 3 through setItemData; rows that setItemData rejects stay hidden. A second pass places each
 * visible row from top to bottom inside the background, fitting icon and label positions to their
 * pivots, then moves the arrow to the bottom edge. updateContentOnClick re-runs updateContent on
 * the same info while items remain, so each click shows the next page.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CyviDor
{
    /// <summary>
    /// 没有操作，只有物品类奖励列表展示。
    /// </summary>
    public class ItemPromptBoxDecorator : PromptBoxDecoratorBase
    {
        public int contentGap;
        /// <summary>
        /// 图片和文字的间距。所有物品的图片均向左靠拢各自的padding.x.
        /// 所有的图片应该设为相同的图片锚点。
        /// 不支持不同图片锚点，所以不支持不同图片不同大小
        /// </summary>
        public int iconContentGap;

        public UISpriteWrapper background;
        public UIWrapper contentContainer;
        public UIWrapper container;
        /// <summary>
        /// Filled from the box in bindComplexBox; updateContent reads indices 0 to 3 of both lists,
        /// so the box must supply at least four labels and four icons.
        /// </summary>
        public List<UILabelWrapper> contents = new List<UILabelWrapper>();
        public List<UIHookWrapper> icons = new List<UIHookWrapper>();

        public Vector3 containerOffset = Vector3.zero;

        /// <summary>
        /// Added to each label's position after its pivot-based placement.
        /// </summary>
        public Vector2 labelOffset = Vector2.zero;
        /// <summary>
        /// Chooses how labels line up in the column right of the icons: Left, Center, or
        /// right-aligned for any other value.
        /// </summary>
        public UIWidget.Pivot labelPivot = UIWidget.Pivot.Left;

        public override void bindComplexBox(ComplexPromptMessageBox box)
        {
            base.bindComplexBox(box);

            background = box.background;
            container = box.offsetContainer;
            contentContainer = box.itemContainer;
            contents.Clear();
            contents.AddRange(box.itemLabels);
            icons.Clear();
            icons.AddRange(box.itemIcons);

            background.show();
            container.show();
            contentContainer.show();
        }

        protected override void onDispose()
        {
            base.onDispose();
            background = null;
            container = null;
            contentContainer = null;
            contents.Clear();
            icons.Clear();
        }

        /// <summary>
        /// The info whose item list is consumed page by page, kept so updateContentOnClick can show
        /// the rest; cleared once the list is empty.
        /// </summary>
        PromptItemInfo m_itemInfo;
        public override void updateContent(PromptInfo info)
        {
            m_itemInfo = info as PromptItemInfo;
            container.transform.localPosition = info.offset;
            
            float bgWidth = 0;
            float bgHeight = 0;
            int i = 0;
            // There are four slots per page. A slot is used up by an item even when setItemData
            // rejects it, so a page can show fewer than four rows while still removing four items.
            for (i = 0; i < 4; ++i)
            {
                if (m_itemInfo.items.Count > 0)
                {
                    if (setItemData(icons[i], contents[i], m_itemInfo.items[0], setLabelContent))
                    {
                        contents[i].show();
                        icons[i].show();
                        bgHeight += contents[i].height + contentGap;
                        // Width tracks the widest row; for example, icon 60, gap 10 and label 120
                        // give 190.
                        bgWidth = Mathf.Max(bgWidth, icons[i].width + iconContentGap + contents[i].width);
                    }
                    else
                    {
                        contents[i].hide();
                        icons[i].hide();
                    }
                    // Removes from the caller's list, so after this call the info holds only the
                    // items not yet shown.
                    m_itemInfo.items.RemoveAt(0);
                }
                else
                {
                    contents[i].hide();
                    icons[i].hide();
                }
            }
            // With padding.x 20, padding.z 20 and m_minWidth 200, the 190 row above gives a width
            // of 230.
            bgWidth += padding.x + padding.z;
            bgWidth = Mathf.Max(m_minWidth, bgWidth);

            // Drops the gap after the last row; two rows of height 40 with gap 8 give 96 - 8 = 88,
            // and padding.y 12 plus padding.z 20 then make 120.
            bgHeight -= contentGap;
            bgHeight += padding.y + padding.z;

            // pivot 上
            float y = bgHeight * 0.5f - padding.y;
            float w = 0;
            float h = 0;
            // y starts at the inner top edge, bgHeight/2 - padding.y, and drops by each placed
            // row's height plus contentGap.
            for (i = 0; i < 4; ++i)
            {
                // Only rows shown by the first pass are placed; hidden slots keep their old
                // positions and take no vertical space.
                if (icons[i].visible)
                {
                    if (icons[i].pivot == UIWidget.Pivot.Center
                        || icons[i].pivot == UIWidget.Pivot.Top
                        || icons[i].pivot == UIWidget.Pivot.Bottom)
                    {
                        // Puts each icon's left edge padding.x inside the background's left edge,
                        // shifted by half or all of its width according to pivot; in the 230-wide
                        // example a left-pivot icon gets x = -115 + 20 = -95.
                        icons[i].x = (-bgWidth * 0.5f + icons[i].width * 0.5f + padding.x);
                    }
                    else if (icons[i].pivot == UIWidget.Pivot.Left
                        || icons[i].pivot == UIWidget.Pivot.TopLeft
                        || icons[i].pivot == UIWidget.Pivot.BottomLeft)
                    {
                        icons[i].x = (-bgWidth * 0.5f + padding.x);
                    }
                    else
                    {
                        icons[i].x = (-bgWidth * 0.5f + icons[i].width + padding.x);
                    }

                    // w is where the label column starts, right of the icon and iconContentGap. h
                    // is that column's width up to padding.z from the right edge. The example
                    // gives w = -115 + 60 + 20 + 10 = -25 and h = 115 - 20 + 25 = 120.
                    w = (-bgWidth * 0.5f + icons[i].width + padding.x + iconContentGap);
                    h = bgWidth * 0.5f - padding.z - w;
                    if (labelPivot == UIWidget.Pivot.Left)
                    {
                        if (contents[i].pivot == UIWidget.Pivot.Center
                            || contents[i].pivot == UIWidget.Pivot.Top
                            || contents[i].pivot == UIWidget.Pivot.Bottom)
                        {
                            contents[i].x = (w + contents[i].width * 0.5f);
                        }
                        else if (contents[i].pivot == UIWidget.Pivot.Left
                            || contents[i].pivot == UIWidget.Pivot.TopLeft
                            || contents[i].pivot == UIWidget.Pivot.BottomLeft)
                        {
                            contents[i].x = (w);
                        }
                        else
                        {
                            contents[i].x = (w + contents[i].width);
                        }
                    }
                    else if(labelPivot == UIWidget.Pivot.Center)
                    {
                        if (contents[i].pivot == UIWidget.Pivot.Center
                            || contents[i].pivot == UIWidget.Pivot.Top
                            || contents[i].pivot == UIWidget.Pivot.Bottom)
                        {
                            // Centre-pivot labels are centred in the column at w + h/2; left-pivot
                            // labels still start at w in this mode.
                            contents[i].x = (w + h * 0.5f);
                        }
                        else if (contents[i].pivot == UIWidget.Pivot.Left
                            || contents[i].pivot == UIWidget.Pivot.TopLeft
                            || contents[i].pivot == UIWidget.Pivot.BottomLeft)
                        {
                            contents[i].x = (w);
                        }
                        else
                        {
                            contents[i].x = (w + h);
                        }
                    }
                    else
                    {
                        if (contents[i].pivot == UIWidget.Pivot.Center
                            || contents[i].pivot == UIWidget.Pivot.Top
                            || contents[i].pivot == UIWidget.Pivot.Bottom)
                        {
                            // Otherwise labels are aligned to the column's right end at w + h.
                            contents[i].x = (w + h - contents[i].width * 0.5f);
                        }
                        else if (contents[i].pivot == UIWidget.Pivot.Left
                            || contents[i].pivot == UIWidget.Pivot.TopLeft
                            || contents[i].pivot == UIWidget.Pivot.BottomLeft)
                        {
                            contents[i].x = (w + h - contents[i].width);
                        }
                        else
                        {
                            contents[i].x = (w + h);
                        }
                    }

                    // Label y follows its pivot so that the label's top sits at the current y.
                    if (contents[i].pivot == UIWidget.Pivot.Top
                            || contents[i].pivot == UIWidget.Pivot.TopLeft
                            || contents[i].pivot == UIWidget.Pivot.TopRight)
                    {
                        contents[i].y = (y);
                    }
                    else if (contents[i].pivot == UIWidget.Pivot.Bottom
                        || contents[i].pivot == UIWidget.Pivot.BottomLeft
                        || contents[i].pivot == UIWidget.Pivot.BottomRight)
                    {
                        contents[i].y = (y - contents[i].height);
                    }
                    else
                    {
                        contents[i].y = (y - contents[i].height * 0.5f);
                    }

                    // The icon's y is taken from the label's y minus half the label height, with
                    // an offset by icon height that depends on the icon's pivot.
                    if (icons[i].pivot == UIWidget.Pivot.Top
                            || icons[i].pivot == UIWidget.Pivot.TopLeft
                            || icons[i].pivot == UIWidget.Pivot.TopRight)
                    {
                        icons[i].y = (contents[i].y - contents[i].height * 0.5f + icons[i].height * 0.5f);
                    }
                    else if (icons[i].pivot == UIWidget.Pivot.Bottom
                            || icons[i].pivot == UIWidget.Pivot.BottomLeft
                            || icons[i].pivot == UIWidget.Pivot.BottomRight)
                    {
                        icons[i].y = (contents[i].y - contents[i].height * 0.5f + icons[i].height);
                    }
                    else
                    {
                        icons[i].y = (contents[i].y - contents[i].height * 0.5f);
                    }

                    // 再下移留一定的空间
                    y -= (contents[i].height + contentGap);

                    // labelOffset is applied after the icon's y has been taken from the label, so
                    // it shifts only the label.
                    contents[i].x += labelOffset.x;
                    contents[i].y += labelOffset.y;
                }
            }

            contentContainer.transform.localPosition = containerOffset;
            background.width = (int)bgWidth;
            background.height = (int)bgHeight;

            updateArrowPosition( background.width * 0.5f, background.y - background.height * 0.5f);
        }

        public override bool updateContentOnClick()
        {
            // Returns true while items remain, so the next page can be shown; when the list is
            // empty the info is dropped and the base result, false, is returned.
            if (m_itemInfo != null)
            {
                if (m_itemInfo.items.Count > 0)
                {
                    updateContent(m_itemInfo);
                    return true;
                }
                else
                {
                    m_itemInfo = null;
                }
            }
            return base.updateContentOnClick();
        }

        public override void clear()
        {
            base.clear();
            int len = icons.Count;
            for (int i = 0; i < len; i++)
            {
                // Clears the hook data of every icon, including slots hidden on the last page.
                icons[i].clearHookData(true);
            }
        }

        /// <summary>
        /// Fills one icon and label from a key-value pair and reports whether the key could be
        /// shown. Item keys and numeric attribute keys return true. Any other key returns false
        /// after only clearing the icon's hook data, leaving the label as it was. txtHandler, when
        /// given, replaces setText for the label; updateContent passes setLabelContent so the text
        /// gets the normal color.
        /// </summary>
        public static bool setItemData(UIHookWrapper spt, UILabelWrapper lbl, KeyValueVO vo, UIStatic.UIDelegate<UILabelWrapper, string> txtHandler = null)
        {
            spt.clearHookData(true);
            string icon = UIUtility.getResoucePath(vo.m_key);
            spt.scaleX = 1;
            spt.scaleY = 1;

            if (ItemConfigData.isItemRange(vo.m_key))
            {
                ItemConfigData item = ConfigDataManagerCenter.getInstance().getData(32, vo.m_key) as ItemConfigData;
                // Item text is common string 358 formatted with the item's name and the count;
                // function type 11 uses the pet form of the name instead.
                string name = item.getHtmlName(1);
                if (item.getFuncType() == 11)
                {
                    name = item.getPetHtmlName(1);
                }
                string text = LanguageConfig.instance.getCommonString(358, name, vo.m_value);
                if (txtHandler != null)
                {
                    txtHandler(lbl, text);
                }
                else
                {
                    lbl.setText(text);
                }
                spt.setHookData(icon, vo.m_key.ToString(), 1);

                if (item.getFuncType() == 3)
                {
                    int weaponId = item.getFunSubType();
                    WeaponConfigData weaponConfig = ConfigDataManagerCenter.getInstance().getData(48, weaponId) as WeaponConfigData;
                    // The weapon buff is the first one that the weapon's template lists.
                    WeaponTempleteConfigData weaponTemplete = weaponConfig == null ? null : ConfigDataManagerCenter.getInstance().getData(246, weaponConfig.getTemplete()) as WeaponTempleteConfigData;
                    WeaponBuffConfigData weaponBuffConfig = weaponTemplete == null ? null : ConfigDataManagerCenter.getInstance().getData(49, weaponTemplete.getFirstBuff()) as WeaponBuffConfigData;
                    // The extra user sprite shows the weapon's buff icon, named "weapon-buff" plus
                    // the buff's icon value. It falls back to the common atlas when the sprite has
                    // none, and is hidden when any lookup in the chain fails.
                    if (spt.m_userSP != null)
                    {
                        if (weaponBuffConfig != null)
                        {
                            spt.m_userSP.show();
                            if (spt.m_userSP.atlas == null)
                            {
                                spt.m_userSP.atlas = GameCommonRes.instance.atlas_common0;
                            }
                            spt.m_userSP.spriteName = StringUtils.combine("weapon-buff", weaponBuffConfig.getIcon());
                            spt.m_userSP.snap();
                        }
                        else
                        {
                            spt.m_userSP.hide();
                        }
                    }
                }
                else if (item.getFuncType() == 4)
                {
                    RoleClothConfigData cloth = ConfigDataManagerCenter.getInstance().getData(57, item.getId()) as RoleClothConfigData;
                    // Clothing whose config is missing, or whose avatar type is not 2, 3 or 4,
                    // gets its hook data cleared so no icon shows, yet the method still returns
                    // true and the row counts as shown.
                    if (cloth == null || (cloth.getAvatarType() != 2 && cloth.getAvatarType() != 3 && cloth.getAvatarType() != 4))
                    {
                        spt.clearHookData(true);
                    }
                    if (spt.m_userSP != null)
                    {
                        spt.m_userSP.hide();
                    }
                }
                else
                {
                    if (spt.m_userSP != null)
                    {
                        spt.m_userSP.hide();
                    }
                }
                return true;

            }
            else if (ConfigDataUtility.isShowNumValue(vo.m_key))
            {
                // Numeric attributes use common string 357 with the value first and the attribute
                // name second.
                string attriName = ConfigDataManagerCenter.getNumAttriName(vo.m_key);
                string text = LanguageConfig.instance.getCommonString(357, vo.m_value, attriName);
                if (txtHandler != null)
                {
                    txtHandler(lbl, text);
                }
                else
                {
                    lbl.setText(text);
                }
                // 这里还有id，因为纹理上的数字比较离散。
                spt.setHookData(icon, vo.m_key.ToString(), 1);

                if (spt.m_userSP != null)
                {
                    spt.m_userSP.hide();
                }
                return true;
            }
            return false;
        }
    }
}
