/*
 * Stands in for the activation reminder component with no behaviour. It implements the model,
 * property-change, command and disposal interfaces directly instead of through the shared base, so
 * every member is spelled out and each method body is empty.
 */
namespace Calvalin.Mbm.ModelComponent.Modem.Mock
{
  using System;
  using System.ComponentModel;
  using System.Windows.Input;
  using Calvalin.Mbm.Model;

  class ActivationReminderComponentMock : IActivationReminderComponent
  {
    #region IActivationReminderComponent Members

    public void UpdateActivationReminderData()
    {
    }

    /// <summary>
    /// Neither this event nor the other two in the class is ever raised here.
    /// </summary>
    public event ModelEventHandler ModelEvent;

    #endregion

    #region IModelComponent Members

    public void InitializeComponent()
    {
    }

    #endregion

    #region INotifyPropertyChanged Members

    public event PropertyChangedEventHandler PropertyChanged;

    #endregion

    #region ICommand Members

    public bool CanExecute(object parameter)
    {
      return true;
    }

    public event EventHandler CanExecuteChanged;

    public void Execute(object parameter)
    {
    }

    #endregion

    #region IDisposable Members

    public void Dispose()
    {
    }

    #endregion
  }
}
