/*
 * Compresses and decompresses byte arrays with GZip in memory. String helpers sit on top of this:
 * they encode text as GB2312 before compressing, and the string-returning pair also wraps the
 * result in Base64. Because the string helpers call the byte-array Compress and Decompress, both
 * directions must use the same encoding and, for strings, the same Base64 step. Failures are
 * rethrown as a plain Exception that carries only the original message.
 */
using System;
using System.IO.Compression;
using System.IO;
using System.Text;

namespace SELDABEX
{
    public class clsCompress
    {
        /// <summary> 
        /// 采用GZip算法压缩数据 
        /// </summary> 
        /// <param name="data">数据</param> 
        /// <returns>压缩后的数据</returns> 
        public static byte[] Compress(byte[] data)
        {
            try
            {
                // A null input skips compression and is returned unchanged as null.
                if (data != null)
                {
                    MemoryStream ms = new MemoryStream();
                    // leaveOpen is true, so closing the GZip stream flushes the remaining
                    // compressed block and trailer while leaving ms readable afterwards.
                    GZipStream compressedzipStream = new GZipStream(ms, CompressionMode.Compress, true);
                    compressedzipStream.Write(data, 0, data.Length);
                    compressedzipStream.Close();

                    // Rewinds before copying, because writing left the position at the end.
                    ms.Position = 0;
                    byte[] compressedData = new byte[ms.Length];
                    ms.Read(compressedData, 0, compressedData.Length);
                    ms.Close();

                    data = compressedData;

                }
                return data;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        #region 解压

        /// <summary>
        /// 采用GZip算法解压数据
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static byte[] Decompress(byte[] data)
        {
            byte[] decompressedBytes = { };
            try
            {
                MemoryStream completeStream = new MemoryStream(data);
                // Null data makes the MemoryStream constructor throw, which surfaces as the
                // generic Exception below.
                GZipStream decompressedzipStream = new GZipStream(completeStream, CompressionMode.Decompress, true);

                MemoryStream decompressedStream = new MemoryStream();
                int totalLength = 0;
                byte[] buffer = new byte[4096];
                int read;
                do
                {
                    // Reads up to 4096 decompressed bytes per pass until Read returns 0, appending
                    // each chunk and adding to the running total.
                    read = decompressedzipStream.Read(buffer, 0, buffer.Length);

                    // EOF? 
                    if (read <= 0)
                    {
                        break;
                    }

                    decompressedStream.Write(buffer, 0, read);

                    totalLength += read;
                } while (true);

                decompressedzipStream.Close();

                decompressedStream.Position = 0;
                byte[] tempBytes = decompressedStream.ToArray();
                // totalLength equals the number of bytes written, so this copy has the same length
                // and content as tempBytes.
                decompressedBytes = new byte[totalLength];
                tempBytes.CopyTo(decompressedBytes, 0);

                decompressedStream.Close();
                completeStream.Close();
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            return decompressedBytes;
        }
        #endregion

        #region 字符串压缩/解压函数

        /// <summary>
        /// 字符串压缩
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static byte[] Compress(string str)
        {
            // Characters that GB2312 cannot represent are replaced during encoding, so such text
            // does not survive the round trip.
            byte[] temp = Encoding.GetEncoding("GB2312").GetBytes(str);
            byte[] tempout = Compress(temp);
            return tempout;
        }

        /// <summary>
        /// 解压
        /// </summary>
        /// <param name="bts"></param>
        /// <returns></returns>
        public static string DeCompress(byte[] bts)
        {
            byte[] tempout = Decompress(bts);
            string tempstr = Encoding.GetEncoding("GB2312").GetString(tempout);
            return tempstr;
        }

        /// <summary>
        /// 字符串压缩函数，返回为字符串
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string CompressString(string str)
        {
            byte[] temp = Encoding.GetEncoding("GB2312").GetBytes(str);
            byte[] tempout = Compress(temp);
            string tempstr = Convert.ToBase64String(tempout);
            return tempstr;
        }

        /// <summary>
        /// 解压
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string DecompressString(string str)
        {
            // Text that is not valid Base64 throws FormatException before any decompression.
            byte[] tempout = Convert.FromBase64String(str);
            byte[] temp = Decompress(tempout);
            string tempstr = Encoding.GetEncoding("GB2312").GetString(temp);
            return tempstr;
        }
        #endregion
    }
}
