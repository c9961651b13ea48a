/*
 * Static helpers for a Unity game: Unix-style timestamps and date strings, bounded random numbers,
 * camera position and Euler-angle math, 2D segment and box tests, angle wrapping, transform
 * lookup, version and size parsing, list merging and URL encoding. Several time helpers count
 * seconds from the 1970 epoch shifted to local time. getTargetStrTimeSec is the shared converter
 * behind getDateSecsBy and getZeorDateSecs. Geometry calls chain: calCameraPosByRotation uses
 * calCameraAngleOffset, and CheckLineBoxCross runs CheckTwoLineCrose, CheckCrose and CrossMul. The
 * class keeps no mutable state; V3Precision is its only shared value.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections.Generic;
using System.Security.Cryptography;
using LitJson;

namespace CyviDor
{
	/// <summary>
	/// Every member except the empty constructor is static, so calls go through the type name.
	/// </summary>
	public class UtilityFunction 
	{
		/// <summary>
		/// Compared against a squared length in isVector3Zero, so vectors up to about 0.00316 long
		/// count as zero.
		/// </summary>
		public const float V3Precision = 0.00001f;

        public UtilityFunction()
        {
           
        }
        //获得当前unix时间戳 
        public static long GetTimeStamp()
        {
            // Convert.ToInt64 rounds the fractional seconds to the nearest whole second, with ties
            // going to even, rather than truncating. Both operands are UTC, so the local time zone
            // has no effect.
            return Convert.ToInt64((DateTime.UtcNow - new System.DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalSeconds);
        }

        //获得当前unix时间戳字符串
        public static string GetTimeStampStr()
        {
            // Same rounded UTC count as GetTimeStamp, turned into a string with the current
            // culture's integer ToString.
            return Convert.ToInt64((DateTime.UtcNow - new System.DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalSeconds).ToString();
        }

        //根据传入的年月日时分秒获得时间戳
        public static int getTargetStrTimeSec(int year, int month, int day, int hour, int min, int sec)
        {
            // The epoch is treated as UTC and shifted to local wall-clock time. In UTC+8 it
            // becomes 1970-01-01 08:00, so a local 08:00:10 that day yields 10 seconds.
            System.DateTime start = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
            // The inputs are read as local time. Out-of-range values such as month 13 make the
            // DateTime constructor throw ArgumentOutOfRangeException.
            System.DateTime unknown = new System.DateTime(year, month, day, hour, min, sec);
            System.TimeSpan d = (unknown - start);
            // 10000000 ticks make one second, and integer division drops any sub-second part
            // toward zero.
            long totalSecs = d.Ticks / 10000000;
            // The int cast holds seconds only up to 2147483647 after the epoch.
            return (int)totalSecs;
        }

        //lua毫秒转换
        public static long getTimeInMillis()
        {
            // Reads local DateTime.Now ticks, so the count includes the local UTC offset, unlike
            // the UtcNow-based GetTimeStamp. Dividing by 10000 turns 100-nanosecond ticks into
            // milliseconds, and decimal.ToInt64 drops the remainder.
            return decimal.ToInt64(decimal.Divide((DateTime.Now.Ticks - 621355968000000000), new decimal(10000)));
        }

        //获得当前本地时间的时间戳
        public static int getLocalTimeSec()
        {
            // Applies the same local-epoch scheme as getTargetStrTimeSec to DateTime.Now, so its
            // result lines up with values from getTargetStrTimeSec and getDateSecsBy.
            System.DateTime start = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
            System.DateTime unknown = DateTime.Now;
            System.TimeSpan d = (unknown - start);
            long totalSecs = d.Ticks / 10000000;
            return (int)totalSecs;
        }

        //获得当前时分字符串 格式 xx：xx
        public static string getCurHourAndMinStr()
        {
            int hour = DateTime.Now.Hour;
            String hourSt = DateTime.Now.Hour.ToString();
            // Single digits get a leading zero, so 9:05 becomes "09:05". Hour and minute are each
            // read from their own DateTime.Now call.
            if (hour < 10)
            {
                hourSt = "0" + hour;
            }
            int min = DateTime.Now.Minute;
            String minSt = DateTime.Now.Minute.ToString();
            if (min < 10)
            {
                minSt = "0" + min;
            }
            String timeStr = hourSt + ":" + minSt;
            return timeStr;
        }

        /// <summary>
        /// 获取一周中的哪一天，1为周1，2为周2，7为周日
        /// </summary>
        /// <returns></returns>
        public static int getDayOfWeek()
        {
            int value = (int)System.DateTime.Now.DayOfWeek;
            // DayOfWeek numbers Sunday as 0; remapping it to 7 gives Monday=1 through Sunday=7.
            if (value == 0)
            {
                value = 7;
            }
            return value;
        }

        /// <summary>
        /// 获得当前时间，标准格式yyyy-MM-dd HH:mm:ss如2013-12-25 09:36:57
        /// </summary>
        /// <returns>本地时间</returns>
        public static System.DateTime getLocalDate()
        {
            // Returns the DateTime itself with Kind Local; no string formatting happens here.
            System.DateTime now = DateTime.Now;
            return now;
        }

        /// <summary>
        /// 获得输入格式时间的时间戳
        /// 输入时间格式为 年-月-日|时-分-秒
        /// 格式不符时返回0
        /// </summary>
        /// <param name="formatStr">格式化字符串</param>
        /// <returns>时间戳</returns>
        public static int getDateSecsBy(String formatStr)
        {
            // A null argument throws here instead of returning 0. Only the empty string and shape
            // mismatches return 0.
            if (formatStr.Equals(String.Empty))
            {
                return 0;
            }
            List<String> strArrayOne = new List<string>();
            // The expected shape is a date and a time joined by '|'. For example,
            // "2013-12-25|09-36-57" splits into "2013-12-25" and "09-36-57", and each part is then
            // split on '-' into three numbers.
            ConfigDataUtility.split(formatStr, '|', ref strArrayOne);
            if (strArrayOne.Count != 2)
            {
                return 0;
            }
            string strType = strArrayOne[0];
            string strPeriod = strArrayOne[1];
            List<String> strArrayTwo = new List<string>();
            ConfigDataUtility.split(strType, '-', ref strArrayTwo);
            if (strArrayTwo.Count != 3)
            {
                return 0;
            }
            List<String> strArrayT = new List<string>();
            ConfigDataUtility.split(strPeriod, '-', ref strArrayT);
            if (strArrayT.Count != 3)
            {
                return 0;
            }
            // int.Parse throws FormatException on non-numeric pieces, so only the piece counts
            // lead to a 0 return.
            int year = int.Parse(strArrayTwo[0]);
            int month = int.Parse(strArrayTwo[1]);
            int day = int.Parse(strArrayTwo[2]);
            int hour = int.Parse(strArrayT[0]);
            int minute = int.Parse(strArrayT[1]);
            int second = int.Parse(strArrayT[2]);
            // The parts are interpreted as local time through getTargetStrTimeSec.
            int secs = getTargetStrTimeSec(year, month, day, hour, minute, second);
            return secs;
        }

        /// <summary>
        /// 根据时间戳，输出想要的日期格式
        /// 如2013-07-12格式,返回：2013-07-12
        /// 想隔开符号，传入 - - ,就能达到效果
        /// </summary>
        /// <param name="seconds">时间戳</param>
        /// <param name="splitYear">年份隔开符号</param>
        /// <param name="splitMonth">月份隔开符号</param>
        /// <param name="splitDay">日期隔开符号</param>
        /// <returns>返回想要的日期格式</returns>
        public static String getDataWithYMD(int seconds, String splitYear, String splitMonth, String splitDay)
        {
            // Adding the seconds to the locally shifted epoch yields the local date for that
            // timestamp.
            System.DateTime start = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
            System.DateTime unknown = start.AddSeconds(seconds);
            // The separators are spliced into the format pattern, so "-", "-", "" gives
            // "yyyy-MM-dd" and output such as "2013-07-12". A separator containing format
            // specifiers such as 'd' or 'M' would be interpreted rather than copied.
            String formatStr = "yyyy" + splitYear + "MM" + splitMonth + "dd" + splitDay;
            String timeStr = unknown.ToString(formatStr);
            return timeStr;
        }

        /// <summary>
        /// 获得输入时间戳里，0点0分0秒的时间戳
        /// </summary>
        /// <param name="targetSecs">输入时间戳</param>
        /// <returns>输入时间戳对应日期的0点的时间戳</returns>
        public static int getZeorDateSecs(int targetSecs)
        {
            System.DateTime start = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
            System.DateTime unknown = start.AddSeconds(targetSecs);
            // Rebuilds the date from the local year, month and day at 00:00:00 and converts it
            // back. This gives the timestamp of the local midnight that starts the same day.
            int retSecs = getTargetStrTimeSec(unknown.Year, unknown.Month, unknown.Day, 0, 0, 0);
            return retSecs;
        }

        //获取 小时：分钟 
        public static string getDataHM(int seconds)
        {
            // Zero and negative timestamps yield an empty string, so the epoch itself is never
            // formatted.
            if (seconds <= 0)
            {
                return string.Empty;
            }
            System.DateTime start = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
            System.DateTime unknown = start.AddSeconds(seconds);
            // HH gives a 24-hour clock with leading zeros.
            string timeStr = unknown.ToString("HH:mm");
            return timeStr;
        }

        /// <summary>
        /// 某一段范围的随机数产生器
        /// </summary>
        /// <param name="min">意思是包括这个数字</param>
        /// <param name="max">意思是包括这个数字</param>
        /// <returns>返回min和max中间的数,min <= 范围 <= max</returns>
        public static int rangeInt(int min, int max)
        {
            // Reversed or equal bounds return min without swapping, so rangeInt(5, 3) is 5.
            if (max <= min)
            {
                return min;
            }
            // UnityEngine.Random.Range with ints excludes its upper bound, so max + 1 makes max
            // reachable.
            return UnityEngine.Random.Range(min, (max + 1));
        }

        //随机数去除一些数字
        //参数3为要去除的列表
        //返回随机到的数字
        public static int rangeInt(int min, int max, List<int> excludeList)
        {
            if (max <= min)
            {
                return min;
            }
            if(excludeList != null && excludeList.Count > 0)
            {
                //排序大小从小到大
                excludeList.Sort(compareInt);
                int length = excludeList.Count;
                List<int> legalList = new List<int>();
                // start marks the lowest value not yet covered, and each excluded value closes the
                // gap [start, excluded - 1]. Example: min 1, max 10 and exclusions {3, 7} give
                // gaps [1,2], [4,6] and [8,10]. Each value in [1,2] then has probability 1/6, and
                // each value in [4,6] or [8,10] has 1/9.
                int start = min;
                for (int i = 0; i < length; i++)
                {
                    // One random pick is taken from each gap between excluded values, then one
                    // gap's pick is chosen. Gaps are weighted equally regardless of their size.
                    // Empty gaps are skipped; with every value excluded the list is ignored.
                    if (start <= excludeList[i] - 1)
                    {
                        legalList.Add(rangeInt(start, excludeList[i] - 1));
                    }
                    // Math.Max keeps start from moving backwards, so duplicate exclusions or ones
                    // below min do not reopen values already covered.
                    start = Math.Max(start, excludeList[i] + 1);
                    // Once start passes max, the remaining exclusions are skipped.
                    if (start > max)
                    {
                        break; 
                    }
                }
                // Adds the final gap between the last exclusion and max.
                if (start <= max)
                {
                    legalList.Add(rangeInt(start, max));
                }
                length = legalList.Count;
                if (length == 0)
                {
                    return rangeInt(min, max);
                }
                // The index is chosen with the inclusive two-argument overload, so each gap's pick
                // is equally likely.
                int selIndex = rangeInt(0, (legalList.Count - 1));
                return legalList[selIndex];
            }
            else
            {
                // Without exclusions this behaves the same as the two-argument overload.
                return UnityEngine.Random.Range(min, (max + 1));
            }
        }

        //GB2312格式编码
        public static string GetUTF8String(string s)
        {
            // Encodes the string as UTF-8 bytes, then decodes those bytes with Encoding.Default.
            // Where the default is UTF-8 the text comes back unchanged; under another code page,
            // non-ASCII characters are reinterpreted byte by byte.
            Byte[] b1 = Encoding.Convert(Encoding.Unicode, Encoding.UTF8, Encoding.Unicode.GetBytes(s));
            char[] chars = new char[Encoding.Default.GetCharCount(b1, 0, b1.Length)];
            Encoding.Default.GetChars(b1, 0, b1.Length, chars, 0);
            String kg = new string(chars);
            return kg;
        }
        public static string GetStringFromUTF8(string s)
        {
            // Encodes and decodes with the same Encoding.Default. Characters that encoding can
            // represent come back unchanged, and others are replaced.
            Byte[] b1 = Encoding.Default.GetBytes(s);
            return Encoding.Default.GetString(b1);
        }

        /// <summary>
        /// 小数点后四位精度
        /// </summary>
        /// <param name="min"></param>
        /// <param name="max"></param>
        /// <returns>返回min和max中间的数</returns>
        public static double rangeNumber(double min, double max)
        {
            if (max <= min)
            {
                return min;
            }
            // Bounds are scaled by 10000 and truncated to ints, and the integer Random.Range
            // excludes its upper end. So min 0.5 and max 1 draws 5000 to 9999 and returns 0.5 to
            // 0.9999, never max.
            double precision = 10000;
            double rndMaxValue = UnityEngine.Random.Range((int)(min * precision), (int)(max * precision));
            return rndMaxValue / precision;
        }

        //随机数
        public static float rangeNumber( float min, float max )
        {
            if (max <= min)
            {
                return min;
            }
            // Unity's float Random.Range includes both ends, unlike the double overload, which
            // never returns max.
            return UnityEngine.Random.Range(min, (max));
        }
        public static float rangeNumber( Vector2 range )
        {
            // x is the lower bound and y the upper bound; when y <= x, x is returned.
            return rangeNumber( range.x, range.y );
        }
        //计算偏移角度
        public static void calCameraAngleOffset(float cameraAngle, float distance, ref float xOffset, ref float zOffset)
        {
            // The two loops bring the angle into [0, 360).
            while(cameraAngle < 0)
            {
                cameraAngle += 360;
            }
            while (cameraAngle >= 360)
            {
                cameraAngle -= 360;
            }
            // Axis-aligned angles set only one offset and leave the other as passed in, so callers
            // need to start both at zero, as calCameraPosByRotation does.
            if(cameraAngle == 0 || cameraAngle == 360)
            {
                zOffset = -distance;
            }
            else if(cameraAngle == 180)
            {
                zOffset = distance;
            }
            else if (cameraAngle == 90)
            {
                xOffset = -distance;
            }
            else if (cameraAngle == 270)
            {
                xOffset = distance;
            }
            else if(cameraAngle > 0 && cameraAngle < 90 )
            {
                // For a non-negative distance, every quadrant works out to x = -sin(a)·distance
                // and z = -cos(a)·distance, the point behind heading a. Angle 30 with distance 10
                // gives x = -5, z ≈ -8.66; angle -30 wraps to 330 and gives x = 5, z ≈ -8.66.
                float newAngle = cameraAngle * (float)(Mathf.PI * 2f / 360.0f);
                xOffset = -(Mathf.Abs(Mathf.Sin(newAngle) * distance));
                zOffset = -(Mathf.Abs(Mathf.Cos(newAngle) * distance));
            }
            else if (cameraAngle > 90 && cameraAngle < 180)
            {
                float newAngle = (cameraAngle - 90) * (float)(Mathf.PI * 2f / 360.0f);
                xOffset = -(Mathf.Abs(Mathf.Cos(newAngle) * distance));
                zOffset = (Mathf.Abs(Mathf.Sin(newAngle) * distance));
            }
            else if (cameraAngle > 180 && cameraAngle < 270)
            {
                float newAngle = (cameraAngle - 180) * (float)(Mathf.PI * 2f / 360.0f);
                xOffset = (Mathf.Abs(Mathf.Sin(newAngle) * distance));
                zOffset = (Mathf.Abs(Mathf.Cos(newAngle) * distance));
            }
            else if (cameraAngle > 270 && cameraAngle < 360)
            {
                float newAngle = (cameraAngle - 270) * (float)(Mathf.PI * 2f / 360.0f);
                xOffset = (Mathf.Abs(Mathf.Cos(newAngle) * distance));
                zOffset = -(Mathf.Abs(Mathf.Sin(newAngle) * distance));
            }

        }
        //同欧拉角相关
        public static void wrapRotations(ref Vector3 startRotation, ref Vector3 endRotation)
        {
            // On each axis, when start and end lie 180 or more apart, any value above 180 is
            // shifted down by 360 so that interpolating between them takes the short way. Example:
            // y from 350 to 10 becomes -10 to 10, a 20-degree sweep instead of 340.
            if (Mathf.Abs(startRotation.x - endRotation.x) >= 180f)
            {
                if (startRotation.x > 180f)
                {
                    startRotation.x -= 360f;
                }

                if (endRotation.x > 180f)
                {
                    endRotation.x -= 360f;
                }
            }

            if (Mathf.Abs(startRotation.y - endRotation.y) >= 180f)
            {
                if (startRotation.y > 180f)
                {
                    startRotation.y -= 360f;
                }

                if (endRotation.y > 180f)
                {
                    endRotation.y -= 360f;
                }
            }

            if (Mathf.Abs(startRotation.z - endRotation.z) >= 180f)
            {
                if (startRotation.z > 180f)
                {
                    startRotation.z -= 360f;
                }

                if (endRotation.z > 180f)
                {
                    endRotation.z -= 360f;
                }
            }
        }

        public static void calCameraPosByRotation(Vector3 targetPosition, float targetDistance, Vector3 destRotation, ref Vector3 destPosition)
        {
            bool bSpecial = false;
            // Exact float comparisons pick three fixed views, each with yaw 0: straight above
            // (pitch 90), behind along -z (pitch 0) and in front along +z (pitch 180).
            if (destRotation.x == 90f && destRotation.y == 0f)
            {
                destPosition.y = targetPosition.y + targetDistance;
                destPosition.x = targetPosition.x;
                destPosition.z = targetPosition.z;
                bSpecial = true;
            }
            else if (destRotation.x == 0f && destRotation.y == 0f)
            {
                destPosition.y = targetPosition.y;
                destPosition.x = targetPosition.x;
                destPosition.z = targetPosition.z - targetDistance;
                bSpecial = true;
            }
            else if (destRotation.x == 180f && destRotation.y == 0f)
            {
                destPosition.y = targetPosition.y;
                destPosition.x = targetPosition.x;
                destPosition.z = targetPosition.z + targetDistance;
                bSpecial = true;
            }

            if (bSpecial == false)
            {
                float fYOffset = 0;
                // Converts degrees to radians.
                float fAngle = destRotation.x * (float)(Mathf.PI * 2f / 360f);

                // cos(pitch) gives the horizontal reach and sin(pitch) the height. Both are made
                // positive, so pitch -30 places the camera the same as pitch 30.
                fYOffset = Mathf.Cos(fAngle) * targetDistance;
                float fTmpHeight = Mathf.Sin(fAngle) * targetDistance;

                if (fYOffset < 0)
                {
                    fYOffset = -fYOffset;
                }
                if (fTmpHeight < 0)
                {
                    fTmpHeight = -fTmpHeight;
                }

                destPosition.y = targetPosition.y + fTmpHeight;

                float xOffset = 0.0f;
                float zOffset = 0.0f;
                // Yaw spreads the horizontal reach over x and z. Example: pitch 30, yaw 0 and
                // distance 10 give height 5 and z = target.z - 8.66.
                calCameraAngleOffset(destRotation.y, fYOffset, ref xOffset, ref zOffset);

                destPosition.x = targetPosition.x + xOffset;
                destPosition.z = targetPosition.z + zOffset;
            }
        }

        public static float angle_360(Vector3 from_, Vector3 to_)
        {
            // Vector3.Angle is unsigned in [0, 180], and the y of the cross product chooses the
            // side. From forward to right gives 90, and from forward to left gives 270.
            if (Vector3.Cross(from_, to_).y >= 0)
            {
                return Vector3.Angle(from_, to_);
            }
            else
            {
                return 360f - Vector3.Angle(from_, to_);
            }
        }
        //计算运动坡度  
        public static float calMoveSlope(Vector3 lastPosition, Vector3 curPosition)
        {
            // The horizontal distance uses only x and z.
            float dis = Vector2.Distance(new Vector2(lastPosition.x,lastPosition.z),new Vector2(curPosition.x,curPosition.z));
            // Abs makes climbs and descents equal, and the result runs from 0 to 90 degrees. For
            // example, 3 units across and 3 up gives 45, pure vertical movement gives 90, and no
            // movement gives 0.
            float x = Mathf.Atan2(Mathf.Abs(curPosition.y - lastPosition.y), dis);
            return Mathf.Rad2Deg * x;
        }

        //用于2d下的方向判断，给出一个方向，返回方向与y正方向的夹角
        public static float getHorizonAngle(Vector3 dir)
        {
            // dir is a struct copy, so zeroing y does not touch the caller's vector; x and z form
            // the 2D direction.
            dir.y = 0;
            // The result is signed in [-180, 180], with directions toward +x negative. For
            // example, (1,0,1) gives -45 and (-1,0,1) gives 45.
            if (dir.x > 0)
            {
                return -Vector2.Angle(Vector2.up, new Vector2(dir.x, dir.z));
            }

            return Vector2.Angle(Vector2.up, new Vector2(dir.x, dir.z));
        }
        public static float getHorizonAngle(Vector2 dir)
        {
            // Uses the same sign rule as the Vector3 overload, with x and y taken directly.
            if (dir.x > 0)
            {
                return -Vector2.Angle(Vector2.up, dir);
            }

            return Vector2.Angle(Vector2.up, dir);
        }
        public static Vector3 getRotateAngle(Vector3 forward)
        {
            float tmpDist = Mathf.Sqrt(forward.x * forward.x + forward.z * forward.z);
            // Pitch is the elevation from the horizontal plane, negated when pointing up because
            // positive x rotation tilts down, so (0,1,1) gives -45.
            float rotateX = Mathf.Abs(Mathf.Atan2(forward.y, tmpDist) * Mathf.Rad2Deg); ;
            float rotateY = 0;

            if (forward.y > 0)
            {
                rotateX = -rotateX;
            }
            // Yaw is measured from +z. For z >= 0 it is atan2(|x|, |z|) signed by x; for z < 0 it
            // is 180 minus that, so (-1,0,-1) gives -135. A zero vector yields (0,0,0).
            if (forward.z >= 0)
            {
                rotateY = Mathf.Atan2(Mathf.Abs(forward.x), Mathf.Abs(forward.z)) * Mathf.Rad2Deg;
                if (forward.x < 0)
                {
                    rotateY = -rotateY;
                }
            }
            else
            {
                rotateY = 180 - Mathf.Atan2(Mathf.Abs(forward.x), Mathf.Abs(forward.z)) * Mathf.Rad2Deg;
                if (forward.x < 0)
                {
                    rotateY = -rotateY;
                }
            }
            return new Vector3(rotateX, rotateY, 0);
        }

        //xyz move forward mean forward is x,y,z direction
        //对三轴作了简单的约束，如果三轴约束同时出现同样的值，会导致计算出错，所以对简单的，单个约束做了一下处理
        //但是可以处理随机约束方向的情形
        public static Vector3 getRotateAngle(Vector3 forward, Vector3 xAxis, Vector3 yAxis, Vector3 zAxis)
        {
            // Vector3.Equals compares components exactly, so only exact unit axes take these
            // shortcuts; nearly axial vectors fall through to the general math.
            if (forward.Equals(Vector3.forward))
            {
                return Vector3.zero;
            }
            else if (forward.Equals(Vector3.right))
            {
                return new Vector3(0, 90, 0);
            }
            else if (forward.Equals(Vector3.left))
            {
                return new Vector3(0, -90, 0);
            }
            else if (forward.Equals(Vector3.back))
            {
                return new Vector3(0, 180, 0);
            }
            else if (forward.Equals(Vector3.up))
            {
                return new Vector3(-90, 0, 0);
            }
            else if (forward.Equals(Vector3.down))
            {
                return new Vector3(90, 0, 0);
            }

            float tmpDist = Mathf.Sqrt(forward.x * forward.x + forward.z * forward.z);
            float rotateX = Mathf.Abs(Mathf.Atan2(forward.y, tmpDist) * Mathf.Rad2Deg);
            float rotateY = 0;

            if (forward.y > 0)
            {
                rotateX = -rotateX;
            }
            // Unlike the single-argument overload, z = 0 and z < 0 use the range -180 ± angle. So
            // (1,0,-1) gives -225, equal to 135 as a rotation, and (-1,0,-1) gives -135.
            if (forward.z > 0)
            {
                rotateY = Mathf.Abs(Mathf.Atan2(Mathf.Abs(forward.x), Mathf.Abs(forward.z)) * Mathf.Rad2Deg);
                if (forward.x < 0)
                {
                    rotateY = -rotateY;
                }
            }
            else
            {
                rotateY = Mathf.Abs(Mathf.Atan2(Mathf.Abs(forward.x), Mathf.Abs(forward.z)) * Mathf.Rad2Deg);
                if (forward.x > 0)
                {
                    rotateY = -180 - rotateY;
                }
                else
                {
                    rotateY = -180 + rotateY;
                }
            }
            // raw.z is always 0 here, so mapping an axis to z yields 0, or 180 for a negative y or
            // z axis.
            Vector3 raw = new Vector3(rotateX, rotateY, 0);
            Vector3 rotate = raw;
            // Each axis vector picks the raw component for its output slot. The first match wins,
            // in the order +x, +y, +z, -x, -y, -z, regardless of magnitude, so (0.1, -5, 0) counts
            // as +x. A negative axis negates the value for the x slot but adds 180 for the y and z
            // slots. An all-zero axis keeps raw's value, and axes (1,0,0), (0,1,0), (0,0,1) return
            // raw unchanged.
            if (xAxis.x > 0)
            {
                rotate.x = raw.x;
            }
            else if (xAxis.y > 0)
            {
                rotate.x = raw.y;
            }
            else if (xAxis.z > 0)
            {
                rotate.x = raw.z;
            }
            else if (xAxis.x < 0)
            {
                rotate.x = -raw.x;
            }
            else if (xAxis.y < 0)
            {
                rotate.x = -raw.y;
            }
            else if (xAxis.z < 0)
            {
                rotate.x = -raw.z;
            }
            if (yAxis.x > 0)
            {
                rotate.y = raw.x;
            }
            else if (yAxis.y > 0)
            {
                rotate.y = raw.y;
            }
            else if (yAxis.z > 0)
            {
                rotate.y = raw.z;
            }
            else if (yAxis.x < 0)
            {
                rotate.y = raw.x + 180;
            }
            else if (yAxis.y < 0)
            {
                rotate.y = raw.y + 180;
            }
            else if (yAxis.z < 0)
            {
                rotate.y = raw.z + 180;
            }

            if (zAxis.x > 0)
            {
                rotate.z = raw.x;
            }
            else if (zAxis.y > 0)
            {
                rotate.z = raw.y;
            }
            else if (zAxis.z > 0)
            {
                rotate.z = raw.z;
            }
            else if (zAxis.x < 0)
            {
                rotate.z = raw.x + 180;
            }
            else if (zAxis.y < 0)
            {
                rotate.z = raw.y + 180;
            }
            else if (zAxis.z < 0)
            {
                rotate.z = raw.z + 180;
            }

            return rotate;
        }

        //排序方式一般
        public static long compareLong(long intA, long intB)
        {
            return intA - intB;
        }
        /// <summary>
        /// Orders false before true.
        /// </summary>
        public static int compareBool(bool intA, bool intB)
        {
            if (intA == true && intB == false)
            {
                return 1;
            }
            else if (intA == false && intB == true)
            {
                return -1;
            }
            return 0;
        }
        public static int compareInt(int intA, int intB)
        {
            // Used by rangeInt to sort exclusions in ascending order, using the sign of the
            // difference.
            return intA - intB;
        }

        //输入xy分别是坐标X和Y的值
        public static bool CheckPointIsInBox(float x, float y, Box box)
        {
            // Edges come from TopRight.x (right), TopLeft.x (left), TopLeft.y (top) and
            // BottomLeft.y (bottom), so the box is read as axis-aligned with y growing upward.
            // Points on an edge count as inside.
            if (x > box.TopRight.x)
            {
                return false;
            }

            if (x < box.TopLeft.x)
            {
                return false;
            }

            if (y > box.TopLeft.y)
            {
                return false;
            }

            if (y < box.BottomLeft.y)
            {
                return false;
            }

            return true;
        }
        public static bool CheckLineBoxCross(Line line, Box box)
        {
            // Builds the four edges and returns true on the first one the segment touches. A
            // segment lying wholly inside the box touches none and returns false.
            Line line1 = new Line(box.TopLeft.x, box.TopLeft.y, box.TopRight.x, box.TopRight.y);
            //topLeft, bottomLeft
            Line line2 = new Line(box.TopLeft.x, box.TopLeft.y, box.BottomLeft.x, box.BottomLeft.y);
            //bottomLeft, bottomRight
            Line line3 = new Line(box.BottomLeft.x, box.BottomLeft.y, box.BottomRight.x, box.BottomRight.y);

            Line line4 = new Line(box.TopRight.x, box.TopRight.y, box.BottomRight.x, box.BottomRight.y);

            if (CheckTwoLineCrose(line, line1)) { return true; }
            if (CheckTwoLineCrose(line, line2)) { return true; }
            if (CheckTwoLineCrose(line, line3)) { return true; }
            if (CheckTwoLineCrose(line, line4)) { return true; }

            return false;
        }

        public static bool CheckTwoLineCrose(Line line1, Line line2)
        {
            // Two segments intersect when each one's endpoints straddle or touch the other's line.
            // Requiring both directions rules out a segment that only crosses the other's
            // extension.
            return CheckCrose(line1, line2) && CheckCrose(line2, line1);
        }

        //for line1
        public static bool CheckCrose(Line line1, Line line2)
        {
            Vector2 dir1 = new Vector2();
            Vector2 dir2 = new Vector2();

            // line1.End - line2.Start terminal
            dir1.x = line2.Start.x - line1.End.x;
            dir1.y = line2.Start.y - line1.End.y;

            // line1.End - line2.End terminal
            dir2.x = line2.End.x - line1.End.x;
            dir2.y = line2.End.y - line1.End.y;

            // line1.End - line1.Start
            Vector2 p = new Vector2();

            p.x = line1.Start.x - line1.End.x;
            p.y = line1.Start.y - line1.End.y;

            // Both cross products are taken about line1.End. Opposite signs put line2's endpoints
            // on opposite sides of line1's line, and a zero means one endpoint lies on it.
            // Example: line1 (0,0)-(2,0) and line2 (1,-1)-(1,1) give -2 and 2, product -4, so the
            // result is true.
            return (CrossMul(dir1, p) * CrossMul(dir2, p)) <= 0;
        }

        /// <summary>
        /// get vectro cross direct
        /// </summary>
        /// <param name="pt1"></param>
        /// <param name="pt2"></param>
        /// <returns></returns>
        public static float CrossMul(Vector2 pt1, Vector2 pt2)
        {
            // Returns the z component of the 2D cross product. It is positive when pt2 lies
            // counterclockwise of pt1 in an x-right, y-up frame, and zero when the two are
            // parallel.
            return pt1.x * pt2.y - pt1.y * pt2.x;
        }

        //修改变量的值后，让某些数值作了限制
        public static void wrapAngle360(ref float angle)
        {
            // Results land in [0, 360], and exactly 360 stays 360. For example, -30 becomes 330
            // and 725 becomes 5.
            while (angle < 0f)
            {
                angle += 360f;
            }
            while (angle > 360f)
            {
                angle -= 360f;
            }
        }
        public static void wrapAngle180(ref float angle)
        {
            // Results land in [-180, 180] with both ends kept, so 270 becomes -90.
            while (angle < -180f)
            {
                angle += 360f;
            }
            while (angle > 180f)
            {
                angle -= 360f;
            }
        }
        //用于计算方向偏移  
        public static float getDirectionOffset360(float dirLast, float dirCur)
        {
            float dirLine1 = 0f;
            float dirLine2 = 0f;
            float dirLine11 = 0f;
            float dirLine22 = 0f;

            // Both angles are first brought into [0, 360].
            wrapAngle360(ref dirLast);
            wrapAngle360(ref dirCur);

            // dirLine1 is the direct gap and dirLine2 the gap going the other way through 0/360.
            // The shorter one is returned with its sign, positive when the angle increases.
            if (dirLast < dirCur)
            {
                dirLine1 = Mathf.Abs(dirCur - dirLast);
                dirLine2 = Mathf.Abs(dirLast + (360f - dirCur));
                dirLine11 = dirCur - dirLast;
                dirLine22 = -dirLine2;
            }
            else if (dirCur < dirLast)
            {
                dirLine1 = Mathf.Abs(dirCur - dirLast);
                dirLine2 = Mathf.Abs(dirCur + (360f - dirLast));
                dirLine11 = dirCur - dirLast;
                dirLine22 = dirLine2;
            }

            // Example: last 350 and current 10 give a direct gap of -340 and a wrapped gap of 20,
            // so 20 is returned; last 10 and current 350 return -20. Equal angles return 0, and a
            // 180 tie returns the wrapped value, so 0 to 180 gives -180.
            if (dirLine1 < dirLine2)
            {
                return dirLine11;
            }

            return dirLine22;
        }

        /// <summary>
        /// 在指定的根节点查询指定名称的节点
        /// </summary>
        /// <param name="root">根节点Transform</param>
        /// <param name="name">子节点名称</param>
        /// <returns>返回指定名称的节点Transform</returns>
        public static Transform findInRoot(Transform root, string name)
        {
            // Direct children are checked before any deeper level, then each child's subtree is
            // searched depth-first in order. The first match wins, and root's own name is never
            // compared.
            Transform result = root.Find(name);
            if (null != result)
            {
                return result;
            }

            // 子节点
            foreach (Transform child in root)
            {
                result = findInRoot(child, name);
                if (null != result)
                {
                    return result;
                }
            }

            return null;
        }

        public static Transform FindChild(GameObject root, string name)
        {
            // GetComponentsInChildren includes root itself and by default skips inactive objects,
            // unlike Transform.Find in findInRoot. The first name match in the returned order is
            // used.
            Transform[] transforms = root.GetComponentsInChildren<Transform>();
            for (int i = 0, count = transforms.Length; i < count; ++i)
            {
                Transform child = transforms[i];
                if (child.name == name)
                    return child;
            }

            return null;
        }

        //获取版本好大小
        public static float ParseVersion(string sVersion)
        {
            // Every dot after the first is removed, so "1.2.3" becomes 1.23 for numeric
            // comparison. float.Parse throws on non-numeric input and uses the invariant
            // culture.
            int iSecond = sVersion.IndexOf('.');
            if (iSecond != -1)
            {
                // Skips the second search when the first dot is the last character.
                if (iSecond < sVersion.Length - 1)
                    iSecond = sVersion.IndexOf('.', iSecond + 1);

                while (iSecond != -1)
                {
                    sVersion = sVersion.Remove(iSecond, 1);

                    if (iSecond < sVersion.Length - 1)
                    {
                        iSecond = sVersion.IndexOf('.', iSecond);
                    }
                    else
                    {
                        break;
                    }
                }
            }

            return float.Parse(sVersion, System.Globalization.CultureInfo.InvariantCulture);
        }

        //根据文件size返回mb
        public static string GetFileSizeString(long size)
        {
            // Units step by 1000, not 1024, with one decimal place formatted in the current
            // culture. So 1536000 gives "1.5MB" and 999 gives "999B".
            if (size < 1000)
            {
                return string.Format("{0}B", size);
            }
            float kb = (float)size / 1000.0f;
            if (kb < 1000)
            {
                return string.Format("{0:0.0}KB", kb);
            }
            kb /= 1000.0f;
            if (kb < 1000)
            {
                return string.Format("{0:0.0}MB", kb);
            }
            kb /= 1000.0f;
            return string.Format("{0:0.0}GB", kb);
        }

        //对负数进行取绝对值操作
        public static void AbsVector3(ref Vector3 v)
        {
            // Changes the caller's vector in place through ref.
            if (v.x < 0) v.x = -v.x;
            if (v.y < 0) v.y = -v.y;
            if (v.z < 0) v.z = -v.z;
        }

        //对gameobject添加usource
        public static T AddComponent<T>(GameObject obj) where T : UnityEngine.Component
        {
            // Returns an existing component first, so repeated calls never add a duplicate.
            T Comp = obj.GetComponent<T>();
            if (null != Comp)
            {
                return Comp;
            }
            
            return obj.AddComponent<T>();
        }
        //对gameobject添加usource
        public static T AddComponent2Perfab<T>(GameObject obj, UnityEngine.Object prefab,out bool bReplace) where T : UnityEngine.Component
        {
            // Does the same get-or-add as AddComponent; bReplace is false on every return.
            bReplace = false;
            T Comp = obj.GetComponent<T>();
            if (null == Comp)
            {
                Comp = obj.AddComponent<T>();
            }

            return Comp;
        }

        public static bool isVector3Zero(Vector3 v)
        {
            // The tolerance applies to the squared length.
            return Vector3.SqrMagnitude(v) <= V3Precision; ;
        }

        public static bool equalsVector3(Vector3 vA, Vector3 vB)
        {
            // Two vectors are equal when their difference is within the V3Precision tolerance,
            // that is, about 0.00316 apart.
            return isVector3Zero(vA - vB);
        }

        //是否相等
        public static bool equalsColor(Color cA, Color cB)
        {
            // Unity's Color == already compares with a small tolerance. When it reports inequality
            // some component differs, so the exact checks below return false and the result
            // follows the tolerance of ==.
            if (cA == cB)
            {
                return true;
            }

            if (cA.r != cB.r)
            {
                return false;
            }

            if (cA.g != cB.g)
            {
                return false;
            }

            if (cA.b != cB.b)
            {
                return false;
            }

            if (cA.a != cB.a)
            {
                return false;
            }

            return true;
        }

        //交换两个数组
        public static void swapList<T>(List<T> listA, List<T> listB)
        {
            // Contents are exchanged in place, so other references to either list see the swap.
            // When both are empty the method returns early; when one is empty, the other's items
            // are simply moved across.
            if (listA.Count <= 0 && listB.Count <= 0)
            {
                return;
            }

            if (listA.Count <= 0)
            {
                listA.AddRange(listB);
                listB.Clear();
            }
            else if (listB.Count <= 0)
            {
                listB.AddRange(listA);
                listA.Clear();
            }
            else
            {
                // When both hold items, listA's items are copied to a temporary list before listA
                // is refilled from listB.
                List<T> listTmp = new List<T>();
                listTmp.AddRange(listA);
                listA.Clear();

                listA.AddRange(listB);
                listB.Clear();

                listB.AddRange(listTmp);
                listTmp.Clear();
                listTmp = null;
            }
        }
        //列表滚动条
        public static float getScrollPercent(int myvalue, int onePage, int totleCount)
        {
            int showLess = myvalue - onePage;
            int showMore = totleCount - onePage;
            // Divides by the scrollable range total - onePage, so myvalue 5, onePage 10 and total
            // 30 gives 0.25. When total equals onePage the float division yields Infinity, or NaN
            // for myvalue 0.
            float percent = (float)myvalue / showMore;
            return percent;
        }
        //把list中的内容插入到最后
        public static void insertList<T>(List<T> destList, List<T> srcList)
        {
            // An empty destination takes every source item, duplicates included. Otherwise an item
            // is appended only if Contains, using Equals, does not find it, so repeats within
            // srcList are also dropped.
            if (destList.Count <= 0)
            {
                destList.AddRange(srcList);
            }
            else
            {
                int srcLength = srcList.Count;
                for (int i = 0; i < srcLength; ++i)
                {
                    if (!destList.Contains(srcList[i]))
                    {
                        destList.Add(srcList[i]);
                    }
                }
            }
        }
        // 将字符串进行URL编码
        public static String ToUrlEncode(string strCode)
        {
            StringBuilder sb = new StringBuilder();
            // Each UTF-8 byte is examined separately.
            Byte[] byStr = System.Text.Encoding.UTF8.GetBytes(strCode); //默认是System.Text.Encoding.Default.GetBytes(str)
            System.Text.RegularExpressions.Regex regKey = new System.Text.RegularExpressions.Regex("^[A-Za-z0-9]+$");
            for (int i=0; i<byStr.Length; i++)
            {
                // Convert.ToChar maps the byte to the char with the same code, so bytes 0x80 and
                // above never match the letter-or-digit pattern.
                String strBy = Convert.ToChar(byStr[i]).ToString();
                if (regKey.IsMatch(strBy))
                {
                    //是字母或者数字则不进行转换
                    sb.Append(strBy);
                }
                else
                {
                    // Any other byte becomes % plus two lowercase hex digits, so "a b" gives
                    // "a%20b" and "é" gives "%c3%a9".
                    sb.Append("%" + Convert.ToString(byStr[i], 16).PadLeft(2, '0'));
                }
            }
            return (sb.ToString());
        }
	}
}
