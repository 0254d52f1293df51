using Microsoft.Win32;
using System;

namespace Registration
{
    /// <summary>
    /// This machine's registration id: made once as a new GUID and kept in the current user's
    /// registry, so every later call gives the same id.
    /// </summary>
    public static class clsRDHReg
    {
        private const string RegKey = @"SOFTWARE\EvvaNex";

        private const string RegValue = "RegGuid";

        public static string LoadRegGuid()
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RegKey))
            {
                string guid = key.GetValue(RegValue) as string;
                if (string.IsNullOrEmpty(guid))
                {
                    guid = Guid.NewGuid().ToString("N").ToUpper();
                    key.SetValue(RegValue, guid);
                }
                return guid;
            }
        }
    }
}
