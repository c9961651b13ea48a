/*
 * Sets an analogue clock from the server time. It rotates three child containers (hour, minute and
 * second hands) about their local z axis. onInitWrapper sets the per-unit degree steps, and each
 * call to updateClockTime reads the global SERVER_TIME value as seconds since the Unix epoch and
 * writes the matching angles.
 */
using System;
using UnityEngine;

namespace CyviDor
{
    public class ClockWrapper:UIWrapper
    {
        public UIWrapper m_hourContain;
        public UIWrapper m_minContain;
        public UIWrapper m_secsContain;
        protected Vector3 m_hourAngle;
        protected Vector3 m_minAngle;
        protected Vector3 m_secAngle;
        /// <summary>
        /// Degrees per unit: 30 for the hour hand (360 / 12) and 6 for both the minute and second
        /// hands (360 / 60).
        /// </summary>
        protected int oneHouseDegree;
        protected int oneMinDegree;
        protected int oneSecsDegree;
        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(m_hourContain,false,destroy);
            m_hourContain = null;
            UIWrapperHelper.instance.dispose(m_minContain, false, destroy);
            m_minContain = null;
            UIWrapperHelper.instance.dispose(m_secsContain, false, destroy);
            m_secsContain = null;
        }
        protected override void onInitWrapper()
        {
            base.onInitWrapper();
            m_hourAngle = new Vector3(0, 0, 0);
            m_minAngle = new Vector3(0, 0, 0);
            m_secAngle = new Vector3(0, 0, 0);
            oneHouseDegree =30;
            oneMinDegree = 6;
            oneSecsDegree = 6;
        }
        /// <summary>
        /// Sets all three hands to zero degrees, which is the 12 o'clock position.
        /// </summary>
        private void reset()
        {
            m_hourAngle.z = 0;
            m_minAngle.z = 0;
            m_secAngle.z = 0;
            m_hourContain.transform.localEulerAngles = m_hourAngle;
            m_minContain.transform.localEulerAngles = m_minAngle;
            m_secsContain.transform.localEulerAngles = m_secAngle;

        }
        public void updateClockTime()
        {
            int time = GlobalStateCenter.getInstance().getGlobalStateInt(GlobalStateCenter.StateType.SERVER_TIME);
            // The Unix epoch moved into the device's local time zone, so the server seconds that
            // are added give a local wall-clock time.
            DateTime serverDate = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
            DateTime newDate =  serverDate.AddSeconds(time);
            // Folds 24-hour time onto the 12-hour dial: 15 % 12 = 3. The hour hand moves only in
            // whole-hour steps and does not move between them as the minutes pass.
            int hour = newDate.Hour%12;
            int minute = newDate.Minute;
            int second = newDate.Second;
            int hourDegree = oneHouseDegree * hour ;
            int minDegree = oneMinDegree * minute;
            int secsDegree = oneSecsDegree * second;
            // Angles are negated because a positive z rotation turns counter-clockwise on screen.
            // For example, 3:15:20 gives z = -90, -90 and -120.
            m_hourAngle.z = -hourDegree;
            m_minAngle.z = -minDegree;
            m_secAngle.z = -secsDegree;
            m_hourContain.transform.localEulerAngles = m_hourAngle;
            m_minContain.transform.localEulerAngles = m_minAngle;
            m_secsContain.transform.localEulerAngles = m_secAngle;
        }
    }
}
