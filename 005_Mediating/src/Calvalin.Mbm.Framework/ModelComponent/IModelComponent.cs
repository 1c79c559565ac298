using System;
using System.ComponentModel;
using System.Windows.Input;
using Calvalin.Mbm.Model;

namespace Calvalin.Mbm.ModelComponent
{
    /// <summary>
    /// A component of a model: the views bind to its properties and send it commands (verbs).
    /// </summary>
    public interface IModelComponent : INotifyPropertyChanged, ICommand, IDisposable
    {
        event ModelEventHandler ModelEvent;

        void InitializeComponent();
    }
}
