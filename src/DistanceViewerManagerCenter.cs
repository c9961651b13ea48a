/*
 * Owns one DistanceViewerManager per marker category and drives them all from a single global
 * timer subscription. Registration maps an NPC's type code to a category and forwards the NPC to
 * that manager, subscribing when the local player's landing id is 0. showDistanceViewers
 * subscribes if any manager reports visible work. Each timer tick updates every enabled manager,
 * and the subscription is dropped when none of them returns true. The instance property creates
 * the shared instance on first access.
 */
using CyviDor;

/**
 * @brief 宝箱、海之绽放的距离寻宝仪管理器集合。
 */
public class DistanceViewerManagerCenter : IGlobalTimerLocalListener {
    // 类型，索引分配参考ConstConfig中Id为49，51的项。
    public const int TYPE_BOX = 0; // 通用宝箱
    public const int TYPE_BOTTLE = 1; // 海之绽放
    public const int TYPE_MAGIC_BOX = 2; // 零点限时宝箱
    /// <summary>
    /// Length of the manager array; type values passed in must lie in the range 0 to
    /// TYPE_TOTAL_COUNT - 1.
    /// </summary>
    public const int TYPE_TOTAL_COUNT = 3;

    // 控制监听的变量
    private bool m_listening;

    // 遍历索引量
    private int m_index;

    // 每帧操作过的管理器数量
    private int m_updateCount;

    // 管理器集合
    private DistanceViewerManager[] m_managerList;

    // 构造函数
    public DistanceViewerManagerCenter() {
        // 初始化管理器集合
        m_managerList = new DistanceViewerManager[TYPE_TOTAL_COUNT];
        // 通用宝箱管理器
        m_managerList[TYPE_BOX] = new DistanceViewerManager(TYPE_BOX, 49, "seabox_s", 0f, 0f, true);
        // 海之绽放管理器
        m_managerList[TYPE_BOTTLE] = new DistanceViewerManager(TYPE_BOTTLE, 51, "seabottle_s", 6f, 6f, false);
        // 魔盒管理器
        m_managerList[TYPE_MAGIC_BOX] = new DistanceViewerManager(TYPE_MAGIC_BOX, 49, "magicbox_s", 0f, 0f, true);
    }

    /// <summary>
    /// Created lazily by the instance getter, so the three managers read their config on first
    /// access.
    /// </summary>
    static private DistanceViewerManagerCenter m_instance = null;
    static public DistanceViewerManagerCenter instance {
        get {
            if (m_instance == null) {
                m_instance = new DistanceViewerManagerCenter();
            }
            return m_instance;
        }
    }
    
    /**
     * @brief 让所有管理器拉出寻宝仪UI。
     */
    public void showDistanceViewers() {
        // m_index is a shared field used as the loop counter by every loop in this class, so no
        // manager call made inside one of these loops may re-enter another of them. The center
        // subscribes as soon as any manager has owners and is enabled, and listen() ignores repeat
        // calls.
        for (m_index = 0; m_index < TYPE_TOTAL_COUNT; ++m_index) {
            if (m_managerList[m_index].showDistanceViewers()) {
                listen();
            }
        }
    }

    /**
     * @brief 让所有管理器隐藏寻宝仪UI
     */
    public void hideDistanceViewers() {
        // Unsubscribes first, then hides every manager's widgets while keeping their data.
        unlisten();

        for (m_index = 0; m_index < TYPE_TOTAL_COUNT; ++m_index) {
            m_managerList[m_index].hideDistanceViewers();
        }
    }

    /**
     * @brief 清空所有管理器保存的数据
     */
    public void clearDistanceViewers() {
        // Stops the ticks before the data is emptied.
        unlisten();
        for (m_index = 0; m_index < TYPE_TOTAL_COUNT; ++m_index) {
            m_managerList[m_index].clearDistanceViewers();
        }
    }

    /**
     * @brief 将npc添加到管理器管理范围。
     * @param npcObj 需要添加的npc
     * @return true 成功，false 失败。
     */
    public bool registerDistanceViewer(ISceneNPCObject npcObj) {
        // npc对应的管理器索引
        int managerIndex = 0;

        // Type codes 114, 115 and 102 map to the box, bottle and magic box managers; any other
        // type is refused.
        if (npcObj.getNPCType() == 114) {
            managerIndex = TYPE_BOX;
        } else if( npcObj.getNPCType() == 115 ) {
            managerIndex = TYPE_BOTTLE;
        } else if (npcObj.getNPCType() == 102) {
            managerIndex = TYPE_MAGIC_BOX;
        } else {
            // 添加类型错误则不予添加，返回失败
            return false;
        }

        // Only a new registration can subscribe here, and only when the landing id is 0. Otherwise
        // ticks start later through showDistanceViewers.
        if (m_managerList[managerIndex].registerDistanceViewer(npcObj)) {
            // 如果是在城外添加，则直接显示，并监听更新事件
            if (ApplicationControllerCenter.getInstance().myPlayerApplicationController().getMyLandingId() == 0) {
                listen();
            }
            return true;
        }

        // 添加失败返回false
        return false;
    }

    /**
     * @brief 将npc从管理器管理范围删除。
     * @param npcObj 需要删除的npc
     */
    public void unregisterDistanceViewer(ISceneNPCObject npcObj) {
        // npc对应的管理器索引
        int managerIndex = 0;

        if (npcObj.getNPCType() == 114) {
            managerIndex = TYPE_BOX;
        } else if (npcObj.getNPCType() == 115) {
            managerIndex = TYPE_BOTTLE;
        } else if (npcObj.getNPCType() == 102) {
            managerIndex = TYPE_MAGIC_BOX;
        } else {
            // 类型错误则不予删除
            return ;
        }

        m_managerList[managerIndex].unregisterDistanceViewer(npcObj);
    }

    /**
     * @brief 设置控制管理器是否启动
     * @param type 管理器类型
     * @param value 是否开启
     */
    public void setDistanceViewerEnabled(int type, bool value) {
        // Out-of-range types are ignored. Enabling a manager does not subscribe by itself; ticks
        // resume only after showDistanceViewers or a registration.
        if (type < 0 || type >= TYPE_TOTAL_COUNT) {
            return ;
        }
        m_managerList[type].setEnabled(value);
    }

    // IGlobalTimerLocalListener注入方法
    /**
     * @brief 监听定时器事件
     * @param param 定时器参数
     * @return 不用
     */
    public bool onGlobalTimerLocal(GlobalTimerParam param) {
        // Counts the managers whose update returned true; disabled managers are skipped and do not
        // count. When the count is zero, the subscription is dropped.
        m_updateCount = 0;
        for (m_index = 0; m_index < TYPE_TOTAL_COUNT; ++m_index) {
            if (!m_managerList[m_index].isEnabled()) {
                continue;
            }
            if (m_managerList[m_index].update()) {
                // 追踪需要操作的管理器数量
                m_updateCount++;
            }
        }
        if (m_updateCount <= 0) {
            // 如果没有操作管理器，取消监听
            unlisten();
        }
        return false;
    }

    // 监听定时器事件
    protected void listen() {
        // m_listening stops the timer from receiving this listener twice, and from being asked to
        // remove it when it was never added.
        if (m_listening) {
            return ;
        }

        m_listening = true;
        GlobalTimer.getInstance().addGlobalTimerLocalListener(this);
    }

    // 取消监听定时器事件
    protected void unlisten() {
        if (!m_listening) {
            return ;
        }

        m_listening = false;
        GlobalTimer.getInstance().removeGlobalTimerLocalListener(this);
    }
}
