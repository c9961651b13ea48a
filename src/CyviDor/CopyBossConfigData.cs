//副本Boss表
using System.Security;
using System.Collections.Generic;

namespace CyviDor
{
    public class CopyBossConfigData : BaseCopyConfigData
    {
        private int m_wantedAtlasId;//通缉令套组
        private int m_copyAtlasId;//关卡通关图集id
        private List<int> m_roleIds;
        private List<int> m_wantedRoleIds;
        public CopyBossConfigData(SecurityElement xmlObj)
            : base(xmlObj)
        {

        }

        public override void initData(SecurityElement xmlObj)
        {
            // Runs the BaseCopyConfigData parsing first, so res_id, buildings, enter_style,
            // footstep and boss_id are set before the boss fields are read.
            base.initData(xmlObj);
            m_wantedAtlasId = ConfigDataUtility.getIntXmlAttribute(xmlObj,"wanted");
            m_copyAtlasId = ConfigDataUtility.getIntXmlAttribute(xmlObj, "copy");
            m_roleIds = new List<int>();
            // role holds several ids. containsRoleId searches this list.
            ConfigDataUtility.parseMultiValueInt(ConfigDataUtility.getXmlAttribute(xmlObj, "role"), ref m_roleIds);

            m_wantedRoleIds = new List<int>();
            // wanted_role is parsed the same way into a separate list. containsRoleId does not
            // look at it.
            ConfigDataUtility.parseMultiValueInt(ConfigDataUtility.getXmlAttribute(xmlObj, "wanted_role"), ref m_wantedRoleIds);
        }

        public int getWantedAtlasId()
        {
            return m_wantedAtlasId;
        }

        public int getCopyAtlasId()
        {
            return m_copyAtlasId;
        }


        public List<int> getRoleIds()
        {
            return m_roleIds;
        }

        /// <summary>
        /// Linear List.Contains over the role ids only. An id that appears only in wanted_role
        /// returns false.
        /// </summary>
        public bool containsRoleId(int roleId)
        {
            return m_roleIds.Contains(roleId);
        }

        /// <summary>
        /// Returns the stored list itself, not a copy.
        /// </summary>
        public List<int> getWantedRoleIds()
        {
            return m_wantedRoleIds;
        }
    }
}
