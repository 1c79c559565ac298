/*
 * Lets callers switch SMS arrival notification on or off, query that state, and ask whether any
 * SMS is still unacknowledged.
 */
using System;
using System.ComponentModel;

namespace Calvalin.Mbm.ModelComponent
{
    internal interface ISmsNotificationComponent : IModelComponent, INotifyPropertyChanged, System.Windows.Input.ICommand, IDisposable
    {
        bool IsEnabled();
        bool HasUnacknowledgedSMS();

        void Disable();
        void Enable();
    }
}
