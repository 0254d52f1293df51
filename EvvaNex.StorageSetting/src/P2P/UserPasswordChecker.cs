/*
 * Reports whether the current Windows user account has a password by querying the local account
 * database through netapi32. IsCurrentUserPasswordSet reads level-1 info for Environment.UserName
 * into USER_INFO_1, judges by its password age, and frees the native buffer in a finally block.
 */
using System;
using System.Runtime.InteropServices;

namespace P2P
{
    public class UserPasswordChecker
    {
        [DllImport("netapi32.dll", EntryPoint = "NetUserGetInfo")]
        static extern int NetUserGetInfo([MarshalAs(UnmanagedType.LPWStr)] string serverName, [MarshalAs(UnmanagedType.LPWStr)] string userName, int level, out IntPtr bufPtr);


        public static bool IsCurrentUserPasswordSet()
        {
            bool isPasswordSet = false;
            IntPtr buf = IntPtr.Zero;
            try
            {
                // A null server name queries the local machine, and level 1 selects the
                // USER_INFO_1 layout; only zero means success.
                int result = NetUserGetInfo(null, Environment.UserName, 1, out buf);
                bool success = (result == 0);

                if (!success)
                {
                    isPasswordSet = false;
                }
                else
                {
                    USER_INFO_1 userInfo = (USER_INFO_1)Marshal.PtrToStructure(buf, typeof(USER_INFO_1));
                    // password_age counts seconds since the last password change, so zero is taken
                    // as no password.
                    isPasswordSet = userInfo.password_age != 0;
                }
            }
            finally
            {
                // The API allocates this buffer, so it is released here even if marshaling throws.
                if (buf != IntPtr.Zero) NetApiBufferFree(buf);
            }

            return isPasswordSet;
        }

        [DllImport("netapi32.dll", EntryPoint = "NetApiBufferFree")]
        static extern int NetApiBufferFree(IntPtr buf);

        /// <summary>
        /// Field order and types must match the native layout for PtrToStructure to read it
        /// correctly.
        /// </summary>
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


        public struct UserInfo
        {
            public int Id;
            public string Password;
        }
    }
}
