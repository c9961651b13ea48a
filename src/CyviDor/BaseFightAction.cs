/*
 * Base class for the fight action data classes. Each action carries an optional event listener and
 * a string-keyed bag of extra values, and reset clears both so the same instance can be filled
 * again.
 */
using System.Collections.Generic;

namespace CyviDor
{
    public class BaseFightAction : IFightAction
    {
        /**
		 * key:paramName, value:paramvalue  
		 */
        protected Dictionary<string, object> m_userdata;

        private IFightActionEventListener m_listener;

        public BaseFightAction()
        {
            m_listener = null;
            m_userdata = new Dictionary<string, object>();
        }

        public virtual void reset()
        {
            m_listener = null;
            m_userdata.Clear();
        }

        /**
		 * 取出监听          
		 */
        public virtual IFightActionEventListener getActionEventListener()
        {
            return m_listener;
        }

        public virtual void setActionEventListener(IFightActionEventListener listener)
        {
            m_listener = listener;
        }

        /// <summary>
        /// Overwrites any value already stored under key. A null key throws, as Dictionary does.
        /// </summary>
        public void addUserObject(string key, object obj)
        {

            m_userdata[key] = obj;
        }


        /// <summary>
        /// Returns null both when key is absent and when null was stored under it, so callers
        /// cannot tell the two apart.
        /// </summary>
        public object getUserObject(string key)
        {
            if (m_userdata.ContainsKey(key))
                return m_userdata[key];
            return null;
        }
    }
}
