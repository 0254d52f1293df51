/*
 * Static helpers for reversible text encryption, Base64 conversion, text-encoding detection, MD5
 * hex digests and mapping marker strings to titles. DES and AES take key and IV strings, turn them
 * into fixed-size byte arrays and return Base64 text. The salted XOR scheme chains several steps:
 * GenerateMD5 builds a per-call salt and a key hash, ApplyXorCipher mixes in the key, and
 * EncodeBase64/DecodeBase64 with an Encoding carry the result. Several literals, such as the hex
 * format, markers and separators, come from LookupString by numeric index. PinYinToChinese reads
 * the shared titleTemplates array.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace SELDABEX
{
    /// <summary>
    /// 加密解密知识类，构建于C#的System.Security.Cryptography命名空间。
    /// </summary>
    public abstract class ClsSecurity
    {
        /// <summary>
        /// Title texts for PinYinToChinese, read only at indexes 0, 1 and 2, so the array must hold
        /// at least three entries before that method returns a template.
        /// </summary>
        private static string[] titleTemplates;

        #region DES加密解密（系统默认）

        #region DES加密

        /// <summary>
        /// DES加密方法
        /// </summary>
        /// <param name="data">要加密的字符串</param>
        /// <param name="KEY_64">8位字符的密钥字符串</param>
        /// <param name="IV_64">8位字符的初始化向量字符串</param>
        /// <returns></returns>
        public static string Encode(string data, string KEY_64, string IV_64)
        {
            // Key and IV are cut or right-padded with spaces to exactly 8 characters, so "abc"
            // becomes "abc" plus five spaces; DeCode normalises them the same way, so the two
            // calls agree on key bytes.
            if (KEY_64.Length > 8)
                KEY_64 = KEY_64.Substring(0, 8);

            if (KEY_64.Length < 8)
                KEY_64 = KEY_64.PadRight(8);

            if (IV_64.Length > 8)
                IV_64 = IV_64.Substring(0, 8);

            if (IV_64.Length < 8)
                IV_64 = IV_64.PadRight(8);

            // ASCII gives one byte per character, so the 8-character strings yield the 8-byte key
            // and IV that DES needs; non-ASCII characters turn into '?' bytes.
            byte[] key = System.Text.Encoding.ASCII.GetBytes(KEY_64);
            byte[] iv = System.Text.Encoding.ASCII.GetBytes(IV_64);
            DESCryptoServiceProvider cryptoProvider = new DESCryptoServiceProvider();
            MemoryStream ms = new MemoryStream();
            CryptoStream cst = new CryptoStream(ms, cryptoProvider.CreateEncryptor(key, iv), CryptoStreamMode.Write);
            // StreamWriter(Stream) writes UTF-8 without a BOM; DeCode's StreamReader reads UTF-8
            // by default, so the text round-trips.
            StreamWriter sw = new StreamWriter(cst);
            sw.Write(data);
            // The first Flush pushes buffered characters into the CryptoStream; FlushFinalBlock
            // then pads and writes the last DES block, and without it the trailing bytes would be
            // lost.
            sw.Flush();
            cst.FlushFinalBlock();
            sw.Flush();
            // GetBuffer may be longer than the data, so only the first ms.Length bytes are
            // encoded.
            string r = Convert.ToBase64String(ms.GetBuffer(), 0, (int)ms.Length);
            return r;
        }

        #endregion

        #region DES解密

        /// <summary>
        /// DES解密
        /// </summary>
        /// <param name="data"></param>
        /// <param name="KEY_64"></param>
        /// <param name="IV_64"></param>
        /// <returns></returns>
        public static string DeCode(string data, string KEY_64, string IV_64)
        {
            while (KEY_64.Length > 8) KEY_64 = KEY_64.Substring(0, 8);
            while (KEY_64.Length < 8) KEY_64 = KEY_64.PadRight(8);
            while (IV_64.Length > 8) IV_64 = IV_64.Substring(0, 8);
            while (IV_64.Length < 8) IV_64 = IV_64.PadRight(8);
            // Each while loop above runs at most once, so the key and IV end up as the same 8
            // ASCII bytes Encode uses.
            byte[] key = Encoding.ASCII.GetBytes(KEY_64); 
            byte[] iv = Encoding.ASCII.GetBytes(IV_64); 
            DESCryptoServiceProvider cryptoProvider = new DESCryptoServiceProvider();
            MemoryStream ms;
            try
            {
                // Input that is not valid Base64 returns null; errors during decryption itself,
                // such as wrong key or bad padding, are not caught and reach the caller.
                byte[] b = Convert.FromBase64String(data); 
                ms = new MemoryStream(b);
            }
            catch { return null; }
            CryptoStream cst = new CryptoStream(ms, cryptoProvider.CreateDecryptor(key, iv), CryptoStreamMode.Read);
            StreamReader sr = new StreamReader(cst);
            // Reading to the end drives the decryptor through every block and strips the padding.
            string r = sr.ReadToEnd();
            return r;
        }

        #endregion

        #endregion

        #region AES加密解密（系统默认）

        #region AES 加密

        /// <summary>
        ///     AES 加密
        /// </summary>
        /// <param name="text">内容</param>
        /// <param name="password">密钥,该密钥为16位字母或者数字</param>
        /// <param name="iv">初始化向量,iv长度与密钥相同</param>
        /// <returns>加密后的内容</returns>
        public static string AESEncrypt(string text, string password, string iv)
        {
            var encryptAES = new RijndaelManaged();
            // The key is the UTF-8 bytes of password, copied into a zeroed 16-byte array: a 3-byte
            // password gives 3 key bytes plus 13 zero bytes, and anything past 16 bytes is
            // dropped.
            var passwordBytes = Encoding.UTF8.GetBytes(password);
            var byteLength = passwordBytes.Length;
            encryptAES.KeySize = 128;
            encryptAES.BlockSize = 128;
            encryptAES.Padding = PaddingMode.PKCS7;
            encryptAES.Mode = CipherMode.CBC;
            var ivKey = new byte[16];
            var ivAES = Encoding.UTF8.GetBytes(iv);
            if (byteLength > ivKey.Length)
            {
                byteLength = ivKey.Length;
            }

            Array.Copy(passwordBytes, ivKey, byteLength);
            encryptAES.Key = ivKey;
            // The IV is used as raw UTF-8 bytes without resizing, so it must encode to exactly 16
            // bytes for the 128-bit block size, or the setter throws.
            encryptAES.IV = ivAES;
            var encrypt = encryptAES.CreateEncryptor();
            var sourceBytes = Encoding.UTF8.GetBytes(text);
            // TransformFinalBlock encrypts everything in one call and adds PKCS7 padding, so the
            // output length is the input length rounded up to the next multiple of 16.
            var encryptBytes = encrypt.TransformFinalBlock(sourceBytes, 0, sourceBytes.Length);
            var result = Convert.ToBase64String(encryptBytes);
            return result;
        }

        #endregion

        #region AES 解密

        /// <summary>
        ///     AES 解密
        /// </summary>
        /// <param name="text">内容</param>
        /// <param name="password">密钥,该密钥为16位字母或者数字</param>
        /// <param name="iv">初始化向量,iv长度与密钥相同</param>
        /// <returns>解密后的内容</returns>
        public static string AESDecrypt(string text, string password, string iv)
        {
            var decryptAES = new RijndaelManaged();
            // Invalid Base64 throws FormatException here, before any cryptography runs.
            var encryptedBytes = Convert.FromBase64String(text);
            var passwordBytes = Encoding.UTF8.GetBytes(password);
            var byteLength = passwordBytes.Length;
            decryptAES.KeySize = 128;
            decryptAES.BlockSize = 128;
            decryptAES.Padding = PaddingMode.PKCS7;
            decryptAES.Mode = CipherMode.CBC;
            var ivKey = new byte[16];
            var ivAES = Encoding.UTF8.GetBytes(iv);
            if (byteLength > ivKey.Length)
            {
                byteLength = ivKey.Length;
            }
            Array.Copy(passwordBytes, ivKey, byteLength);
            // The key and IV must be derived exactly as in AESEncrypt; the same password and iv
            // yield the same 16-byte key and IV.
            decryptAES.Key = ivKey;
            decryptAES.IV = ivAES;
            var decrypt = decryptAES.CreateDecryptor();
            // A wrong key or IV usually shows up as a padding exception here, not as garbled text.
            var resultBytes = decrypt.TransformFinalBlock(encryptedBytes, 0, encryptedBytes.Length);
            var result = Encoding.UTF8.GetString(resultBytes);
            return result;
        }

        #endregion

        #endregion

        #region CodeType Base64 互相转换方法

        /// <summary>
        ///  注：CodeType 可选值：default、gb2312、unicode、utf-8、ASCII
        /// </summary>
        /// <param name="code_type"></param>
        /// <param name="code"></param>
        /// <returns></returns>
        public static string EncodeBase64(string code_type, string code)
        {
            string encode = "";
            // An unknown code_type name makes GetEncoding throw; that call sits outside the try,
            // so the fallback below does not cover it.
            byte[] bytes = Encoding.GetEncoding(code_type).GetBytes(code);
            try
            {
                encode = Convert.ToBase64String(bytes);
            }
            catch
            {
                encode = code;
            }
            return encode;
        }

        /// <summary>
        /// 注：CodeType 可选值：default、gb2312、unicode、utf-8、ASCII
        /// </summary>
        /// <param name="code_type"></param>
        /// <param name="code"></param>
        /// <returns></returns>
        public static string DecodeBase64(string code_type, string code)
        {
            string decode = "";
            // Bad Base64 throws here, outside the try; only a failure while turning bytes into
            // text falls back to returning the input unchanged.
            byte[] bytes = Convert.FromBase64String(code);
            try
            {
                decode = Encoding.GetEncoding(code_type).GetString(bytes);
            }
            catch
            {
                decode = code;
            }
            return decode;
        }

        /// <summary>
        /// 注：encodeType 可选值：unicode、UTF-8、GB18030、default
        /// </summary>
        /// <param name="encodeType"></param>
        /// <param name="source"></param>
        /// <returns></returns>
        public static string EncodeBase64(Encoding encodeType, string source)
        {
            string encode = string.Empty;
            // The caller supplies the Encoding, so the same one must be passed to DecodeBase64 for
            // the text to round-trip.
            var bytes = encodeType.GetBytes(source);
            try
            {
                encode = Convert.ToBase64String(bytes);
            }
            catch
            {
                encode = source;
            }
            return encode;
        }
        /// <summary>
        /// 注：encodeType 可选值：unicode、UTF-8、GB18030、default
        /// 编译加密结果
        /// </summary>
        /// <param name="result"></param>
        /// <returns></returns>
        public static string DecodeBase64(Encoding encode, string result)
        {
            string decode = "";
            // As in the string overload, a Base64 format error escapes, while a text-decoding
            // failure returns the input.
            var bytes = Convert.FromBase64String(result);
            try
            {
                decode = encode.GetString(bytes);
            }
            catch
            {
                decode = result;
            }
            return decode;
        }

        /// <summary>
        /// 验证是否为有效的Utf8编码
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private static bool Utf8Check(byte[] data)
        {
            byte chr;
            // Counts how many continuation bytes the current multi-byte sequence still needs; zero
            // means the next byte must start a new character.
            int iBytes = 0;//UTF-8可用1-6个字节编码,ASCII用1个字节
            for (int i = 0; i < data.Length; i++)
            {
                chr = data[i];
                if (iBytes == 0)
                {
                    // Bytes below 0x80 are single-byte ASCII. A lead byte sets the sequence
                    // length: 0xE4 gives 3, decremented at once to 2 remaining. A byte from 0x80
                    // to 0xBF is a continuation byte and cannot start a sequence, so it fails.
                    if (chr >= 0x80)
                    {
                        if (chr >= 0xFE)
                            return false;
                        else if (chr >= 0xFC)
                            iBytes = 6;
                        else if (chr >= 0xF8)
                            iBytes = 5;
                        else if (chr >= 0xF0)
                            iBytes = 4;
                        else if (chr >= 0xE0)
                            iBytes = 3;
                        else if (chr >= 0xC0)
                            iBytes = 2;
                        else
                        {
                            return false;
                        }
                        iBytes--;
                    }
                }
                else
                {
                    // Every continuation byte must match the bit pattern 10xxxxxx; for example, E4
                    // B8 AD passes because B8 and AD both have 0x80 as their top two bits.
                    if ((chr & 0xC0) != 0x80)
                    {
                        return false;
                    }

                    iBytes--;
                }
            }
            // Data that ends mid-sequence, such as a lone E4, fails. An empty array passes and is
            // reported as UTF-8.
            if (iBytes > 0)
            {
                return false;
            }

            return true;
        }
        
        /// <summary>
        /// 获取字节流的编码方式
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static Encoding GetByteEncoding(byte[] data)
        {
            Encoding encoding = Encoding.Default;
            bool isUtf8;

            // ASCII-only data passes the UTF-8 check and is reported as UTF-8. When the check
            // fails, the BOM tests read data[0] to data[2] directly, so such input needs at least
            // three bytes.
            if (Utf8Check(data))
            {
                isUtf8 = true;
            }
            else if (data[0] == 0xef && data[1] == 0xbb && data[2] == 0xbf)
            {
                isUtf8 = true;
            }
            else
            {
                isUtf8 = false;
            }

            if (isUtf8)
            {
                encoding = Encoding.UTF8;
            }
            else if (data[0] == 0xfe && data[1] == 0xff)
            {
                // FE FF marks big-endian UTF-16 and FF FE little-endian UTF-16; any other
                // non-UTF-8 data falls back to Encoding.Default.
                encoding = Encoding.BigEndianUnicode;
            }
            else if (data[0] == 0xff && data[1] == 0xfe)
            {
                encoding = Encoding.Unicode;
            }

            return encoding;
        }
        #endregion

        #region DNA加密、解密  

        /// <summary>  
        /// </summary>  
        /// <param name="str">要加密的字符串</param>  
        /// <param name="key">密钥</param>  
        /// <returns></returns>  
        public static string Encrypt(string str, string key, Encoding encoding = null)
        {
            string result = string.Empty;
            DateTime now = DateTime.Now;
            // The salt is the MD5 hex of the current time's text, so encrypting the same input
            // twice gives different output; Decrypt does not need the salt because each salt
            // character travels with its data character.
            string text = GenerateMD5(now.ToString());
            int length = str.Length;
            int num = 0;
            for (int i = 0; i < length; i++)
            {
                char c = text[num];
                string text2 = c.ToString();
                // Each input character becomes a pair: the salt character, then the input XOR
                // salt. For 'A' (0x41) with salt '3' (0x33), the pair is '3' and 'r' (0x72).
                c = Convert.ToChar((int)(str[i] ^ text[num]));
                result = result + text2 + c.ToString();
                num++;
                // The salt index wraps after 32 characters of the hash string.
                if (num >= 32)
                {
                    num = 0;
                }
            }
            if (encoding == null)
            {
                encoding = Encoding.Default;
            }
            // The paired text is XORed with the key hash and then Base64-encoded; Decrypt needs
            // the same key and encoding, and characters the encoding cannot represent do not
            // survive the round trip.
            return EncodeBase64(encoding, ApplyXorCipher(result, key));
        }

        /// <summary>  
        /// </summary>  
        /// <param name="str">要解密的字符串</param>  
        /// <param name="key">密钥</param>  
        /// <returns></returns>  
        public static string Decrypt(string str, string key, Encoding encoding = null)
        { 
            if (encoding == null)
            {
                encoding = Encoding.Default;
            }

            // Base64-decodes, then XORs with the key hash again. XOR undoes itself, so this
            // recovers the salt/data pairs Encrypt built.
            string ciphertext = ApplyXorCipher(DecodeBase64(encoding, str), key);
            int length = ciphertext.Length;
            int i = 0;
            string result = string.Empty;
            // Each pair XORs back to the original character: 0x33 ^ 0x72 = 0x41 'A'. An odd final
            // character has no partner and is ignored.
            while (i < length - 1)
            {
                result += Convert.ToChar((int)((ciphertext[i] ^ ciphertext[i + 1]))).ToString();
                i += 2;
            }

            return result;
        }

        
        /// <summary>
        /// XORs each character of text with the MD5 hex of key, reusing that hash every 32
        /// characters; applying it twice with the same key restores the input, which is why Encrypt
        /// and Decrypt share it.
        /// </summary>
        private static string ApplyXorCipher(string text, string key) {
            string keyHash = GenerateMD5(key);
            int length = text.Length;
            int i = 0;
            string result = string.Empty;
            int num = 0;
            while (i < length)
            {
                result += Convert.ToChar((int)(text[i] ^ keyHash[num])).ToString();
                i++;
                num++;
                if (num >= 32)
                {
                    num = 0;
                }
            }
            return result;
        }
        #endregion

        #region 判断字符串是否为base64加密串
        /// <summary>
        /// 判断字符串是否为base64加密串
        /// </summary>
        /// <param name="base64Str"></param>
        /// <returns></returns>
        public static bool IsBase64(string base64Str)
        {
            byte[] bytes = null;
            // Only the success flag is used; the decoded bytes are discarded.
            return TryDecodeBase64(base64Str, out bytes);
        }
        /// <summary>
        /// 判断字符串是否为base64加密串
        /// </summary>
        /// <param name="inputStr"></param>
        /// <param name="bytes"></param>
        /// <returns></returns>
        private static bool TryDecodeBase64(string inputStr, out byte[] bytes)
        {
            var isBase64 = false;
            bytes = null;

            if (string.IsNullOrEmpty(inputStr)) return false;

            // If the input contains the marker from the string table, only the part after the
            // first comma is checked; with no comma, Split(',')[1] throws
            // IndexOutOfRangeException.
            var t = inputStr.Contains((string)LookupString(256));
            if (t) inputStr = inputStr.Split(',')[1];

            // If the length is not a multiple of 4 then it is not a Base64 encoded string
            var s = (inputStr.Length % 4) != 0;
            // Valid padded Base64 always has a length that is a multiple of 4, so other lengths
            // are rejected without trying to decode.
            if (s) return false;

            // If the sequence cannot be decoded then it is not a Base64 encoded string.
            try {
                // Only FormatException is caught; the bytes are set only when decoding succeeds.
                bytes = Convert.FromBase64String(inputStr); isBase64 = true;
            } catch (FormatException) { isBase64 = false; } return isBase64;
        }
        #endregion

        #region MD5 C#获取字符流与文件MD5

        /// <summary>
        /// 计算字符串MD5值
        /// </summary>
        /// <param name="txt">待计算的字符串</param>
        /// <returns>返回小写的MD5串</returns>
        public static string GenerateMD5(string txt)
        {
            string str;
            // Null input yields an empty string instead of an exception, and any failure during
            // hashing also yields an empty string.
            if ((txt == null))
            {
                str = "";
            }
            else
            {
                try
                {
                    byte[] data;
                    var c = MD5.Create();
                    try
                    {
                        // The text is hashed as Encoding.Default bytes, so the digest of non-ASCII
                        // text depends on the platform's default encoding.
                        data = c.ComputeHash((byte[])Encoding.Default.GetBytes(txt));
                        var i = 0;
                        var p = new StringBuilder();
                        while ((i < data.Length))
                        {
                            // Each of the 16 hash bytes is formatted with the format string from
                            // the string table and appended in order.
                            p.Append(data[i].ToString((string)LookupString(5954)));
                            i = i + 1;
                        }
                        str = p.ToString();
                    }
                    finally
                    {
                        ((IDisposable)c).Dispose();
                    }
                }
                catch
                {
                    string GenerateMD5;
                    GenerateMD5 = "";
                    return GenerateMD5;
                }
            }
            return str;
        }

       
        /// <summary>
        /// 计算文件的 MD5 值
        /// </summary>
        /// <param name="inputStream">要计算的数据流</param>
        /// <returns>返回小写的MD5串</returns>
        public static string GenerateMD5(Stream inputStream)
        {
            MD5 md5;

            md5 = MD5.Create();
            try
            {
                // Hashes from the stream's current position to its end and leaves the stream open;
                // read errors propagate to the caller.
                var data = md5.ComputeHash(inputStream);
                var i = 0;
                var t = new StringBuilder();

                while (i < data.Length)
                {
                    t.Append(data[i].ToString((string)LookupString(5954)));
                    i = i + 1;
                }

                return t.ToString();
            }
            finally
            {
                // The MD5 instance is disposed even when hashing throws.
                if ((md5 != null))
                {
                    md5.Dispose();
                }
            }
        }
        #endregion

        #region 拼音转中文
        /// <summary>
        /// 根据标识字符串取得对应的标题
        /// </summary>
        /// <param name="pinyin"></param>
        /// <returns></returns>
        public static string PinYinToChinese(string pinyin)
        {
            string param = "";
            string title = "";
            string[] temp2_arr = null;
            // The markers are tested in order and the first match wins, so input that contains
            // several markers takes the earliest branch.
            bool temp_c = pinyin.Contains((string)LookupString(5962));
            if (temp_c)
            {
                temp2_arr = pinyin.Split('|');
                param = (string)LookupString(2666);
                // The parameter is the text after the first '=' in the first '|'-separated
                // segment; without '=', the default from the string table is used.
                bool isTrue = temp2_arr[0].Split('=').Length > 1;
                if (isTrue == true) { param = temp2_arr[0].Split('=')[1]; }
                // The result is the first template, a separator and the parameter.
                title = titleTemplates[0] + (string)LookupString(5996) + param;
                return title;
            }

            bool temp_b = pinyin.Contains((string)LookupString(6002));
            if (temp_b == true) { return titleTemplates[1]; }

            bool temp_z = pinyin.Contains((string)LookupString(6014));
            if (temp_z == true) { return titleTemplates[2]; }

            bool temp_s = pinyin.Contains((string)LookupString(6054));
            // A match on the last marker returns the input unchanged; with no match at all, the
            // result is an empty string.
            if (temp_s == true) { title = pinyin; }

            return title;
        }

        #endregion

        /// <summary>
        /// Returns the literal stored under index in StringTable as an object, which callers cast
        /// to string.
        /// </summary>
        internal static object LookupString(int index)
        {
            return global::StringTable.StringTable.dVhNE0iC6y(index);
        }
    } 
} 
