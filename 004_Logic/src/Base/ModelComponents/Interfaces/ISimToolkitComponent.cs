/*
 * Describes a SIM toolkit menu: its titles, the ToolkitMenuItem list, the selected item and
 * whether a menu is available; the enum classifies unsolicited toolkit events.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;

namespace Calvalin.Mbm.ModelComponent
{
    public enum SimToolkitUnsolicitedType { Unknown, Menu, Item, Display }

    internal interface ISimToolkitComponent : IModelComponent, INotifyPropertyChanged, System.Windows.Input.ICommand, IDisposable
    {
        bool IsMenuAvailable { get; set; }
        List<ToolkitMenuItem> Menu { get; set; }
        string MenuTitle { get; set; }
        ToolkitMenuItem SelectedItem { get; set; }
        string ToolkitTitle { get; set; }
    }
}
