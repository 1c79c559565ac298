/*
 * Declares the component that IPositioningModel exposes as CertificatEventHandler. It holds one
 * current SUPL event with a flag saying whether there is one, plus a history list and window title
 * and visibility. New events come in through AddNewEvent, and answers come back either as a dialog
 * result paired with its event or as a plain response string.
 */
using System.Collections.Generic;
using System.Windows;
using Calvalin.Mbm.Customization;
using Calvalin.Mbm.Enums;
using Calvalin.Mbm.Framework;
using Calvalin.Mbm.Message;
using Calvalin.Mbm.ModelObject;

namespace Calvalin.Mbm.ModelComponent
{
    internal interface IDeviceCertification : IModelComponent
    {
        GpsMessage Message { get; }
        GPSCustomization Customization { get; }
        
        bool IsVisible { get; set; }
        SuplEventObject CurrentEvent { get; set; }
        string WindowTitle { get; set; }
        bool HasCurrentEvent { get; set; }

        List<SuplEventObject> History { get; set; }

        void FinishCurrentEvent(string response);
        void HandleSuplEventResponse(MbmDialogResult messageBoxResult, SuplEventObject suplEventObject);
        void AddNewEvent(SuplEventObject newEvent);
    }
}
