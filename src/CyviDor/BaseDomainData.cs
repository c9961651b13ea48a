/*
 * Holds one BaseConfigData reference. The constructor passes its optional argument, null included,
 * through the virtual setter, so a subclass override of setConfigData also sees the initial value.
 */
namespace CyviDor
{
    public class BaseDomainData
    {
        protected BaseConfigData m_configData;

        public BaseDomainData(BaseConfigData configData = null)
        {
            setConfigData(configData);
        }

        public virtual void setConfigData(BaseConfigData data)
        {
            m_configData = data;
        }

        public virtual BaseConfigData getConfigData()
        {
            return m_configData;
        }
    }
}
