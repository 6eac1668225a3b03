// Stand-in: Windows performance counters, which read 0 under Mono. Declared in the program's own
// compilation so that it stands in front of System.dll's type. It computes the two counters that
// TimedEvents reads from Linux's /proc: processor utility from /proc/stat and the committed share
// of the commit limit from /proc/meminfo.
using System.IO;
using System.Linq;

namespace System.Diagnostics
{
    public sealed class PerformanceCounter : IDisposable
    {
        private readonly string _categoryName;
        private long _lastBusy, _lastTotal;

        public PerformanceCounter(string categoryName, string counterName, string instanceName = "")
        {
            _categoryName = categoryName;
        }

        public float NextValue()
        {
            if (_categoryName == "Memory")
            {
                var info = File.ReadAllLines("/proc/meminfo")
                    .Select(l => l.Split(new[] { ':', ' ' }, StringSplitOptions.RemoveEmptyEntries))
                    .ToDictionary(p => p[0], p => double.Parse(p[1]));
                return (float)(info["Committed_AS"] * 100 / info["CommitLimit"]);
            }

            // "cpu  user nice system idle iowait irq softirq steal ...": idle and iowait are not busy.
            long[] ticks = File.ReadLines("/proc/stat").First()
                .Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)
                .Skip(1).Take(8).Select(long.Parse).ToArray();
            long total = ticks.Sum(), busy = total - ticks[3] - ticks[4];
            // Like Windows' rate counters, the first read has nothing to compare with and gives 0.
            float value = _lastTotal == 0 || total == _lastTotal ? 0 : (float)(busy - _lastBusy) * 100 / (total - _lastTotal);
            _lastBusy = busy;
            _lastTotal = total;
            return value;
        }

        public void Dispose() { }
    }
}
