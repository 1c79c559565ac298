namespace Calvalin.Mbm.ModelComponent.Mock
{
  using System;

  class ActivationNotificationComponentMock : ModelComponentBase, IActivationNotificationComponent
  {
    #region IActivationNotificationComponent Members

    public void StartNotification()
    {
    }

    public void StopNotification()
    {
    }

    #endregion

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
  }
}
