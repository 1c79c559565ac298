/*
 * Stands in for the connection component by keeping connection state, IPv4 and IPv6 addresses and
 * DNS servers as bindable fields that change only when a caller assigns them. Statistics and
 * configuration are not held here; they are requested from ModelComponentFactory on each read.
 * Toggling the connection, command handling, initialization and disposal do nothing.
 */
namespace Calvalin.Mbm.ModelComponent.Mock
{
  using System;

  class ConnectionComponentMock : ModelComponentBase, IConnectionComponent
  {
    #region IConnectionComponent Members

    protected override bool mCanExecute
    {
      get { return true; }
    }

    protected override void HandleCommandExecute (string message)
    {
    }

    #region IModelComponent Members

    public override void InitializeComponent()
    {
    }

    #endregion

    #region IDisposable Members

    public override void Dispose()
    {
    }

    #endregion

    #endregion

    private Boolean mConnected;
    /// <summary>
    /// Holds the enum's default value until ConnectionState is assigned.
    /// </summary>
    private Calvalin.MBM.ConnectionState mConnectionState;
    private string mNetworkDNS1;
    private string mNetworkDNS2;
    private string mNetworkIP;
    private string iPv6NetworkIP;
    private string iPv6NetworkDNS1;
    private string iPv6NetworkDNS2;

    /// <summary>
    /// Asks the factory on every access, so whether callers get the same object each time depends
    /// on the factory.
    /// </summary>
    public IConnectionStatistics Statistics
    {
      get { return ModelComponentFactory.GetInstance<IConnectionStatistics>(); }
    }

    public IConnectionConfiguration Config
    {
      get { return ModelComponentFactory.GetInstance<IConnectionConfiguration>(); }
    }

    /// <summary>
    /// The setters notify unconditionally, so assigning the current value still refreshes bindings.
    /// </summary>
    public Boolean Connected
    {
      get { return mConnected; }
      set { mConnected = value; FirePropertyChanged("Connected"); }
    }

    public Calvalin.MBM.ConnectionState ConnectionState
    {
      get { return mConnectionState; }
      set { mConnectionState = value; FirePropertyChanged("ConnectionState"); }
    }

    public string NetworkDNS1
    {
      get { return mNetworkDNS1; }
      set { mNetworkDNS1 = value; FirePropertyChanged("NetworkDNS1"); }
    }

    public string NetworkDNS2
    {
      get { return mNetworkDNS2; }
      set { mNetworkDNS2 = value; FirePropertyChanged("NetworkDNS2"); }
    }

    public string NetworkIP
    {
      get { return mNetworkIP; }
      set { mNetworkIP = value; FirePropertyChanged("NetworkIP"); }
    }

    public string IPv6NetworkIP
    {
      get {   return iPv6NetworkIP; }
      set { iPv6NetworkIP = value; FirePropertyChanged("IPv6NetworkIP"); }
    }

    public string IPv6NetworkDNS1
    {
      get { return iPv6NetworkDNS1; }
      set { iPv6NetworkDNS1 = value; FirePropertyChanged("IPv6NetworkDNS1"); }
    }

    public string IPv6NetworkDNS2
    {
      get { return iPv6NetworkDNS2; }
      set { iPv6NetworkDNS2 = value; FirePropertyChanged("IPv6NetworkDNS2"); }
    }

    /// <summary>
    /// Does nothing, so Connected and ConnectionState keep whatever was last assigned.
    /// </summary>
    public void ToggleConnection()
    {
    }
  }
}
