/*
 * Timer contract with the same members as System.Timers.Timer: set AutoReset, Interval and
 * SynchronizingObject, then Start or Stop and handle Elapsed; BeginInit and EndInit bracket
 * initialization, and Close and Dispose release the timer.
 */
using System;
using System.ComponentModel;
using System.Timers;
using ElapsedEventHandler = System.Timers.ElapsedEventHandler;

namespace Calvalin.Mbm.Threading
{
    public interface ITimer : IDisposable
    {
        /// <summary>
        /// The DefaultValue attributes here are designer metadata only and set nothing, so
        /// implementations must supply these defaults themselves.
        /// </summary>
        [DefaultValue(true)]
        [TimersDescription("TimerAutoReset")]
        [Category("Behavior")]
        bool AutoReset { get; set; }

        [DefaultValue(false)]
        [Category("Behavior")]
        [TimersDescription("TimerEnabled")]
        bool Enabled { get; set; }

        [Category("Behavior")]
        [TimersDescription("TimerInterval")]
        [DefaultValue(100)]
        double Interval { get; set; }

        [TimersDescription("TimerSynchronizingObject")]
        [Browsable(false)]
        [DefaultValue("")]
        ISynchronizeInvoke SynchronizingObject { get; set; }

        [Category("Behavior")]
        [TimersDescription("TimerIntervalElapsed")]
        event ElapsedEventHandler Elapsed;

        void BeginInit();

        void Close();

        void EndInit();

        void Start();

        void Stop();
    }
}
