using System.Collections.Generic;
using Calvalin.Mbm.Debug;
using Calvalin.Mbm.Message;
using Calvalin.Mbm.Presentation;
using Calvalin.Mbm.MbmFramework;
using Calvalin.Mbm.MbmFramework.Text;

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
        public bool IsVisible { get { return mIsVisible; } set { mIsVisible = value; FirePropertyChanged(String.GetName(() => IsVisible)); } }

        private SuplEventObject mCurrentEvent;
        public SuplEventObject CurrentEvent { get { return mCurrentEvent; } set { mCurrentEvent = value; FirePropertyChanged(String.GetName(() => CurrentEvent)); } }

        private string mWindowTitle;
        public string WindowTitle { get { return mWindowTitle; } set { mWindowTitle = value; FirePropertyChanged(String.GetName(() => WindowTitle)); } }

        private bool mHasCurrentEvent;
        public bool HasCurrentEvent { get { return mHasCurrentEvent; } set { mHasCurrentEvent = value; FirePropertyChanged(String.GetName(() => HasCurrentEvent)); } }

        private List<SuplEventObject> mHistory;
        public List<SuplEventObject> History { get { return mHistory; } set { mHistory = value; FirePropertyChanged(String.GetName(() => History)); } }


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
