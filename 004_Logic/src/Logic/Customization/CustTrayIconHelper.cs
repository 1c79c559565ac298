using System.ComponentModel;
using Calvalin.Mbm.Message;

namespace Calvalin.Mbm.Customization.Logic
{
    /// <summary>
    /// The items of the Wireless Manager tray icon's context menu, for the preview of the menu (TrayMenuWindow),
    /// with the texts the Wireless Manager gives them.
    /// </summary>
    internal class CustTrayIconHelper : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private WMMessage Message
        {
            get { return MbmPresentation.MbmMessage.ModemMessage; }
        }

        public string OpenText
        {
            get { return Message.ContextMenuOpenWM + " " + MbmPresentation.Customization.Modem.WMApplicationTitle; }
        }

        public string ConnectionText
        {
            get { return Message.ConnectionButtonTextConnect; }
        }

        public string RadioText
        {
            get { return Message.ContextMenuTurnOffRadio; }
        }

        public string ExitText
        {
            get { return Message.ContextMenuExitWM + " " + MbmPresentation.Customization.Modem.WMApplicationTitle; }
        }

        /// <summary>
        /// Tells the menu that all texts have changed (e.g. after a change of language).
        /// </summary>
        public void FirePropertyChanged()
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(string.Empty));
            }
        }
    }
}
