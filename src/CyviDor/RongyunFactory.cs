using UnityEngine;

namespace CyviDor
{
    /// <summary>
    /// Rongyun factory.
    /// </summary>
    public class RongyunFactory
    {
        static RongyunHelperBase m_rongyunHelper;

        /// <summary>
        /// Gets the rongyun helper.
        /// </summary>
        /// <value>The rongyun helper.</value>
        public static RongyunHelperBase rongyunHelper
        {
            get
            {
                if (m_rongyunHelper == null)
                {
                    #if UNITY_ANDROID
                    m_rongyunHelper = new RongyunAndroidHelper();
                    #endif
                }
                return m_rongyunHelper;
            }
        }
    }
}
