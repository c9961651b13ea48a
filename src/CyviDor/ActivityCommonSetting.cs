/*
 * Static tuning values for movement and input, filled with defaults the first time any float
 * getter or setter runs. Every float accessor calls initInfo first, so a value read or written
 * before that point is never overwritten by the defaults later. The two SP getters read their
 * field initializers directly and do not call initInfo.
 */
using UnityEngine;

using CyviDor;

namespace CyviDor
{
	public class ActivityCommonSetting
	{
		protected static float ms_keyDownKeepTimeV;
		protected static float ms_keyResetTimeV;
		protected static float ms_gV;
		protected static float ms_fV;
		protected static float ms_yOffsetScaleV;
		protected static float ms_windV;
		protected static float ms_runAttackTimeV;
		protected static float ms_inSkyFightV;
		protected static bool ms_init;
		/// <summary>
		/// Starting values for the two SP getters: maximum 100 and increase 10.
		/// </summary>
		protected static int ms_maxSP = 100;
		protected static int ms_increaseSP = 10;
		
		public static float ms_keyDownKeepTime()
		{
			initInfo();
			return ms_keyDownKeepTimeV;
		}
		
		public static float ms_keyResetTime()
		{
			initInfo();
			return ms_keyResetTimeV;
		}
		
		public static float ms_g()
		{
			initInfo();
			return ms_gV;
		}

        /// <summary>
        /// Setters run initInfo before writing the value, so a later getter keeps the
        /// set g and wind.
        /// </summary>
        public static void setMs_g(float g)
        {
            initInfo();
            ms_gV=g;
        }
        public static void setMs_wind(float wind)
        {
            initInfo();
            ms_windV=wind;
        }

		public static float ms_f()
		{
			initInfo();
			return ms_fV;
		}
	
		public static float ms_yOffsetScale()
		{
			initInfo();
			return ms_yOffsetScaleV;
		}


        public static float ms_wind()
        {
			initInfo();
			return ms_windV;
		}
	
		public static float ms_runAttackTime()
		{
			initInfo();
			return ms_runAttackTimeV;
		}
		
		public static float ms_inSkyFightZ()
		{
			initInfo();
			return ms_inSkyFightV;
		}
		
		public static int getMaxSP()
		{
			return ms_maxSP;
		}
		
		public static int getIncreaseSP()
		{
			return ms_increaseSP;
		}
		
		/// <summary>
		/// Runs its body only once, guarded by ms_init. It assigns the run-attack time, y-offset
		/// scale, wind, gravity and in-sky fight values. It leaves key-down keep time, key reset
		/// time and f at their default of 0 unless they are assigned elsewhere.
		/// </summary>
		protected static void initInfo()
		{
			if(!ms_init)
			{
				ms_runAttackTimeV = 2.5f;
				
				ms_yOffsetScaleV = 0.5f;
				
				ms_windV = 0.0f;
				
				ms_gV = 20.0f;
				
				ms_init = true;
				
				ms_inSkyFightV = 0.2f;
			}
		}
	}
}
