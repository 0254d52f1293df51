using System;
using System.IO;
using EvvaNex.Business;

namespace EvvaNex.Tests
{
    /// <summary>
    /// DatabaseHelper keeps its paths in static fields and may be initialised only once per process.
    /// </summary>
    internal static class TestDatabase
    {
        private static readonly object initLock = new object();
        private static bool initialized;

        public static void EnsureInitialized()
        {
            lock (initLock)
            {
                if (!initialized)
                {
                    // Each run starts from empty databases: what an earlier run left would be scheduled and served again.
                    string data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data");
                    if (Directory.Exists(data))
                    {
                        Directory.Delete(data, true);
                    }
                    DatabaseHelper.InitializeDatabase();
                    initialized = true;
                }
            }
        }
    }
}
