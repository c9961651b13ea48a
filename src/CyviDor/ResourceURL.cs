/*
 * Creates a single ResourceURL on the first getInstance call and returns that same instance on
 * every call after it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CyviDor
{
    public class ResourceURL
    {
        protected static ResourceURL m_instance;

        private Dictionary<string, ResourceInfo> m_resouceObjects;

        protected ResourceURL()
        {
        }

        public static ResourceURL getInstance()
        {
            if (m_instance == null)
            {
                m_instance = new ResourceURL();
            }
            return m_instance;
        }
    }
}
