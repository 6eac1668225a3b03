using System;
using System.Diagnostics; // PerformanceCounter
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Reflection;
using Timer = System.Windows.Forms.Timer;
// ReSharper disable ExpressionIsAlwaysNull

namespace VideoScaler
{
    /// <summary>
    /// This class handles periodic events monitor, specifically its CPU and memory
    /// progress bars.
    /// </summary>
    public class TimedEvents
    {
        private static readonly log4net.ILog LogThis = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        
        /// <summary>
        /// Reference to the ResizerForm.
        /// </summary>
        private readonly ResizerForm _form;
        /// <summary>
        /// PerformanceCounter to monitor CPU usage.
        /// </summary>
        private PerformanceCounter _cpuCounter;
        /// <summary>
        /// PerformanceCounter to monitor memory usage.
        /// </summary>
        private PerformanceCounter _memCounter;
        /// <summary>
        /// Timer to trigger periodic updates (every second).
        /// </summary>
        private readonly Timer _timer;
        /// <summary>
        /// Set once by the background task after both counters exist and have been read. It is read
        /// on the UI thread by Timer_Tick, which is why it is volatile. It guards every use of the
        /// counters.
        /// </summary>
        private volatile bool _countersReady;

        /// <summary>
        /// Initializes a new instance of the TimedEvents class.
        /// </summary>
        /// <param name="form"></param>
        public TimedEvents(ResizerForm form)
        {
            _form = form;
            
            // Create a Windows Forms Timer that ticks every second on the UI thread.
            _timer = new Timer { Interval = 1000 };
            // A Windows Forms Timer raises Tick on the UI thread, so Timer_Tick can set the
            // progress bars without Invoke.
            _timer.Tick += Timer_Tick;
        }


        /// <summary>
        /// Starts the timer to monitor performance counters.
        /// </summary>
        public void Start()
        {
            _timer.Start();
            // The timer starts first and ticks are skipped until the counters are ready.
            // Exceptions are caught inside, so the discarded task never faults unobserved.
            _ = InitializeCountersAsync(); // fire-and-forget OK if you only want progress bar updates
        }
        
        /// <summary>
        /// Stops the timer to stop monitoring performance counters.
        /// </summary>
        public void Stop()
        {
            // Only halts the timer. Calling Start again also builds both counters anew.
            _timer.Stop();
        }
        
        /// <summary>
        /// Creates and warms up two performance counters in a background task,
        /// while the UI thread continues dealing with the timer.
        /// </summary>
        private async Task InitializeCountersAsync()
        {
            try
            {
                LogThis.Debug("TimedEvents: Starting PerformanceCounter initialization.");

                // Perform CPU + Memory counter initialization outside the UI thread.
                await Task.Run(() =>
                {
                    LogThis.Debug("TimedEvents: Creating CPU PerformanceCounter.");
                    _cpuCounter = new PerformanceCounter(
                        "Processor Information",
                        "% Processor Utility",
                        "_Total");
                    LogThis.Debug("TimedEvents: CPU PerformanceCounter created.");

                    LogThis.Debug("TimedEvents: Creating Memory PerformanceCounter.");
                    _memCounter = new PerformanceCounter(
                        "Memory",
                        "% Committed Bytes In Use");
                    LogThis.Debug("TimedEvents: Memory PerformanceCounter created.");

                    // Warm ups
                    _cpuCounter.NextValue();
                    // The first NextValue of a rate counter such as processor utility returns 0.
                    // The CPU read above primes it, so the first tick shows a measured value.
                    _memCounter.NextValue();

                    // Mark as ready — no control access here
                    _countersReady = true;
                    LogThis.Debug("TimedEvents: PerformanceCounters are ready.");
                });
            }
            catch (Exception ex)
            {
                // On failure _countersReady stays false, so every tick returns early and the
                // gauges are never updated.
                LogThis.Error("TimedEvents: Unable to initialize PerformanceCounters: " + ex.Message);
            }
        }

        /// <summary>
        /// Event handler for the Tick event of the Timer.  Updates the progress bars with current performance counter values.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The event arguments.</param>
        private void Timer_Tick(object sender, EventArgs e)
        {
            // Ticks that arrive before initialization finishes, or after it failed, do nothing.
            if (!_countersReady)
                return;

            // Compute clamped values outside of control handle
            var cpuRaw = _cpuCounter.NextValue();
            var memRaw = _memCounter.NextValue();

            // Rounds first, then clamps to 0..100, since processor utility can exceed 100. For
            // example, 103.6 becomes 104 and then 100, and -0.2 becomes 0.
            var cpu = Math.Min(100, Math.Max(0, (int)Math.Round(cpuRaw)));
            var mem = Math.Min(100, Math.Max(0, (int)Math.Round(memRaw)));

            // Direct UI update
            _form.dualProgressBar.TopValue = cpu;
            _form.dualProgressBar.BottomValue = mem;
        }
    }
}
