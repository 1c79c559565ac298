/*
 * Implements IDeviceCertification without any device interaction: its properties only store values
 * and raise change notifications, and every method does nothing. InitializeComponent registers no
 * callbacks, so no events are ever created. The positioning message and customization are read
 * from the presentation layer in the same way as in DeviceCertification.
 */
using System.Collections.Generic;
using Calvalin.Mbm.Debug;
using Calvalin.Mbm.Message;
using Calvalin.Mbm.Presentation;

namespace Calvalin.Mbm.ModelComponent.Mock
{
    class DeviceCertificationMock : ModelComponentBase, IDeviceCertification
    {
        public GpsMessage Message { get { return Calvalin.Mbm.MbmPresentation.MbmMessage.PositioningMessage; } }

        public Calvalin.Mbm.Customization.GPSCustomization Customization
        {
            get { return Calvalin.Mbm.MbmPresentation.Customization.Positioning; }
        }
        private bool mIsVisible;
        /// <summary>
        /// Each setter raises its notification on every assignment, even an unchanged one, using
        /// GetName over the property expression for the name.
        /// </summary>
        public bool IsVisible { get { return mIsVisible; } set { mIsVisible = value; FirePropertyChanged(MbmFramework.Text.String.GetName(() => IsVisible)); } }

        private SuplEventObject mCurrentEvent;
        public SuplEventObject CurrentEvent { get { return mCurrentEvent; } set { mCurrentEvent = value; FirePropertyChanged(MbmFramework.Text.String.GetName(() => CurrentEvent)); } }

        private string mWindowTitle;
        public string WindowTitle { get { return mWindowTitle; } set { mWindowTitle = value; FirePropertyChanged(MbmFramework.Text.String.GetName(() => WindowTitle)); } }

        private bool mHasCurrentEvent;
        public bool HasCurrentEvent { get { return mHasCurrentEvent; } set { mHasCurrentEvent = value; FirePropertyChanged(MbmFramework.Text.String.GetName(() => HasCurrentEvent)); } }

        private List<SuplEventObject> mHistory;
        /// <summary>
        /// Stores the assigned list itself rather than a copy; it stays null until something sets
        /// it.
        /// </summary>
        public List<SuplEventObject> History { get { return mHistory; } set { mHistory = value; FirePropertyChanged(MbmFramework.Text.String.GetName(() => History)); } }


        /// <summary>
        /// The event methods and the command handler are empty, so commands and responses have no
        /// effect and History never grows.
        /// </summary>
        public void FinishCurrentEvent(string response)
        {
        }

        public void HandleSuplEventResponse(MbmDialogResult messageBoxResult, SuplEventObject suplEventObject)
        {
        }

        public void AddNewEvent(SuplEventObject newEvent)
        {
        }

        protected override bool mCanExecute
        {
            get { return true; }
        }

        protected override void HandleCommandExecute(string message)
        {
        }

        public override void InitializeComponent()
        {
        }

        public override void Dispose()
        {
        }
    }
    
}
