using System.ComponentModel;
using System.Windows;
using System.Collections.ObjectModel;

using Calvalin.Mbm.Framework;
using Calvalin.Mbm.Windows;
using Calvalin.Mbm.Message;
using Calvalin.Mbm.MbmPresentation;
using Calvalin.Mbm.MbmFramework;

using System.Windows.Controls;



namespace Calvalin.Mbm.ModelComponent
{
    using _KernelEnum = Calvalin.Mbm.FrameworkEnum;

    partial class ContactGroups : INotifyPropertyChanged
    {
        // method provided by Interface for LM-layer
        public ObservableCollection<ModelObject.ContactGroupObject> Groups { get; set; }

    }

}
