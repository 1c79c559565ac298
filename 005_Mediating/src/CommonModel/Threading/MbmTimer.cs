namespace Calvalin.Mbm.Threading
{
    /// <summary>
    /// The default ITimer: a System.Timers.Timer.
    /// </summary>
    public class MbmTimer : System.Timers.Timer, ITimer
    {
    }
}
