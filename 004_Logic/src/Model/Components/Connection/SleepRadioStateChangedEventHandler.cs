namespace Calvalin.Mbm.Modem
{
    /// <summary>
    /// Handler of IConnectionConfiguration.SleepRadioStateChanged: whether the radio stays on in sleep.
    /// </summary>
    public delegate void SleepRadioStateChangedEventHandler(bool isSleepRadioStateOn);
}
