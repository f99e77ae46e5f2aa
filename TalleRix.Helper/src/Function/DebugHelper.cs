/*
 * Records tick timestamps on one shared instance reached through ClassBase.Instance, where
 * LogStart sets both fields to now, Log advances LastTime and LogEnd zeroes both.
 */
using TalleRix.Base;
using System;

namespace TalleRix.Helper.Function
{
    public class DebugHelper : ClassBase<DebugHelper>
    {
        public long StartTime = 0;
        public long LastTime = 0;
        public void LogStart()
        {
            StartTime = DateTime.Now.Ticks;
            LastTime = StartTime;
        }

        public void Log(string sTag)
        {
            LastTime = DateTime.Now.Ticks;
        }

        public void LogEnd()
        {
            LastTime = 0;
            StartTime = 0;
        }
    }
}
