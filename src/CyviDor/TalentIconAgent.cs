/*
 * Holds the display state of one talent icon separately from its visual wrapper: lock, grey icon,
 * full-level effect, line state and line transform. setDetails works out those flags from the
 * player's talent levels and the talent config, then asks the attached TalantIconWrapper to redraw
 * from them. The talent config is kept in m_param, which TalantMapWrapper.Awake sets. setCheck and
 * updateUnlock pass selection and unlock visuals on to the wrapper when one is attached.
 */
using CyviDor;
using UnityEngine;

namespace CyviDor
{
    /// <summary>
    /// 图标显示代理类，用于描述天赋图标应该有的样子和大小，因天赋图标可设置的地方较多，所以给与独立控制。
    /// </summary>
    public class TalentIconAgent : MonoBehaviour,IDispose
    {
        public enum TalentIconStyle
        {
            None,
            Center,
            //圆圈绿
            Green_S,
            Green_M,
            Green_L,
            
            //圆圈橘色
            Red_S,
            Red_M,
            Red_L,


            Blue_S,
            Blue_M,
            Blue_L,

            //圆形橘黄色
            Orange_S,
            Orange_M,
            Orange_L,
        }

        //记录当前天赋图标的类型，决定了图标的样式
        public TalentIconStyle talentIconStyle;

        public TalantIconWrapper iconWrapper;


        /// <summary>
        /// 按钮唯一key
        /// </summary>
        public string buttonKey = string.Empty;

        /// <summary>
        /// These flags start as true and keep that value until reset or setDetails runs.
        /// </summary>
        public bool m_disableIconSP = true;
       
        public bool m_lockSP = true;
       
        public bool m_FullAni = true;
       
        /// <summary>
        /// Read by TalantIconWrapper.updateDetails: 0 hides the line, 2 uses the normal sprite, 3
        /// the light one, and any other positive value the disabled one.
        /// </summary>
        public int m_xianState = 0;
       
        public bool m_selectSP = true;

        public Vector3 m_linePosition = Vector3.zero;
        public Vector3 m_lineRotation = Vector3.zero;
        public Vector3 m_lineScale = Vector3.zero;

        /// <summary>
        /// TalantMapWrapper stores a RoleTalantConfigData here and casts it back in updateDetails,
        /// so any other type would fail that cast.
        /// </summary>
        private object m_param;
        private bool m_disposed;


        public void dispose(bool destroy)
        {
            if (m_disposed)
            {
                return;
            }

            m_disposed = true;
            // Only drops the wrapper reference; the agent does not dispose the wrapper itself.
            iconWrapper = null;
        }


        public void setParam(object value)
        {
            m_param = value;
        }

        public object getParam()
        {
            return m_param;
        }
        public void reset()
        {
            m_disableIconSP = false;

            m_lockSP = false;
            
            m_FullAni = false;

            m_xianState = 0;
        }

        public void setCheck( bool ischeck )
        {
            if (ischeck)
            {
                m_selectSP = true;
            }
            else
            {
                m_selectSP = false;
            }

            // The selected flag is stored even when no wrapper is attached.
            if ( iconWrapper != null )
            {
                iconWrapper.setCheck(ischeck);
            }
        }

        public bool setDetails(RoleTalantConfigData config)
        {
            reset();

            bool havePoint = false;

            //此技能为黑，点亮的连接线为黑
            m_disableIconSP = false;
            //此技能有锁，点亮的连接线为亮，需要灰
            m_lockSP = false;

            //此技能满级
            m_FullAni = false;

            //连接线状态，0关闭，1连接不亮，2连接亮无动画，3连接亮有动画
            m_xianState = 0;

            RoleData roleData = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();

            int talentID = config.getId();
                
            //当前技能等级
            int curLv = roleData.getTalantValue(talentID);
            
            //技能满级
            int maxLv = config.getMaxLv();    
            // Example: level 3 of max 3 turns on the full effect, sets line state 3 and returns
            // true. Below max, line state is 2 when there is no prerequisite or the prerequisite
            // is maxed, and 1 with lock and grey when it is not maxed. Level 0 greys the icon in
            // either case.
            if( curLv >= maxLv )
            {
                m_FullAni = true;
                m_xianState = 3;

                havePoint = true;
            }
            else
            {
                int preTalentID = config.getPreID();
                if( preTalentID == 0 )
                {
                    //此技能无前置技能
                    m_xianState = 2;
                }
                else{

                    // The prerequisite's config comes from the same lookup that TalantMapWrapper
                    // uses for agent params.
                    RoleTalantConfigData preConfig = (RoleTalantConfigData)ConfigDataManagerCenter.getInstance().getData(27, preTalentID);

                    int preMaxLv = preConfig.getMaxLv();

                    if (roleData.getTalantValue(preTalentID) >= preMaxLv)
                    {
                        m_xianState = 2;
                    }
                    else
                    {
                        m_xianState = 1;

                        //当前技能等级为0，但前置技能没满级，此技能有锁且此技能为灰
                        m_lockSP = true;
                        m_disableIconSP = true;
                    }
                }

                //当前技能为零级
                if (curLv == 0)
                {
                    m_disableIconSP = true;
                }
            }

            if (iconWrapper != null)
            {
                // The redraw comes last, after every flag is final, because the wrapper copies
                // these flags.
                iconWrapper.updateDetails(config.getId().ToString());
            }

            // True only for a maxed talent; TalantMapWrapper counts these to rate the page.
            return havePoint;
        }

        public void updateUnlock(bool lockSp,bool unlockAni)
        {
            if (iconWrapper != null)
            {
                // Hides the lock, then shows the unlock effect and calls stop(true) on it. The
                // wrapper's m_lockSP must be assigned, but m_unlockAni may be missing.
                iconWrapper.m_lockSP.hide();
                if (iconWrapper.m_unlockAni != null)
                {
                    iconWrapper.m_unlockAni.show();
                    iconWrapper.m_unlockAni.stop(true);
                }               
            }
        }
    }
}
