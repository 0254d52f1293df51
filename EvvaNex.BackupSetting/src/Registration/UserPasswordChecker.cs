/*
 * Reports whether the account running the process has a password. It asks the local network API
 * for level 1 information on Environment.UserName, copies the returned buffer into USER_INFO_1 and
 * reads its password age. Whenever a buffer pointer comes back, the finally block releases it with
 * NetApiBufferFree.
 */
using System;
using System.Runtime.InteropServices;

namespace Registration
{
    public class UserPasswordChecker
    {
        /// <summary>
        /// Field order and types follow the native level 1 user record, because PtrToStructure
        /// reads the fields by position and reordering them would misread the buffer.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct USER_INFO_1
        {
            [MarshalAs(UnmanagedType.LPWStr)]
            public string usr_name;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string password;
            [MarshalAs(UnmanagedType.U4)]
            public uint password_age;
            [MarshalAs(UnmanagedType.U4)]
            public uint priv;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string home_dir;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string comment;
            [MarshalAs(UnmanagedType.U4)]
            public uint flags;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string script_path;
        }
        /// <summary>
        /// A null servername queries the local machine, and level 1 selects the USER_INFO_1 layout.
        /// </summary>
        [DllImport("netapi32.dll", CharSet = CharSet.Unicode)]
        private static extern int NetUserGetInfo([MarshalAs(UnmanagedType.LPWStr)] string servername, [MarshalAs(UnmanagedType.LPWStr)] string username, int level, out IntPtr bufptr);

        [DllImport("netapi32.dll")]
        private static extern int NetApiBufferFree(IntPtr buffer);
        public struct UserInfo
        {
            public int Id;
            public string Password;
        }
        /// <summary>
        /// 检测当前登录身份是否需要密码
        /// </summary>
        public static bool IsCurrentUserPasswordSet()
        {
            IntPtr bufferPtr = IntPtr.Zero;
            try
            {
                int result = NetUserGetInfo(null, Environment.UserName, 1, out bufferPtr);
                // Any nonzero status returns false rather than throwing.
                if (result != 0)
                {
                    return false;
                }
                USER_INFO_1 userInfo = (USER_INFO_1)Marshal.PtrToStructure(bufferPtr, typeof(USER_INFO_1));
                // A password age of zero is read as meaning no password is set.
                return userInfo.password_age != 0;
            }
            finally
            {
                if (bufferPtr != IntPtr.Zero)
                {
                    NetApiBufferFree(bufferPtr);
                }
            }
        }
    }
}
