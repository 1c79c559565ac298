using System;
using System.ComponentModel;
using System.Windows.Input;
using Calvalin.Mbm.Model;

namespace Calvalin.Mbm.ModelComponent
{
    /// <summary>
    /// Base of the model components. A component is the ICommand of its views: the command
    /// parameter is a verb string that HandleCommandExecute acts on.
    /// </summary>
    public abstract class ModelComponentBase : IModelComponent, INotifyPropertyChanged, ICommand, IDisposable
    {
        /// <summary>
        /// The parameter of the command being executed (HandleCommandExecute gets it as a string).
        /// </summary>
        protected object mExecuteParameter;

        public event PropertyChangedEventHandler PropertyChanged;

        public event ModelEventHandler ModelEvent;

        public event EventHandler CanExecuteChanged;

        protected bool IsInitialized { get; set; }

        public abstract void InitializeComponent();

        public abstract void Dispose();

        /// <summary>
        /// True if the component takes commands now.
        /// </summary>
        protected abstract bool mCanExecute { get; }

        /// <summary>
        /// Acts on a command verb.
        /// </summary>
        protected abstract void HandleCommandExecute(string message);

        protected void FirePropertyChanged(string name)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }

        protected void FireModelEvent(string message)
        {
            FireModelEvent(message, null);
        }

        protected void FireModelEvent(string message, object param)
        {
            ModelEventHandler handler = ModelEvent;
            if (handler != null)
            {
                handler(this, new ModelEventArgs(message, param));
            }
        }

        protected void FireCanExecuteChanged()
        {
            EventHandler handler = CanExecuteChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        #region ICommand Members

        bool ICommand.CanExecute(object parameter)
        {
            return mCanExecute;
        }

        void ICommand.Execute(object parameter)
        {
            mExecuteParameter = parameter;
            HandleCommandExecute(parameter as string);
        }

        #endregion
    }
}
