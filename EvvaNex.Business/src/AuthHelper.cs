/*
 * Generates random 20-character passwords from a cryptographic random source. GeneratePassword
 * picks one character from each of four sets, fills 16 more from their union, then calls Shuffle
 * to reorder them. Both steps take their indexes from NextRandom, which turns bytes from the
 * shared static Rng into an unbiased integer below a bound by redrawing.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace EvvaNex.Business
{
    public class AuthHelper
    {
        private static readonly RandomNumberGenerator Rng = RandomNumberGenerator.Create();

        /// <summary>
        /// 20位，大小写+数字+特殊字符最少各一位其余随机
        /// </summary>
        public static string GeneratePassword()
        {
            // 密码字符集
            const string lowercase = "abcdefghijklmnopqrstuvwxyz";
            const string uppercase = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
            const string digits = "0123456789";
            const string specialChars = "!@#$%^&*()_+-=[]{}|;':\",./<>?";
            
            StringBuilder password = new StringBuilder();
            
            // 确保包含至少一个大写字母、一个小写字母、一个数字和一个特殊字符
            password.Append(lowercase[NextRandom(lowercase.Length)]);
            password.Append(uppercase[NextRandom(uppercase.Length)]);
            password.Append(digits[NextRandom(digits.Length)]);
            password.Append(specialChars[NextRandom(specialChars.Length)]);
            
            // 添加随机字符以达到所需的长度
            for (int i = 4; i < 20; i++)
            {
                // The union holds 26 + 26 + 10 + 29 = 91 characters. The loop runs for i = 4 to
                // 19, adding 16 characters to the four fixed ones for 20 in all.
                string allChars = lowercase + uppercase + digits + specialChars;
                password.Append(allChars[NextRandom(allChars.Length)]);
            }
            
            // 打乱密码字符顺序
            char[] passwordArray = password.ToString().ToCharArray();
            // Without this step the first four characters would always be a lowercase letter, an
            // uppercase letter, a digit and a special character, in that order.
            Shuffle(passwordArray);
            
            return new string(passwordArray);
        }
        
        /// <summary>
        /// 打乱字符数组
        /// </summary>
        private static void Shuffle(char[] array)
        {
            for (int i = array.Length - 1; i > 0; i--)
            {
                // Each position i swaps with a random j in 0..i, itself included, so every
                // ordering is equally likely.
                int j = NextRandom(i + 1);
                char temp = array[i];
                array[i] = array[j];
                array[j] = temp;
            }
        }

        /// <summary>
        /// 生成 [0, maxExclusive) 范围内的安全随机数
        /// </summary>
        private static int NextRandom(int maxExclusive)
        {
            // A bound of 1 or less returns 0 without touching Rng. Shuffle always passes at least
            // 2.
            if (maxExclusive <= 1)
            {
                return 0;
            }

            byte[] buffer = new byte[4];
            uint range = (uint)maxExclusive;
            // Values at or above limit are redrawn so every remainder is equally likely. For range
            // 10, uint.MaxValue % 10 is 5, so limit is 4294967290 and the 6 highest values are
            // rejected.
            uint limit = uint.MaxValue - (uint.MaxValue % range);
            uint value;
            do
            {
                Rng.GetBytes(buffer);
                value = BitConverter.ToUInt32(buffer, 0);
            } while (value >= limit);

            return (int)(value % range);
        }
    }
}
