/*
 * Wraps GZip compression for byte arrays and UTF-8 strings. The byte-array Compress and Decompress
 * do the stream work in memory. The string overloads encode to UTF-8 before compressing or decode
 * after decompressing, and CompressString and DecompressString add a Base64 layer so the
 * compressed bytes can travel as text. Output is only reversible through the matching partner
 * method.
 */
using System;
using System.IO.Compression;
using System.IO;
using System.Text;

namespace SELDABEX
{
    /// <summary>
    /// 压缩类
    /// </summary>
    public class clsCompress
    {
        # region 数据压缩

        /// <summary>
        /// 数据压缩
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static byte[] Compress(byte[] data)
        {
            try
            {
                // A null array comes back as null without being compressed. An empty array still
                // produces a non-empty GZip stream holding the header and trailer.
                if (data == null)
                {
                    return data;
                }
                //先创建内存流对象
                MemoryStream ms = new MemoryStream();
                //创建压缩对象
                GZipStream compressedzipStream = new GZipStream(ms, CompressionMode.Compress, true);
                //相当于ms的缓存
                compressedzipStream.Write(data, 0, data.Length);
                //关闭流对象，必须关闭才可以获取流数据，否则会出异常
                compressedzipStream.Close();
                //从压缩后的内存流中获取二进制块
                data = ms.ToArray();
                ms.Close();
            }
            catch (Exception ex)
            {
                // Any failure is rethrown as a plain Exception carrying only the original message,
                // so callers cannot catch it by its original type.
                throw new Exception(ex.Message);
            }
            return data;
        }
        #endregion

        #region 数据解压
        /// <summary>
        /// 数据解压
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static byte[] Decompress(byte[] data)
        {
            try
            {
                // Null input fails here, and non-GZip input fails on the first Read. Both leave
                // through the rethrow below as a plain Exception.
                MemoryStream ms = new MemoryStream(data);
                //解压流对象
                GZipStream compressedzipStream = new GZipStream(ms, System.IO.Compression.CompressionMode.Decompress, true);
                MemoryStream outBuffer = new MemoryStream();
                //指定4k的缓存
                byte[] block = new byte[4096];
                while (true)
                {
                    // The output length is unknown in advance, so data is pulled in 4 KB blocks
                    // until Read returns 0 at the end of the compressed stream.
                    int bytesRead = compressedzipStream.Read(block, 0, block.Length);
                    if (bytesRead <= 0) break;
                    else outBuffer.Write(block, 0, bytesRead);
                }
                //关闭流
                compressedzipStream.Close();
                ms.Close();
                outBuffer.Position = 0;
                data = outBuffer.ToArray();
                outBuffer.Close();

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

            return data;
        }
        #endregion

        # region 压缩和解压缩字符串

        #region 字符串压缩

        /// <summary>
        /// 字符串压缩
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static byte[] Compress(string str)
        {
            // Unlike the byte-array overload, this has no null check, so the encoding call rejects
            // a null string before compression starts.
            byte[] buffer = System.Text.Encoding.GetEncoding("UTF-8").GetBytes(str);
            byte[] data = Compress(buffer);

            return data;
        }
        #endregion

        #region 字符串解压

        /// <summary>
        /// 字符串解压
        /// </summary>
        /// <param name="bts"></param>
        /// <returns></returns>
        public static string DeCompress(byte[] bts)
        {
            byte[] buffer = Decompress(bts);
            // The bytes must decompress to UTF-8 text, as produced by Compress(string). Other
            // content decodes with replacement characters.
            string str = System.Text.Encoding.GetEncoding("UTF-8").GetString(buffer);

            return str;
        }
        #endregion

        #region 转换成字符串压缩方式
        /// <summary>
        /// 转换成字符串压缩方式
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string CompressString(string str)
        {
            byte[] buffer = System.Text.Encoding.GetEncoding("UTF-8").GetBytes(str);
            byte[] data = Compress(buffer);
            // Base64 makes the binary GZip output storable as text but grows it by about a third,
            // so short strings can end up longer than the original.
            string cstr = Convert.ToBase64String(data);

            return cstr;
        }
        #endregion

        #region 转换成字符串解压方式
        /// <summary>
        /// 转换成字符串解压方式
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string DecompressString(string str)
        {
            // Malformed Base64 throws FormatException here, outside the try in Decompress, so it
            // keeps its own exception type.
            byte[] sbit = Convert.FromBase64String(str);
            byte[] buffer = Decompress(sbit);
            string dstr = System.Text.Encoding.GetEncoding("UTF-8").GetString(buffer);

            return dstr;
        }
        #endregion

        # endregion
    }
}
