/*
 * Handles SUPL events for display: AddNewEvent accepts an incoming SuplEventObject, CurrentEvent
 * holds the one shown in the window, and the answer arrives either as an MbmDialogResult or as a
 * response string.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using Calvalin.Mbm.Customization;
using Calvalin.Mbm.Message;
using System.Windows.Input;

namespace Calvalin.Mbm.ModelComponent
{
    internal interface ISuplEventHandler : IModelComponent, INotifyPropertyChanged, ICommand, IDisposable
    {
        GPSCustomization Customization { get; }
        GpsMessage Message { get; }
        List<SuplEventObject> History { get; set; } // Collection with handled events.
        SuplEventObject CurrentEvent { get; set; }
        bool HasCurrentEvent { get; set; } // Indication that a current event is available.
        bool IsVisible { get; set; }
        string WindowTitle { get; set; }

        void FinishCurrentEvent(string response);

        void HandleSuplEventResponse(MbmDialogResult messageBoxResult, SuplEventObject suplEventObject);

        void AddNewEvent(SuplEventObject newEvent);
    }
}
