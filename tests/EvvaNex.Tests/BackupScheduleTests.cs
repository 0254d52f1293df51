using System;
using EvvaNex.Common;
using Xunit;

namespace EvvaNex.Tests
{
    public class BackupScheduleTests
    {
        internal class Schedule : EvvaNexServiceBase
        {
            public bool Check(DateTime createTime, string everyMinutes, string weekly, DateTime now, out string code)
            {
                code = null;
                return IsBackupTime(createTime, everyMinutes, weekly, now, ref code);
            }
        }

        private static readonly DateTime created = new DateTime(2026, 1, 5, 0, 0, 0);

        [Fact]
        public void IntervalHitsWithinAMinuteOfEachStepAndMissesBetween()
        {
            var schedule = new Schedule();

            // Minute 61 is one minute past the 60-minute step, so it hits with that step as its
            // code, 2026-01-05 01:00; minute 70 falls between steps and misses.
            Assert.True(schedule.Check(created, "30", null, created.AddMinutes(61), out string code));
            Assert.Equal("202601050100", code);
            Assert.False(schedule.Check(created, "30", null, created.AddMinutes(70), out _));
        }

        [Fact]
        public void NeitherIntervalNorWeeklyNeverRuns()
        {
            Assert.False(new Schedule().Check(created, "", "", created, out _));
        }
    }
}
