using System;
using System.Collections.Generic;
using System.ComponentModel;

using Severity = Calvalin.Mbm.Debug.Severity;
using String = Calvalin.Mbm.MbmFramework.Text.String;
using Calvalin.Mbm.MbmFramework;
using Calvalin.Mbm.Message;
using Calvalin.Mbm.Manage;

namespace Calvalin.Mbm.ModelComponent.Mock
{
    internal class SuplEventHandlerMock : ModelComponentBase, ISuplEventHandler
    {
        #region Properties

        #region Model Component References

        public Customization.GPSCustomization Customization
        {
            get { return MbmPresentation.Customization.Positioning; }
        }

        public GpsMessage Message
        {
            get { return MbmPresentation.MbmMessage.PositioningMessage; }
        }

        #endregion Model Component References

        private List<SuplEventObject> mHistory;
        public List<SuplEventObject> History
        {
            get { return mHistory; }
            set
            {
                mHistory = value;
                FirePropertyChanged(String.GetName(() => History));
            }
        }

        private SuplEventObject mCurrentEvent;
        public SuplEventObject CurrentEvent
        {
            get { return mCurrentEvent; }
            set
            {
                mCurrentEvent = value;
                FirePropertyChanged(String.GetName(() => CurrentEvent));
            }
        }

        private bool mHasCurrentEvent;
        public bool HasCurrentEvent
        {
            get { return mHasCurrentEvent; }
            set
            {
                mHasCurrentEvent = value;
                FirePropertyChanged(String.GetName(() => HasCurrentEvent));
            }
        }

        private bool mIsVisible;
        public bool IsVisible
        {
            get { return mIsVisible; }
            set
            {
                mIsVisible = value;
                FirePropertyChanged(String.GetName(() => IsVisible));
            }
        }

        private string mWindowTitle;
        public string WindowTitle
        {
            get { return mWindowTitle; }
            set
            {
                mWindowTitle = value;
                FirePropertyChanged(String.GetName(() => WindowTitle));
            }
        }

        #endregion

        #region Methods

        public void FinishCurrentEvent(string response)
        {
            // Mock - no action.
        }
        
        public void HandleSuplEventResponse(MbmDialogResult messageBoxResult, SuplEventObject suplEventObject)
        {
            // Mock - no action.
        }


        public void AddNewEvent(SuplEventObject newEvent)
        {
            // Mock - no action.
        }

        #endregion

        #region ModelComponentBase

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

        #endregion

        public SuplEventHandlerMock()
        {
        }
    }
}
