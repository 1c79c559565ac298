using System.ComponentModel;
using System.Windows;
using System.Collections.ObjectModel;

using Calvalin.Mbm.Framework;
using Calvalin.Mbm.Message;

using System.Windows.Controls;



namespace Calvalin.Mbm.ModelComponent
{

    partial class ContactGroups : INotifyPropertyChanged
    {
        // method provided by Interface for LM-layer
        public ObservableCollection<ModelObject.ContactGroupObject> Groups { get; set; }

    }

}
