/*
 * Tracks one category of scene NPCs and shows on-screen distance markers for the nearest of them.
 * NPCs are registered into a map and an owner list. On each update() call, every owner is checked
 * for three things: whether it renders, whether it lies within the configured distance band from
 * GameDistanceInfo.m_hostPos (stretched by the boat's field bonus), and whether it projects onto
 * the screen. Owners that pass are inserted into a list sorted nearest first and capped at
 * m_maxCount. updateTopClass then maps that list slot by slot onto a lazily grown pool of
 * DistanceViewer widgets and hides the spare ones. Unregistering removes only the map entry; the
 * owner list is pruned during the next update().
 */
using System.Collections.Generic;

using CyviDor;
using UnityEngine;

/**
 * @brief 寻宝仪UI管理。
 */
public class DistanceViewerManager {
    // 管理器id
    private int m_id;

    // 图标索引
    private string m_iconStr = string.Empty;

    // X轴偏移量
    private float m_iconOffsetX;
    // Y轴偏移量
    private float m_iconOffsetY;

    // 是否可以操作
    private bool m_enabled;

    // 最近距离
    private int m_fieldMin;
    // 最远距离
    private int m_fieldMax;

    // 同时显示的最大数量
    private int m_maxCount;

    // 船只提供的视野加成比例，超出最大范围时用于扩大范围
    private float m_myFieldAdd;

    // npc与data数据的map
    private Dictionary<ISceneNPCObject, DistanceViewerData> m_viewerDataMap;

    // 所有的npc数据
    private List<ISceneNPCObject> m_viewerOwnerList;

    // 距离最近的npc，主要用于更新
    private List<DistanceViewerData> m_topViewerDataList;

    // 所有的ui
    private List<DistanceViewer> m_viewerUIs;

    /**
     * @brief 构造函数
     * @param id 管理器id
     * @param configId constant配置表内对应的id
     * @param iconStr 图标索引
     * @param iconOffsetX X轴偏移量
     * @param iconOffsetY Y轴偏移量
     * @param enableOnStart 是否开启操作
     */
    public DistanceViewerManager(int id, int configId, string iconStr,
        float iconOffsetX = 0f, float iconOffsetY = 0f, bool enableOnStart = true) {
        // 记录id
        m_id = id;

        // 记录图标索引
        m_iconStr = iconStr;

        // 记录偏移量
        m_iconOffsetX = iconOffsetX;
        m_iconOffsetY = iconOffsetY;

        // Range and cap come from the const config entry. If the entry is missing, the constructor
        // stops here. The range is then left at 0 to 0, the cap at 0, and the manager disabled
        // even when enableOnStart is true.
        ConstConfigData data = ConfigDataManagerCenter.
                    getConstConfig(configId);
        if(data == null) {
            return ;
        }

        // 记录创造各种UI的最远最近距离
        m_fieldMin = data.getFirstIntValue();
        m_fieldMax = data.getSecondIntValue();

        // 记录UI同时显示的最大数量
        m_maxCount = data.getThirdIntValue();
        // A non-positive cap from config falls back to 5 markers.
        if(m_maxCount <= 0) {
            m_maxCount = 5;
        }

        // 初始化
        if(enableOnStart) {
            m_enabled = true;
        }
    }

    /**
     * @brief 设置开启或者关闭
     * @param value true 开启，false 关闭
     */
    public void setEnabled(bool value) {
        // Repeated values are ignored. Disabling hides the widgets but keeps all data. Enabling
        // shows nothing by itself, because markers are redrawn only by the next update().
        if(m_enabled == value) {
            return ;
        }
        m_enabled = value;
        if(!m_enabled) {
            // 关闭则隐藏
            hideDistanceViewers();
        }
    }

    /**
     * @brief 获得是否操作
     * @return 是否操作
     */
    public bool isEnabled() {
        return m_enabled;
    }

    /**
     * @brief 获得视野限制最大距离
     * @return 距离
     */
    public int getFieldMax() {
        return m_fieldMax;
    }

    /**
     * @brief 实现寻宝仪的UI
     * @return 是否可操作
     */
    public bool showDistanceViewers() {
        // Returns true only when owners exist and the manager is enabled; the center uses this to
        // decide whether to subscribe to the timer.
        if (m_viewerOwnerList != null && m_viewerOwnerList.Count > 0) {
            // 有需要添加的宝箱或者海之绽放则显示，
            // 并返回是的状态，并且如果此时为隐藏状态则隐藏
            if (!m_enabled) {
                hideDistanceViewers();
                return false;
            }
            return true;
        }
        // 没有则直接返回否的状态
        return false;
    }

    /**
     * @brief 隐藏所有UI
     */
    public void hideDistanceViewers() {
        // Hides the pooled widgets only; registrations and the sorted list are kept.
        if (m_viewerUIs != null && m_viewerUIs.Count > 0) {
            for (int i = 0, len = m_viewerUIs.Count; i < len; ++i) {
                m_viewerUIs[i].hide();
            }
        }
    }

    /**
     * @brief 将npc添加到管理器管理范围。初始化并返回data
     * @param npcObj 需要添加的npc
     * @return true 成功，false 失败。
     */
    public bool registerDistanceViewer(ISceneNPCObject npcObj) {
        // 数据容器初始化
        initViewerMap();

        // A duplicate registration returns false and changes nothing.
        if (m_viewerDataMap.ContainsKey(npcObj)) {
            // 已添加的npc不能重复添加
            return false;
        }

        DistanceViewerData data = new DistanceViewerData();
        m_viewerDataMap.Add(npcObj, data);
        // 将npc添加进数据队列
        m_viewerOwnerList.Add(npcObj);

        data.isShown = false;
        // 添加成功返回true
        return true;
    }

    /**
     * @brief 将npc从管理器管理范围删除。
     * @param npcObj 需要删除的npc
     */
    public void unregisterDistanceViewer(ISceneNPCObject npcObj) {
        // Before the first registration the containers do not exist, so there is nothing to
        // remove.
        if (m_viewerDataMap == null) {
            return ;
        }

        if (!m_viewerDataMap.ContainsKey(npcObj)) {
            // 无该条记录则直接返回
            return ;
        }

        m_viewerDataMap.Remove(npcObj);
        // npc的索引记录在更新方法内反向遍历时删除。
    }

    /**
     * @brief 清空所有数据
     */
    public void clearDistanceViewers() {
        // Empties every container. The widget pool only drops its references here and does not
        // hide the widgets.
        if (m_viewerDataMap != null) {
            m_viewerDataMap.Clear();
        }
        if (m_viewerOwnerList != null) {
            m_viewerOwnerList.Clear();
        }
        if (m_topViewerDataList != null) {
            m_topViewerDataList.Clear();
        }
        if (m_viewerUIs != null) {
            m_viewerUIs.Clear();
        }
    }

    /**
     * @brief 初始化数据容器
     */
    protected void initViewerMap() {
        // The map acts as the flag for all four containers. The other methods reach the lists only
        // after a null or count check on the map or the owner list, which are created together.
        if (m_viewerDataMap != null) {
            return ;
        }
        m_viewerDataMap = new Dictionary<ISceneNPCObject, DistanceViewerData>();
        m_viewerOwnerList = new List<ISceneNPCObject>();
        m_topViewerDataList = new List<DistanceViewerData>();
        m_viewerUIs = new List<DistanceViewer>();
    }

    /**
     * @brief 创造ui
     * @return UI对象
     */
    protected DistanceViewer createDistanceViewer() {
        // 加载prefab
        string path = ResourcePath.getUIPath("DistanceViewerPF");

        // Loads the prefab synchronously through the load controller, passing the path for both
        // name arguments, and takes its DistanceViewer component. The widget then gets this
        // manager's icon and offsets and is handed to the UI root's background layer.
        GameObject viewerPF = ApplicationControllerCenter.getInstance().
                                loadApplicationController().
                                startLoadNow<GameObject>(
                                    LoadApplicationController.LoadAssetType.GameObject,
                                    path, 
                                    path);
        DistanceViewer instance = viewerPF.GetComponent<DistanceViewer>();

        // 设置图标，以及偏移，我们贴图上的海之绽放图会偏
        instance.setIcon(m_iconStr, m_iconOffsetX, m_iconOffsetY);

        // 渲染
        UIRootWrapper.instance.showBackgroundUI(instance.gameObject);
        return instance;
    }

    /**
     * @brief 验证是否在区域内，如果在区域内返回具体距离
     * @param pos npc的世界坐标
     * @param distance 具体距离，计算出来才能判断
     * @return 是否在可视区域内
     */
    protected bool isInField(Vector3 pos, ref int distance) {
        // The distance to the host is truncated to an int and written through the ref even when
        // the check fails. The data therefore always holds the latest measured value.
        distance = (int)Vector3.Distance(pos,
            GameDistanceInfo.m_hostPos);
        if (distance < m_fieldMin) {
            return false;
        }
        if (distance > m_fieldMax) {
            // 在大于视野范围的情况下，判断是否可以通过船只技能等，扩大视野
            m_myFieldAdd = ApplicationControllerCenter.
                            getInstance().
                            myPlayerApplicationController().
                            getMyBoatFieldAddition();
            // Beyond m_fieldMax, the boat's field bonus widens the limit. With m_fieldMax 100 and
            // a bonus of 0.2, distances up to 120 pass and 121 fails. With no positive bonus,
            // anything beyond 100 fails. The bonus is re-read only on this path.
            if (m_myFieldAdd > 0
                && distance <= (1 + m_myFieldAdd) * m_fieldMax) {
                return true;
            }
            return false;
        }
        return true;
    }

    /**
     * @brief 更新某个data
     * @param npcObj npc数据
     * @param data ui对应数据
     */
    protected void updateDisatnceViewer(ISceneNPCObject npcObj, DistanceViewerData data) {
        // Checks run in order: rendering, distance band, then camera projection. Any failure marks
        // the data hidden and skips the rest. distanceValue and uiPosition are filled in place
        // through ref arguments.
        if (!npcObj.isRendering()) {
            // 视野暂不可见，隐藏
            data.isShown = false;
            return ;
        }
        Vector3 worldPos = npcObj.getPosition();

        // 判断是否在创建区域内
        data.isInField = isInField(worldPos, ref data.distanceValue);
        if (!data.isInField) {
            data.isShown = false;
            return ;
        }

        // 判断是否在摄像机视距内
        data.isInCamera = UIUtility.worldToUIPosition(worldPos, ref data.uiPosition);
        if (!data.isInCamera) {
            data.isShown = false;
            return ;
        }

        // 设置成显示状态，并分析一次位置
        data.isShown = tryAddToTopClass(data);
    }

    /**
     * @brief 将数据与显示列表的top数据若干条进行比较，
     *        如果更接近则置入数组，并将最后一条删除。
     *        顺序永远是近的在前，远的在后
     * @param data ui数据
     * @return 是否可以显示
     */
    protected bool tryAddToTopClass(DistanceViewerData data) {
        // The list stays sorted by ascending distance, and an empty list accepts any candidate.
        if (m_topViewerDataList.Count <= 0) {
            // 长度为0时，直接添加
            m_topViewerDataList.Add(data);
            return true;
        }
        // When the list is full, a candidate that is no nearer than the current farthest entry is
        // rejected and reported as not shown.
        if (m_topViewerDataList.Count >= m_maxCount ) {
            if (m_topViewerDataList[m_topViewerDataList.Count - 1].distanceValue <=
                data.distanceValue) {
                // 如果队列已满，且最后一条记录比当前记录更近则直接返回
                return false;
            }
        }
        // Scans from the farthest entry toward the nearest. If the farthest entry is no farther
        // than the candidate, the candidate is appended and the scan ends. Otherwise addIndex ends
        // at the leftmost entry strictly farther than the candidate, so entries with equal
        // distances stay ahead of it. Example with cap 3: [10, 20, 30] and 15 gives addIndex 1 and
        // then [10, 15, 20, 30], and the trim below drops 30.
        int addIndex = -1;
        int len = m_topViewerDataList.Count;
        for (int i = len - 1; i >= 0; --i) {
            if (i == len - 1) {
                if (m_topViewerDataList[i].distanceValue <= data.distanceValue) {
                    // 该数据更远，则忽略
                    if (m_topViewerDataList.Count < m_maxCount) {
                        m_topViewerDataList.Add(data);
                    }
                    break;
                }
            }
            if (m_topViewerDataList[i].distanceValue > data.distanceValue) {
                // 该节点比当前处理data更远，记录待插入的位置，继续查找
                addIndex = i;
            } else if (m_topViewerDataList[i].distanceValue == data.distanceValue) {
                // 相等，那么更靠前的比较，判断是不是第一个
                if (i == 0) {
                    // 是第一个，并于目前数量未满，则直接添加到最后，这样
                    // 会导致与第一个相同的永远会显示在其后
                    if (addIndex == -1 && m_topViewerDataList.Count < m_maxCount) {
                        m_topViewerDataList.Add(data);
                    }
                }
            }
        }

        // 等所有遍历结束后再处理
        if (addIndex != -1) {
            m_topViewerDataList.Insert(addIndex, data);
        }

        // Trims the overflow back to the cap. The dropped entry keeps whatever isShown value it
        // had, but only entries in this list are drawn.
        if (m_topViewerDataList.Count > m_maxCount) {
            // 长度超出则将最后一个移除
            m_topViewerDataList.RemoveAt(m_topViewerDataList.Count - 1);
        }

        // 可显示返回
        return true;
    }

    /**
     * @brief 更新绘制UI
     */
    protected void updateTopClass() {
        // Slot i of the sorted list drives widget i. Entries not marked shown are removed, and i
        // is stepped back so the entry that slides into slot i is examined. The pool grows one
        // widget at a time as slots fill and never shrinks; widgets beyond the current list length
        // are hidden.
        for (int i = 0; i < m_maxCount; ++i) {
            if (i < m_topViewerDataList.Count) {
                if (!m_topViewerDataList[i].isShown) {
                    // 由于过滤条件较高，无法一次性完成判断，最后执行
                    // 判断可显示性
                    m_topViewerDataList.RemoveAt(i);
                    i--;
                    continue ;
                }
                // 有需要显示的
                if (i >= m_viewerUIs.Count) {
                    // 如果当前UI数量不够，则加
                    m_viewerUIs.Add(createDistanceViewer());
                }
                // 设置距离，用于图标偏移
                m_viewerUIs[i].setDistance(
                    m_topViewerDataList[i].distanceValue);
                // 设置UI位置
                m_viewerUIs[i].transform.position =
                    m_topViewerDataList[i].uiPosition;
                // 显示该条UI
                m_viewerUIs[i].show();
            } else if (i < m_viewerUIs.Count) {
                // 没有需要显示的，则隐藏
                m_viewerUIs[i].hide();
            }
        }
    }

    /**
     * @brief 全体更新
     * @return 是否需要更新
     */
    public bool update() {
        // Returning false tells the center that this manager needs no more ticks; returning true
        // keeps it subscribed.
        if (!m_enabled) {
            return false;
        }

        // 可操作数量计算
        if (m_viewerOwnerList == null || m_viewerOwnerList.Count <= 0) {
            return false;
        }

        // 初始化距离排序数组
        m_topViewerDataList.Clear();

        // The sorted list is rebuilt from scratch on every call. Walking the owners from the end
        // lets RemoveAt drop unregistered NPCs without shifting the indices still to be visited.
        int len = m_viewerOwnerList.Count;
        // 从后向前遍历，以便后续操作中途删除节点
        for (int i = len - 1; i >= 0; --i) {
            if (!m_viewerDataMap.ContainsKey(m_viewerOwnerList[i])) {
                // 如果数据被删，则删除指向它的索引记录
                m_viewerOwnerList.RemoveAt(i);
                continue;
            }
            updateDisatnceViewer(m_viewerOwnerList[i],
                m_viewerDataMap[m_viewerOwnerList[i]]);
        }

        // 更新ui
        updateTopClass();

        return true;
    }
}
