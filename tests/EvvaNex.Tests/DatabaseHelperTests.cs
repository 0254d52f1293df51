using System;
using EvvaNex.Business;
using Xunit;

namespace EvvaNex.Tests
{
    public class DatabaseHelperTests
    {
        public DatabaseHelperTests()
        {
            TestDatabase.EnsureInitialized();
        }

        [Fact]
        public void InsertedTaskReadsBack()
        {
            var task = (BackupStorageTask)BackupStorageTask.Default.Clone();
            task.ServerPath = "/srv/a";
            DatabaseHelper.InsertTask(task);
            var read = DatabaseHelper.GetTask(task.Id);
            Assert.Equal("/srv/a", read.ServerPath);
        }
    }
}
