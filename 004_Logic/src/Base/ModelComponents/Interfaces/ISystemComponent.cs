/*
 * Reports the application version, Windows 7 API use and whether the GPS and SMS utilities are
 * available, and can launch new instances of either.
 */
using System;
using System.ComponentModel;

namespace Calvalin.Mbm.ModelComponent
{
    internal interface ISystemComponent : IModelComponent, INotifyPropertyChanged, System.Windows.Input.ICommand, IDisposable
    {
        bool IsGpsUtilityAviable { get; set; }
        bool IsSmsUtilityAviable { get; set; }
        bool IsWinSevenApi { get; set; }
        string Version { get; set; }

        void OpenNewInstanceOfGPSUtility();
        void OpenNewInstanceOfSMSUtility();
    }
}
