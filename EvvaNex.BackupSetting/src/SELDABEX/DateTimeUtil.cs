/*
 * Converts between DateTime values and millisecond or second counts measured from one fixed base
 * DateTime, which each method builds the same way, so the methods round-trip against each other.
 * The parameterless overloads just pass DateTime.Now.
 */
using System;

namespace SELDABEX
{
    public class DateTimeUtil
    {
        #region 时间戳

        /// <summary> 
        /// 时间戳转为C#格式时间 
        /// </summary> 
        /// <param name="timeStamp">Unix时间戳格式</param>
        /// <returns>C#格式时间</returns> 
        public static DateTime TimeStampToDateTime(string timeStamp)
        {
            // Convert.ToInt64 returns 0 for a null string, giving the base time itself, and throws
            // FormatException for non-numeric text; e.g. "1500" gives the base plus 1.5 seconds.
            DateTime dateTimeStart = new DateTime(1970, 1, 1, 8, 0, 0); //当地时区
            return dateTimeStart.AddMilliseconds(Convert.ToInt64(timeStamp));
        }


        /// <summary>
        /// 时间戳转为C#格式时间
        /// </summary>
        /// <param name="timeStamp"></param>
        /// <returns></returns>
        public static DateTime TimeStampToDateTime(long timeStamp)
        {
            // Zero or negative stamps return DateTime.MinValue here, unlike the string overload,
            // which maps "0" to the base time.
            if (timeStamp <= 0)
            {
                return DateTime.MinValue;
            }

            DateTime dateTimeStart = new DateTime(1970, 1, 1, 8, 0, 0); //当地时区
            return dateTimeStart.AddMilliseconds(timeStamp);
        }
        /// <summary> 
        /// DateTime时间格式转换为Unix时间戳格式 
        /// </summary> 
        /// <param name="dateTime"> DateTime时间格式</param> 
        /// <returns>Unix时间戳格式</returns> 
        public static string GetTimeStamp(DateTime dateTime)
        {
            return GetTimeStampInt64(dateTime).ToString();
        }


        /// <summary> 
        /// C#格式时间专为Unix时间戳格式，13位精确到毫秒
        /// </summary> 
        /// <param name="dateTime">C#格式时间.如DateTime.Now</param> 
        /// <returns>Unix时间戳格式</returns> 
        public static long GetTimeStampInt64(DateTime dateTime)
        {
            TimeSpan ts = dateTime.Subtract(new DateTime(1970, 1, 1, 8, 0, 0, 0));
            // Convert.ToInt64 rounds fractional milliseconds to the nearest integer, with ties
            // going to even; times before the base give negative results.
            long timeStamp = Convert.ToInt64(ts.TotalMilliseconds);
            return timeStamp;
        }
        public static long GetTimeStampInt64()
        {
            return GetTimeStampInt64(DateTime.Now);
        }


        /// <summary> 
        /// C#格式时间专为Unix时间戳格式，10位精确到秒
        /// </summary> 
        /// <param name="dateTime">C#格式时间.如DateTime.Now</param> 
        /// <returns>Unix时间戳格式</returns> 
        public static long GetTimeStampInt32(DateTime dateTime)
        {
            // Uses the same base as the millisecond version but counts seconds and returns a long;
            // e.g. the base plus 90.5 s rounds to 90, because a tie goes to the even value.
            TimeSpan ts = dateTime.Subtract(new DateTime(1970, 1, 1, 8, 0, 0, 0));
            long timeStamp = Convert.ToInt64(ts.TotalSeconds);
            return timeStamp;
        }
        public static long GetTimeStampInt32()
        {
            return GetTimeStampInt32(DateTime.Now);
        }

        #endregion
    }
}
