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
                    DatabaseHelper.InitializeDatabase();
                    initialized = true;
                }
            }
        }
    }
}
