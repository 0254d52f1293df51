/*
 * Converts between DateTime values and numeric timestamps counted from startTime, which the static
 * constructor sets to 1970-01-01 08:00. The parameterless overloads pass DateTime.Now into the
 * DateTime overloads, and the string formatter reuses the millisecond path, so every conversion
 * measures from that same reference point.
 */
using System;

namespace SELDABEX
{
    /// <summary>
    /// 日期时间相关操作类库
    /// </summary>
    public class DateTimeUtil
    {
        //1970年1月1日
        private static DateTime startTime;

        /// <summary>
        /// 获取时间戳(mocs)
        /// </summary>
        /// <param name="dateTime"></param>
        /// <returns></returns>
        public static string GetTimeStamp(DateTime dateTime)
        {
            long ft = GetTimeStampInt64(dateTime);
            return ft.ToString();
        }

        /// <summary>
        /// 返回当前的毫秒时间戳 
        /// </summary>
        /// <returns></returns>
        public static long GetTimeStampInt64()
        {
            return GetTimeStampInt64(DateTime.Now);
        }

        /// <summary>
        /// 取得指定日期时间的时间戳
        /// 该时间戳为13位，13位是毫秒
        /// 10位是秒，并且固定位数
        /// 通过TimeStampToDateTime来将时间戳转为日期格式
        /// 如果使用的服务端是linux/unix系统时，时间戳值要加上时区差值
        /// 
        /// </summary>
        /// <param name="dateTime"></param>
        /// <returns></returns>
        public static long GetTimeStampInt64(DateTime dateTime)
        {
            // DateTime.Subtract ignores Kind, so a local or UTC value is measured against
            // startTime as it stands. Dates earlier than startTime give negative results.
            TimeSpan ts = dateTime.Subtract(startTime);
            return Convert.ToInt64(ts.TotalMilliseconds);
        }

        /// <summary>
        /// 获取当前当期的秒级时间戳
        /// 该时间戳为10位，并且固定、10位是秒、13位是毫秒
        /// 通过TimeStampToDateTime来将时间戳转为日期格式
        /// 如果使用的服务端是linux/unix系统时，时间戳值要加上时区差值
        /// </summary>
        /// <returns></returns>
        public static long GetTimeStampInt32()
        {
            return GetTimeStampInt32(DateTime.Now);
        }

        /// <summary>
        /// 获取秒级时间戳
        /// 该时间戳为10位，并且固定、10位是秒、13位是毫秒
        /// 通过TimeStampToDateTime来将时间戳转为日期格式
        /// 如果使用的服务端是linux/unix系统时，时间戳值要加上时区差值
        /// </summary>
        /// <returns></returns>
        public static long GetTimeStampInt32(DateTime dateTime)
        {
            TimeSpan ts = dateTime.Subtract(startTime);
            // Seconds are rounded, not truncated. For 1970-01-01 08:00:01.500, TotalSeconds is
            // 1.5, and Convert.ToInt64 rounds that to 2.
            return Convert.ToInt64(ts.TotalSeconds);
        }

        /// <summary>
        /// 根据时间戳返回一个时间
        /// 毫秒时间戳
        /// </summary>
        /// <param name="timeStamp"></param>
        /// <returns></returns>
        public static DateTime TimeStampToDateTime(string timeStamp)
        {
            // There is no range check here. "0" maps to startTime itself, a negative string maps
            // to an earlier time, and a non-numeric string throws FormatException.
            return startTime.AddMilliseconds(Convert.ToInt64(timeStamp));
        }

        /// <summary>
        /// 将时间戳转为日期类型
        /// </summary>
        /// <param name="timeStamp"></param>
        /// <returns></returns>
        public static DateTime TimeStampToDateTime(long timeStamp)
        {
            // Zero and negative stamps are treated as no time and return DateTime.MinValue, which
            // the string overload does not do.
            if (timeStamp > 0)
            {
                var dateTime = startTime.AddMilliseconds(timeStamp);
                return dateTime;
            }
            return DateTime.MinValue;
        }
        static DateTimeUtil()
        {
            startTime = new DateTime(1970, 1, 1, 8, 0, 0);
        }
    }
}
