/*
 * Builds up timestamped log lines in one shared StringBuilder on the singleton. After each append,
 * the whole buffer is written again to log\log.txt through Functions.WriteTextAsync, so each save
 * writes everything logged so far.
 */
using TalleRix.Base;
using System;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace TalleRix.Helper.Function
{
    public class LogHelper : ClassBase<LogHelper>
    {
        public StringBuilder builder = new StringBuilder();
        public void LogStart()
        {
            // Ticks are 100-nanosecond units, so dividing by 10000 gives milliseconds.
            builder.Append(string.Format("LogStart：{0}\r\n", DateTime.Now.Ticks / 10000));
            // The returned task is not awaited, so this returns before the write finishes.
            SaveLog();
        }

        public void Log(string tag, string log)
        {
            builder.Append(string.Format("{0}：{1} - {2}\r\n",tag, DateTime.Now.Ticks / 10000, log));
            SaveLog();
        }

        public void LogEnd()
        {
            builder.Append(string.Format("LogEnd：{0}\r\n", DateTime.Now.Ticks / 10000));
            SaveLog();
        }
        public async Task<string> ReadLog()
        {
            return await Functions.ReadTextAsync("log\\", "log.txt");
        }
        public Task<bool> SaveLog()
        {
            return Functions.WriteTextAsync("log\\", "log.txt", builder.ToString());
        }

    }
}
