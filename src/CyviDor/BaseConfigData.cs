/*
 * Root config record exposing an integer id (0 unless a subclass sets it), a string id that is
 * empty here, and whether an id is expected; subclasses can override all three.
 */
using System.Security;

namespace CyviDor
{
    public class BaseConfigData
    {
        protected int m_id;
        public BaseConfigData()
        {
        }
        public virtual int getId()
        {
            return m_id;
        }

        public virtual string getStringID()
        {
            return string.Empty;
        }

        public virtual bool hasID() { return true; }
    }
}
