/*
 * Drives the ring of weapon buff items around a central weapon model, and the liners that link
 * each item to a weapon slot. init fills each item from buff config and player data, after which
 * the base scroll wrapper rotates and focuses items while this class maps its selection indices to
 * item indices. Dragging from an available item onto an enabled slot asks the registered callback
 * to equip it. A swipe across a drawn liner asks it to unequip. onEquipOrUnEquipBuffSuccess then
 * redraws the liners. centerOnWeapon and centerOnBottle reuse one four-entry tween queue, and its
 * completion handler unlocks liners and runs the one-shot callbacks.
 */
using com.bridano.v2.item;
using System;
using System.Collections.Generic;
using UnityEngine;


namespace CyviDor
{
    /// <summary>
    /// 武器的BUFF流转滚动器
    /// </summary>
    public class WeaponModelBuffScrollWrapper : UIModelScrollWrapper, IUITweenWrapperEventListener, IUIButtonWrapperEventListener
    {
        /// <summary>
        /// 中心武器
        /// </summary>
        public WeaponModelMainWrapper centerWeapon;
        /// <summary>
        /// 武器装备药剂的瓶子
        /// </summary>
        public GameObject centerBottle;
        /// <summary>
        /// 装备药剂的点
        /// </summary>
        public Transform bottleOutLoc;
        /// <summary>
        /// 给装备药剂的点
        /// </summary>
        public Transform weaponOutLoc;
        /// <summary>
        /// 药瓶顶点的位置
        /// </summary>
        public Transform bottleTopLoc;
        /// <summary>
        /// 连线的路径碰撞盒
        /// </summary>
        public BoxCollider lineRoute;
        /// <summary>
        /// UI控件
        /// </summary>
        public UIWrapper itemCtrlUI;
        /// <summary>
        /// 左转
        /// </summary>
        public UIImageButtonWrapper itemCtrlBtnLeft;
        /// <summary>
        /// 右转
        /// </summary>
        public UIImageButtonWrapper itemCtrlBtnRight;
        /// <summary>
        /// 药剂列表
        /// </summary>
        public List<WeaponModelBuffWrapper> items = new List<WeaponModelBuffWrapper>();
        /// <summary>
        /// 物品滚动器的屏幕区域
        /// </summary>
        public Vector4 screenRegionPercent = Vector4.zero;

        /// <summary>
        /// 当前物品
        /// </summary>
        private WeaponModelBuffWrapper m_currentItem = null;
        /// <summary>
        /// 聚焦物品
        /// </summary>
        private WeaponModelBuffWrapper m_focusedItem = null;
        /// <summary>
        /// 聚焦物品
        /// </summary>
        private WeaponModelBuffWrapper m_newFocusItem = null;
        /// <summary>
        /// 鼠标由下而上移动形成的线段
        /// </summary>
        private Line m_mouseDownLine = new Line(float.PositiveInfinity, float.PositiveInfinity, float.PositiveInfinity, float.PositiveInfinity);
        /// <summary>
        /// Scratch segment reused by indexOfLineCross for each liner's screen-space endpoints while
        /// testing it against the swipe in m_mouseDownLine.
        /// </summary>
        private Line m_constLine = new Line(0, 0, 0, 0);
        /// <summary>
        /// 是否容许动线操作
        /// </summary>
        private bool m_lockLinersNow = false;
        /// <summary>
        /// 居中武器的Tween数据队列
        /// </summary>
        private UITweenDataQueue m_centerOnTweenData = null;
        /// <summary>
        /// 居中完武器后的回调
        /// </summary>
        private EventDelegate.Callback m_centerOnWeaponCallback = null;
        /// <summary>
        /// 居中完护罩后的回调
        /// </summary>
        private EventDelegate.Callback m_centerOnBottleCallback = null;
        /// <summary>
        /// 给武器装备或卸下药剂的回调
        /// </summary>
        private UIStatic.UIDelegate<int, int> m_equipOrUnEquipBuffCallback = null;
        /// <summary>
        /// 武器原本的位置
        /// </summary>
        private Vector3 m_originalCenterPos = Vector3.zero;
        /// <summary>
        /// Filled by init so that entry i is the config for buff id i + 1, which is item i in the
        /// ring.
        /// </summary>
        [HideInInspector]
        public List<WeaponBuffConfigData> m_configList = null;
        /// <summary>
        /// Must run before the show, centering or drag methods, because it records
        /// m_originalCenterPos and builds the shared tween queue they read. Item i is bound to buff
        /// id i + 1. With no buff info for that id the item is marked unavailable and its labels
        /// are emptied; otherwise it shows "Lv.N" and the config name. The rotation step is split
        /// evenly over the ring, so 6 items give lockAngle = 60 degrees.
        /// </summary>
        public void init()
        {
            // A new list is built on every call, so calling init again rebuilds the whole mapping
            // instead of appending to it.
            m_configList = new List<WeaponBuffConfigData>();
            WeaponBuffConfigData config = null;
            ClientWeaponBuff bufInfo = null;
            int len = items.Count;
            for (int i = 0; i < len; ++i)
            {
                config = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.UIType.WEAPON_BUFF, i + 1) as WeaponBuffConfigData;
                m_configList.Add(config);
                // The config is dereferenced here without a null check, so every id from 1 to
                // items.Count needs a WEAPON_BUFF config entry.
                bufInfo = AppCC.instance.itemController.getWeaponBuffInfo(config.getId());

                if (bufInfo == null)
                {
                    items[i].setAvailable(false);
                    items[i].lvLabel.text = string.Empty;
                    items[i].nameLabel.text = string.Empty;
                }
                else
                {
                    items[i].setAvailable(true);
                    items[i].lvLabel.text = string.Format("Lv.{0}", bufInfo.level);
                    items[i].nameLabel.text = config.getName();
                }

                // Each item keeps its own ring position; getItemAt, the liner slot records and the
                // buff id (index + 1) all use it.
                items[i].index = i;
                items[i].hide();
            }
            
            this.hideItemControlUI();

            this.itemCtrlBtnLeft.addListener(this);
            this.itemCtrlBtnRight.addListener(this);

            this.lockAngle = 360.0f / len;
            // Captured once and used as the home position: centerOnWeapon tweens back to it, and
            // show/hide tweens spread items from it.
            m_originalCenterPos = this.centerWeapon.transform.position;
            
            initCenterOnTweenData();

            floatWeapon();
        }

        /// <summary>
        /// Only hides the control UI; liners, focus and tween state are left as they are.
        /// </summary>
        public void reset()
        {
            hideItemControlUI();
        }

        /// <summary>
        /// 开始显示药剂
        /// </summary>
        public void startShowModels()
        {
            // Bottle starts at bottleOutLoc with scale 0.5, the same pose centerOnWeapon ends in,
            // so a later centerOnBottle starts its tween from a matching state.
            this.centerBottle.transform.position = this.bottleOutLoc.transform.position;
            this.centerBottle.transform.localScale = Vector3.one * 0.5f;

            int len = items.Count;
            for (int i = 0; i < len; ++i)
            {
                // Every item tweens outward from the weapon's home position. The bottle stays
                // inactive until endShowModels.
                items[i].tweenShow(m_originalCenterPos);
            }
        }
        /// <summary>
        /// 显示药剂完成
        /// </summary>
        public void endShowModels()
        {
            // Liners are unlocked and refreshed only once the show tween is done, so drags during
            // the show tween still run with liners locked.
            this.centerBottle.SetActive(true);

            this.unlockLiners();
            this.updateLiners();
        }
        /// <summary>
        /// 开始隐藏药剂
        /// </summary>
        public void startHideModels(bool bottleOn)
        {
            this.hideItemControlUI();
            if (bottleOn)
            {
                centerOnWeapon(null, false);
            }
            int len = items.Count;
            for (int i = 0; i < len; ++i)
            {
                items[i].tweenHide(m_originalCenterPos);
            }
        }
        /// <summary>
        /// 隐藏药剂完成
        /// </summary>
        public void endHideModels()
        {
            // Clears the base wrapper's selection and rotation, so the next show starts from an
            // unrotated ring with nothing selected.
            m_selectedIndex = -1;
            this.stopRotate();
            this.model.transform.localEulerAngles = Vector3.zero;
            this.centerBottle.SetActive(false);
            floatWeapon();
        }
        /// <summary>
        /// Builds the shared tween queue once; later calls return early. Entry order is fixed and
        /// relied on by index: 0 weapon position, 1 bottle position, 2 weapon scale, 3 bottle
        /// scale. The centering methods only rewrite from/to values, so changing this order breaks
        /// both of them.
        /// </summary>
        protected void initCenterOnTweenData()
        {
            if(m_centerOnTweenData!= null)
            {
                return;
            }
            m_centerOnTweenData = new UITweenDataQueue();
            m_centerOnTweenData.setQueueType(UITweenDataQueue.QueueType.Abreast);
            UITweenData tweenData = null;

            // The position entries use world space, matching the world positions read from
            // transforms in the centering methods. The scale entries leave worldSpace unset.
            tweenData = new UITweenData(UITweenData.TweenType.Position);
            tweenData.replacedTarget = this.centerWeapon.gameObject;
            tweenData.duration = 0.5f;
            tweenData.worldSpace = true;
            tweenData.ignoreTimeScale = true;
            tweenData.reverseMark = true;
            m_centerOnTweenData.addData(tweenData);

            tweenData = new UITweenData(UITweenData.TweenType.Position);
            tweenData.replacedTarget = this.centerBottle.gameObject;
            tweenData.duration = 0.5f;
            tweenData.worldSpace = true;
            tweenData.ignoreTimeScale = true;
            tweenData.reverseMark = true;
            m_centerOnTweenData.addData(tweenData);
            
            tweenData = new UITweenData(UITweenData.TweenType.Scale);
            tweenData.replacedTarget = this.centerWeapon.gameObject;
            tweenData.duration = 0.5f;
            tweenData.ignoreTimeScale = true;
            tweenData.reverseMark = true;
            m_centerOnTweenData.addData(tweenData);

            tweenData = new UITweenData(UITweenData.TweenType.Scale);
            tweenData.replacedTarget = this.centerBottle.gameObject;
            tweenData.duration = 0.5f;
            tweenData.ignoreTimeScale = true;
            tweenData.reverseMark = true;
            m_centerOnTweenData.addData(tweenData);
        }
        /// <summary>
        /// 将武器居中
        /// </summary>
        public void centerOnWeapon(EventDelegate.Callback callback, bool listen = true)
        {
            UITweenData tweenData = null;

            tweenData = this.m_centerOnTweenData.getDataAt(0) as UITweenData;
            tweenData.setFrom(this.centerWeapon.transform.position);
            tweenData.setTo(this.m_originalCenterPos);

            tweenData = this.m_centerOnTweenData.getDataAt(1) as UITweenData;
            tweenData.setFrom(this.centerBottle.transform.position);
            tweenData.setTo(this.bottleOutLoc.transform.position);

            tweenData = this.m_centerOnTweenData.getDataAt(2) as UITweenData;
            tweenData.setFrom(Vector3.one * 0.5f);
            tweenData.setTo(Vector3.one * 1.0f);

            tweenData = this.m_centerOnTweenData.getDataAt(3) as UITweenData;
            tweenData.setFrom(Vector3.one * 2.0f);
            tweenData.setTo(Vector3.one * 0.5f);

            this.m_centerOnWeaponCallback = callback;
            this.hideItemControlUI();

            // centerWeapon is passed as the tween parameter. onUITweenWrapperComplete matches on
            // it to choose the weapon-completion branch.
            UITweenHelper.instance.startTween
            (
                base.gameObject,
                m_centerOnTweenData,
                centerWeapon,
                listen ? this : null,
                null,
                false,
                UITweenDefines.RecycleType.Dont,
                false
            );
        }
        /// <summary>
        /// 将药剂居中
        /// </summary>
        public void centerOnBottle(EventDelegate.Callback callback, bool listen = true)
        {
            UITweenData tweenData = null;

            tweenData = this.m_centerOnTweenData.getDataAt(0) as UITweenData;
            tweenData.setFrom(this.centerWeapon.transform.position);
            tweenData.setTo(this.weaponOutLoc.transform.position);

            tweenData = this.m_centerOnTweenData.getDataAt(1) as UITweenData;
            tweenData.setFrom(this.centerBottle.transform.position);
            tweenData.setTo(new Vector3(0f, -0.4f, m_originalCenterPos.z + 0.5f));

            tweenData = this.m_centerOnTweenData.getDataAt(2) as UITweenData;
            tweenData.setFrom(Vector3.one * 1.0f);
            tweenData.setTo(Vector3.one * 0.5f);

            tweenData = this.m_centerOnTweenData.getDataAt(3) as UITweenData;
            tweenData.setFrom(Vector3.one * 0.5f);
            tweenData.setTo(Vector3.one * 2.0f);

            this.m_centerOnBottleCallback = callback;

            centerWeapon.hideSlots();
            this.lockLiners();
            this.hideItemControlUI();

            // The parameter is centerBottle, which selects the bottle branch on completion; that
            // branch does not unlock liners.
            UITweenHelper.instance.startTween
            (
                base.gameObject,
                m_centerOnTweenData,
                centerBottle,
                listen ? this : null,
                null,
                false,
                UITweenDefines.RecycleType.Dont,
                false
            );
        }
        /// <summary>
        /// 让武器浮动
        /// </summary>
        protected void floatWeapon()
        {
            TweenPosition tweener = this.centerWeapon.GetComponent<TweenPosition>();
            if(tweener != null)
            {
                tweener.from = new Vector3(-0.25f, -0.4f, 0f);
                tweener.to = new Vector3(-0.17f, -0.3f, 0f);
                tweener.style = UITweener.Style.PingPong;
                tweener.duration = 8.0f;
                tweener.worldSpace = false;
                tweener.ResetToBeginning();
                tweener.PlayForward();
            }
        }
        /// <summary>
        /// 设置装备药剂的回调
        /// </summary>
        public void setEquipOrUnEquipBuffCallback(UIStatic.UIDelegate<int, int> callback)
        {
            m_equipOrUnEquipBuffCallback = callback;
        }
        /// <summary>
        /// 锁定飞线
        /// </summary>
        public void lockLiners()
        {
            m_lockLinersNow = true;

            hideLiners();
        }
        /// <summary>
        /// 解锁飞线
        /// </summary>
        public void unlockLiners()
        {
            m_lockLinersNow = false;

            showLiners();
        }
        /// <summary>
        /// 显示飞线
        /// </summary>
        public void showLiners()
        {
            int len = this.items.Count;
            for (int i = 0; i < len; ++i)
            {
                items[i].showLiner();
            }
        }
        /// <summary>
        /// 隐藏飞线
        /// </summary>
        public void hideLiners()
        {
            int len = this.items.Count;
            for (int i = 0; i < len; ++i)
            {
                items[i].hideLiner();
            }
        }
        /// <summary>
        /// 刷新飞线
        /// </summary>
        protected void updateLiners()
        {
            int len = this.items.Count;
            for (int i = 0; i < len; ++i)
            {
                if(this.items[i].isLinerShown())
                {
                    this.items[i].liner.setStartPoint(this.items[i].getLinerPoint());
                    this.items[i].liner.setEndPoint(this.centerWeapon.getSlotPosition(this.items[i].getLinerSlot()));
                    this.items[i].liner.updateLiner(true);
                }
            }
        }
        /// <summary>
        /// 激活飞线
        /// </summary>
        public void activeLiner(int slot, int index, bool updateRightNow)
        {
            if (!this.centerWeapon.isSlotAvailable(slot))
            {
                return;
            }

            Vector3 slotPos = this.centerWeapon.getSlotPosition(slot);
            WeaponModelBuffWrapper item = this.getItemAt(index);
            if (item != null)
            {
                item.liner.show();
                item.liner.setStartPoint(item.getLinerPoint());
                item.liner.setEndPoint(slotPos);
                item.setLinerSlot(slot);
                item.setLinerShow(true);
                // With updateRightNow false the endpoints are stored and the redraw is left to a
                // later updateLiner call.
                if (updateRightNow)
                {
                    item.liner.updateLiner(false);
                }
            }
            this.centerWeapon.setSlotLiner(slot, index);
        }
        /// <summary>
        /// 禁用飞线
        /// </summary>
        public void deactiveLiner(int slot, int index)
        {
            WeaponModelBuffWrapper item = this.getItemAt(index);
            if (item != null)
            {
                if (item.isLinerShown())
                {
                    if (item.boxCollider != null)
                    {
                        item.enabled = false;
                    }
                    item.cutLiner(this.onCutLinerComplete);
                }
                else
                {
                    this.onCutLinerComplete(item);
                }
            }
            this.centerWeapon.setSlotLiner(slot, -1);
        }
        /// <summary>
        /// 飞线剪断完成
        /// </summary>
        protected void onCutLinerComplete(WeaponModelBuffWrapper item)
        {
            if (item != null)
            {
                if (item.boxCollider != null)
                {
                    item.enabled = true;
                }
                item.liner.clear();
                item.setLinerShow(false);
                item.setLinerSlot(-1);
            }
        }
        /// <summary>
        /// 禁用全部飞线
        /// </summary>
        public void deactiveAllLiners()
        {
            int len = this.items.Count;
            for (int i = 0; i < len; ++i)
            {
                items[i].liner.clear();
                items[i].setLinerShow(false);
                items[i].setLinerSlot(-1);
            }
        }
        /// <summary>
        /// 获取某个物品
        /// </summary>
        public WeaponModelBuffWrapper getItemAt(int index)
        {
            if (index < 0 || index >= items.Count)
            {
                return null;
            }
            return this.items[index];
        }
        /// <summary>
        /// 显示物品的UI
        /// </summary>
        protected void showItemControlUI(Vector3 pos)
        {
            Vector3 ctrlPos = Vector3.zero;
            if(UIUtility.worldToUIPosition(pos, ref ctrlPos, false, true))
            {
                this.itemCtrlUI.show();
                this.itemCtrlUI.transform.position = ctrlPos;
                this.itemCtrlBtnLeft.show();
                this.itemCtrlBtnRight.show();
            }
            else
            {
                this.itemCtrlUI.hide();
                this.itemCtrlBtnLeft.hide();
                this.itemCtrlBtnRight.hide();
            }
        }
        /// <summary>
        /// 隐藏物品的UI
        /// </summary>
        public void hideItemControlUI()
        {
            this.itemCtrlUI.hide();
            this.itemCtrlBtnLeft.hide();
            this.itemCtrlBtnRight.hide();
        }
        /// <summary>
        /// 显示物品的UI
        /// </summary>
        public void updateItemControlUI()
        {
            if (this.m_focusedItem != null)
            {
                this.showItemControlUI(this.m_focusedItem.transform.position);
            }
        }
        /// <summary>
        /// 处理拖动物品开始
        /// </summary>
        protected override bool processDragStart()
        {
            this.m_currentItem = null;

            if (!m_lockLinersNow)
            {
                this.m_itemDistance = this.getRayDistance();
                int len = this.items.Count;
                for (int i = 0; i < len; ++i)
                {
                    if (this.items[i].boxCollider != null && MouseState.instance.isMouseHit(this.items[i].boxCollider, out this.m_mouseHit, this.m_itemDistance) &&
                        this.items[i].available && !this.items[i].isLinerShown())
                    {
                        this.m_currentItem = this.items[i];
                    }
                }

                if (this.m_currentItem != null)
                {
                    this.m_currentItem.liner.setStartPoint(this.m_currentItem.getLinerPoint());
                    this.m_currentItem.liner.moveTo(this.m_currentItem.transform.position, true, true);
                }
                else
                {
                    // Only this branch writes a finite Start. processDragEnd reads a Start.x of
                    // positive infinity as "no swipe in progress".
                    this.m_mouseDownLine.Start.Set(
                        MouseState.instance.getMousePosition().x,
                        MouseState.instance.getMousePosition().y
                        );
                }
            }
            else
            {
                this.hideItemControlUI();
            }
            return true;
        }
        /// <summary>
        /// 处理拖动物品中
        /// </summary>
        protected override bool processDraging(Vector2 delta)
        {
            if (!m_lockLinersNow)
            {
                if (this.m_currentItem != null)
                {
                    // The liner tip follows the mouse only while the ray hits lineRoute; off that
                    // collider it stays at its last point.
                    if (this.lineRoute != null && MouseState.instance.isMouseHit(this.lineRoute, out this.m_mouseHit, this.m_itemDistance))
                    {
                        this.m_currentItem.liner.moveTo(this.m_mouseHit.point, false, false);
                    }
                }
            }
            else
            {
                // In locked mode drags only refresh liner start points, so liners stay attached to
                // items as the base wrapper rotates the ring.
                this.updateItemLiners();
            }
            return true;
        }
        /// <summary>
        /// 处理拖动物品结束
        /// </summary>
        protected override bool processDragEnd()
        {
            if (!m_lockLinersNow)
            {
                if (this.m_currentItem != null)
                {
                    // Slot 0 is never a target, and slots that are disabled or have no collider
                    // are skipped. The first hit slot in order gets the request. The liner is not
                    // committed here: it is redrawn only when onEquipOrUnEquipBuffSuccess reports
                    // back.
                    bool mouseHit = false;
                    int len = this.centerWeapon.slots.Count;
                    for (int i = 0; i < len; ++i)
                    {
                        if (i == 0)
                        {
                            continue;
                        }
                        if (!this.centerWeapon.slots[i].equipEnable())
                        {
                            continue;
                        }
                        if (this.centerWeapon.slots[i].boxCollider == null)
                        {
                            continue;
                        }

                        if (MouseState.instance.isMouseHit(this.centerWeapon.slots[i].boxCollider, out this.m_mouseHit, this.m_itemDistance))
                        {
                            mouseHit = true;
                            this.doEquipBuff(i, this.m_currentItem.index);
                            break;
                        }
                    }
                    // A drop that misses every slot retracts the dragged liner through the usual
                    // cut path.
                    if (!mouseHit)
                    {
                        this.deactiveLiner(this.m_currentItem.getLinerSlot(), this.m_currentItem.index);
                    }

                    this.m_currentItem = null;
                }
                else if (m_mouseDownLine.Start.x != float.PositiveInfinity)
                {
                    this.m_mouseDownLine.End.Set(
                        MouseState.instance.getMousePosition().x,
                        MouseState.instance.getMousePosition().y
                        );
                    int index = -1;
                    // The swipe runs from press to release in screen pixels. indexOfLineCross
                    // returns the crossed item and writes its slot into index, and doUnEquipBuff
                    // then asks for that slot to be cleared.
                    int buffIndex = this.indexOfLineCross(ref index);
                    if (buffIndex != -1)
                    {
                        this.doUnEquipBuff(index, buffIndex);
                    }
                    // Restores the sentinel so a later drag that starts on an item cannot reuse an
                    // old swipe start.
                    this.m_mouseDownLine.Start.x = float.PositiveInfinity;
                }
            }
            return true;
        }
        /// <summary>
        /// 刷新物品飞线
        /// </summary>
        protected void updateItemLiners()
        {
            int len = this.items.Count;
            for (int i = 0; i < len; ++i)
            {
                if (this.items[i].isLinerShown())
                {
                    this.items[i].liner.setStartPoint(this.items[i].getLinerPoint());
                    this.items[i].liner.updateLiner(false);
                }
            }
        }
        /// <summary>
        /// 获取射线检测长度
        /// </summary>
        protected float getRayDistance()
        {
            // Twice the camera-to-model distance, so with the camera 5 units away, hits are tested
            // up to 10 units.
            return Vector3.Distance(Camera.main.transform.position, this.model.transform.position) * 2.0f;
        }
        /// <summary>
        /// 获取连线交叉的索引
        /// </summary>
        protected int indexOfLineCross(ref int slot)
        {
            Vector3 screenPos = Vector3.zero;
            int len = this.items.Count;
            for (int i = 0; i < len; ++i)
            {
                if (!this.items[i].available || !this.items[i].isLinerShown())
                {
                    continue;
                }
                screenPos = Camera.main.WorldToScreenPoint(this.items[i].liner.transform.position + this.items[i].liner.getStartPoint());
                m_constLine.Start.Set(screenPos.x, screenPos.y);
                screenPos = Camera.main.WorldToScreenPoint(this.items[i].liner.transform.position + this.items[i].liner.getEndPoint());
                m_constLine.End.Set(screenPos.x, screenPos.y);
                if (UtilityFunction.CheckTwoLineCrose(m_mouseDownLine, m_constLine))
                {
                    slot = items[i].getLinerSlot();
                    return i;
                }
            }
            return -1;
        }
        /// <summary>
        /// 执行装备药剂
        /// </summary>
        protected void doEquipBuff(int slot, int index)
        {
            if (slot <= 0)
            {
                return;
            }
            if (m_equipOrUnEquipBuffCallback != null)
            {
                m_equipOrUnEquipBuffCallback(slot, index);
            }
        }
        /// <summary>
        /// 执行卸载药剂
        /// </summary>
        protected void doUnEquipBuff(int slot, int index)
        {
            if (slot <= 0)
            {
                return;
            }
            if (m_equipOrUnEquipBuffCallback != null)
            {
                m_equipOrUnEquipBuffCallback(slot, -1);
            }
        }
        /// <summary>
        /// 点击物品
        /// </summary>
        private void OnClick()
        {
            this.m_itemDistance = this.getRayDistance();
            int len = this.items.Count;
            for (int i = 0; i < len; ++i)
            {
                if (this.items[i].boxCollider != null && MouseState.instance.isMouseHit(this.items[i].boxCollider, out this.m_mouseHit, this.m_itemDistance))
                {
                    this.focusItem(convertItemIndexToSelectIndex(i), false);
                    ApplicationControllerCenter.getInstance().audioApplicationController().playUISound(GameCommonRes.instance.audioId_uiWeaponBuffSelect, false, false);
                    break;
                }
            }
        }

        /// <summary>
        /// Buff id n maps to item n - 1. An item is only ever switched to available here; missing
        /// config or buff info leaves it as it was.
        /// </summary>
        public void updateBuffItem(int buffId)
        {
            int index = buffId - 1;
            if (index < 0 || index >= items.Count)
            {
                return;
            }
            WeaponBuffConfigData config = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.UIType.WEAPON_BUFF, buffId) as WeaponBuffConfigData;
            ClientWeaponBuff bufInfo = AppCC.instance.itemController.getWeaponBuffInfo(buffId);
            if (config == null || bufInfo == null)
            {
                return;
            }
            items[index].setAvailable(true);
            items[index].lvLabel.text = string.Format("Lv.{0}", bufInfo.level);
            items[index].nameLabel.text = config.getName();
        }
        /// <summary>
        /// 将要聚焦一个物品了
        /// </summary>
        /// <param name="index"></param>
        protected override void onFocusItemStart(int index)
        {
            base.onFocusItemStart(index);
            m_newFocusItem = this.getItemAt(this.convertSelectIndexToItemIndex(index));

            if (m_focusedItem != m_newFocusItem)
            {
                if (m_focusedItem != null)
                {
                    m_focusedItem.setFocus(false);
                }
                this.hideItemControlUI();
            }
        }

        /// <summary>
        /// Needs a focused item; m_focusedItem is null until onFocusItemEnd assigns one.
        /// </summary>
        public int getForcusIndex()
        {
            return m_focusedItem.index;
        }

        /// <summary>
        /// 聚焦一个物品完成
        /// </summary>
        /// <param name="index"></param>
        protected override void onFocusItemEnd(int index)
        {
            base.onFocusItemEnd(index);
            m_newFocusItem = this.getItemAt(this.convertSelectIndexToItemIndex(index));

            if (m_focusedItem != m_newFocusItem)
            {
                if (m_focusedItem != null)
                {
                    m_focusedItem.setFocus(false);
                }
                m_focusedItem = m_newFocusItem;

                if (m_focusedItem != null)
                {
                    m_focusedItem.setFocus(true);
                    this.showItemControlUI(m_focusedItem.transform.position);
                    int bufId = m_focusedItem.index + 1;
                    ApplicationFacade.getInstance().SendNotification("ON_SELECT_WEAPON_BUFF", bufId);
                }
                else
                {
                    this.hideItemControlUI();
                }
            }
        }
        /// <summary>
        /// 装备或卸下药剂成功
        /// </summary>
        public void onEquipOrUnEquipBuffSuccess(int slot, int newIndex)
        {
            int oldIndex = this.centerWeapon.getSlotLiner(slot);
            if (oldIndex != newIndex)
            {
                if (oldIndex >= 0)
                {
                    this.deactiveLiner(slot, oldIndex);
                }
                this.activeLiner(slot, newIndex, true);
            }
        }
        /// <summary>
        /// 执行吃药剂成功
        /// </summary>
        public void onEatSuccess(int index, bool success, EventDelegate.Callback callback)
        {
            WeaponModelBuffWrapper item = this.getItemAt(index);
            if (item != null)
            {
                item.playSuccessEffect(this.bottleTopLoc.position, success, callback);
            }
        }
        /// <summary>
        /// 转换 选择索引 为 物品索引
        /// </summary>
        protected int convertSelectIndexToItemIndex(int index)
        {
            if (index > 0)
            {
                index = items.Count - index;
            }
            return index;
        }
        /// <summary>
        /// 转换 物品索引 为 选择索引
        /// </summary>
        protected int convertItemIndexToSelectIndex(int index)
        {
            if (index > 0)
            {
                index = items.Count - index;
            }
            return index;
        }
        /// <summary>
        /// Releases the three control wrappers through UIWrapperHelper and drops scene and state
        /// references.
        /// </summary>
        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);

            UIWrapperHelper.instance.dispose(this.itemCtrlUI, false, destroy, true);
            itemCtrlUI = null;
            UIWrapperHelper.instance.dispose(this.itemCtrlBtnLeft, false, destroy, true);
            itemCtrlBtnLeft = null;
            UIWrapperHelper.instance.dispose(this.itemCtrlBtnRight, false, destroy, true);
            itemCtrlBtnRight = null;

            centerWeapon = null;
            centerBottle = null;
            lineRoute = null;
            items = null;

            m_currentItem = null;
            m_focusedItem = null;
            m_newFocusItem = null;
            m_centerOnTweenData = null;
            m_centerOnWeaponCallback = null;
            m_centerOnBottleCallback = null;
        }

        #region IUIButtonWrapperEventListener 的接口实现

        /// <summary>
        /// UI控件点击事件
        /// </summary>
        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if (this.m_focusedItem != null)
            {
                int index = this.m_focusedItem.index;

                if (wrapper.Equals(this.itemCtrlBtnLeft))
                {
                    --index;
                }
                else if (wrapper.Equals(this.itemCtrlBtnRight))
                {
                    ++index;
                }
                if (index < 0)
                {
                    index = items.Count - 1;
                }
                else if (index >= items.Count)
                {
                    index = 0;
                }
                index = this.convertItemIndexToSelectIndex(index);
                this.focusItem(index, false);
            }
        }
        /// <summary>
        /// UI控件双击事件
        /// </summary>
        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {

        }
        /// <summary>
        /// UI控件按下事件
        /// </summary>
        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {

        }

        #endregion

        #region IUITweenWrapperEventListener 的接口实现

        /// <summary>
        /// 每一个补间动画的事件监听
        /// </summary>
        public void onUITweenWrapperComplete(IUITweenWrapper tween)
        {
            if(tween.getParam() != null)
            {
                if(tween.getParam().Equals(this.centerWeapon))
                {
                    floatWeapon();
                    centerWeapon.showSlots();

                    this.unlockLiners();
                    this.updateLiners();
                    this.updateItemControlUI();

                    if(m_centerOnWeaponCallback != null)
                    {
                        // The callback is cleared after its call so it runs once per centering
                        // request.
                        m_centerOnWeaponCallback();
                        m_centerOnWeaponCallback = null;
                    }
                }
                else if(tween.getParam().Equals(this.centerBottle))
                {
                    this.updateItemControlUI();

                    if(m_centerOnBottleCallback != null)
                    {
                        m_centerOnBottleCallback();
                        m_centerOnBottleCallback = null;
                    }
                }
            }   
        }

        #endregion
    }
}
