/*
 * Formats byte counts as text with two decimals in B, KB, MB or GB, using 1024-based steps. The
 * speed variant reuses the size text and appends "/s".
 */
namespace EvvaNex.Business
{
    public class UtilsHelper
    {
        /// <summary>
        /// 获取速度文本可读性
        /// </summary>
        /// <param name="speedInByte">速度单位Bpos</param>
        /// <returns></returns>
        public static string GetFriendlySpeedText(long speedInByte)
        {
            return GetFriendlySizeText(speedInByte) + "/s";
        }
        /// <summary>
        /// 获取大小文本可读性
        /// </summary>
        /// <param name="sizeInByte">字节</param>
        /// <returns></returns>
        public static string GetFriendlySizeText(long sizeInByte)
        {
            // Checks run from the largest unit down, so the first threshold met wins: 1536 gives
            // "1.50 KB", and 1073741824 gives "1.00 GB".
            if (sizeInByte >= 1 * 1024 * 1024 * 1024)
            {
                return string.Format("{0:F2} GB", sizeInByte / 1024.0 / 1024.0 / 1024.0);
            }

            if (sizeInByte >= 1 * 1024 * 1024)
            {
                return string.Format("{0:F2} MB", sizeInByte / 1024.0 / 1024.0);
            }

            if (sizeInByte >= 1 * 1024)
            {
                return string.Format("{0:F2} KB", sizeInByte / 1024.0);
            }

            // Counts below 1024, including zero and negative values, end here; 512 gives "512.00
            // B". The decimal separator follows the current culture.
            return string.Format("{0:F2} B", sizeInByte);
        }

    }

}
