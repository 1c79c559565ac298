using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Input;

namespace Calvalin.Mbm.ModelObject
{
    /// <summary>
    /// Base of the model objects. An object is the ICommand of its views: the command parameter
    /// is a verb string that HandleCommandExecute acts on. BeginEdit keeps the state of the
    /// object, CancelEdit puts it back and EndEdit keeps the changes.
    /// </summary>
    public abstract class ModelObjectBase : IModelObject, INotifyPropertyChanged, ICommand
    {
        private object mEditCopy = null;

        public event PropertyChangedEventHandler PropertyChanged;

        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// True if the object takes commands now.
        /// </summary>
        protected virtual bool mCanExecute
        {
            get { return true; }
        }

        /// <summary>
        /// Acts on a command verb.
        /// </summary>
        protected virtual void HandleCommandExecute(string message)
        {
        }

        protected void FirePropertyChanged(string name)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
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

        #region Edit

        /// <summary>
        /// Keeps the current state of the object.
        /// </summary>
        public void BeginEdit()
        {
            mEditCopy = MemberwiseClone();
        }

        /// <summary>
        /// Puts back the state kept by BeginEdit.
        /// </summary>
        public void CancelEdit()
        {
            if (mEditCopy == null)
            {
                return;
            }

            for (Type type = GetType(); type != typeof(ModelObjectBase); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    field.SetValue(this, field.GetValue(mEditCopy));
                }
            }
            mEditCopy = null;

            FirePropertyChanged(string.Empty);
        }

        /// <summary>
        /// Keeps the changes made since BeginEdit.
        /// </summary>
        public void EndEdit()
        {
            mEditCopy = null;
        }

        #endregion

        #region ICommand Members

        bool ICommand.CanExecute(object parameter)
        {
            return mCanExecute;
        }

        void ICommand.Execute(object parameter)
        {
            HandleCommandExecute(parameter as string);
        }

        #endregion
    }
}
