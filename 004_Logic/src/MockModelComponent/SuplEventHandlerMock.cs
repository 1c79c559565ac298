/*
 * Stands in for the SUPL event handler. Its properties only store a value and raise a change
 * notification, and its methods accept their arguments and do nothing. No event is queued, shown
 * or finished here, so History, CurrentEvent, HasCurrentEvent, IsVisible and WindowTitle change
 * only when a caller assigns them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using Severity = Calvalin.Mbm.Debug.Severity;
using Calvalin.Mbm.Message;

namespace Calvalin.Mbm.ModelComponent.Mock
{
    internal class SuplEventHandlerMock : ModelComponentBase, ISuplEventHandler
    {
        #region Properties

        #region Model Component References

        /// <summary>
        /// Both references are read through on each access, so they reflect whatever the
        /// presentation layer currently holds.
        /// </summary>
        public Calvalin.Mbm.Customization.GPSCustomization Customization
        {
            get { return MbmPresentation.Customization.Positioning; }
        }

        public GpsMessage Message
        {
            get { return MbmPresentation.MbmMessage.PositioningMessage; }
        }

        #endregion Model Component References

        /// <summary>
        /// This starts null and AddNewEvent never fills it, so readers must handle a null list
        /// until a caller sets History.
        /// </summary>
        private List<SuplEventObject> mHistory;
        public List<SuplEventObject> History
        {
            get { return mHistory; }
            set
            {
                mHistory = value;
                FirePropertyChanged(MbmFramework.Text.String.GetName(() => History));
            }
        }

        private SuplEventObject mCurrentEvent;
        public SuplEventObject CurrentEvent
        {
            get { return mCurrentEvent; }
            set
            {
                mCurrentEvent = value;
                FirePropertyChanged(MbmFramework.Text.String.GetName(() => CurrentEvent));
            }
        }

        private bool mHasCurrentEvent;
        public bool HasCurrentEvent
        {
            get { return mHasCurrentEvent; }
            set
            {
                mHasCurrentEvent = value;
                FirePropertyChanged(MbmFramework.Text.String.GetName(() => HasCurrentEvent));
            }
        }

        private bool mIsVisible;
        public bool IsVisible
        {
            get { return mIsVisible; }
            set
            {
                mIsVisible = value;
                FirePropertyChanged(MbmFramework.Text.String.GetName(() => IsVisible));
            }
        }

        private string mWindowTitle;
        public string WindowTitle
        {
            get { return mWindowTitle; }
            set
            {
                mWindowTitle = value;
                FirePropertyChanged(MbmFramework.Text.String.GetName(() => WindowTitle));
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// FinishCurrentEvent, HandleSuplEventResponse and AddNewEvent ignore their arguments and
        /// leave every property unchanged.
        /// </summary>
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

        /// <summary>
        /// Commands are always reported as executable, while HandleCommandExecute ignores every
        /// message it is given.
        /// </summary>
        protected override bool mCanExecute
        {
            get { return true; }
        }
        protected override void HandleCommandExecute(string message)
        {
        }

        /// <summary>
        /// Initialization and disposal have nothing to set up or release, since this class holds no
        /// event subscriptions or external resources.
        /// </summary>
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
