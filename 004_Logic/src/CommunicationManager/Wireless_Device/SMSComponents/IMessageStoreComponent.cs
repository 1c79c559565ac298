using System.Collections.Generic;
using Calvalin.Mbm.Enums;
using Calvalin.Mbm.Framework;
using Calvalin.Mbm.Message;
using Calvalin.Mbm.ModelObject;

namespace Calvalin.Mbm.ModelComponent
{
    internal interface IMessageStoreComponent : IModelComponent
    {        
        SmsSortOrder SortOrder { get; set; }
        /// <summary>
        /// Unlike SMSs, this list can be replaced by callers.
        /// </summary>
        List<SMSObject> FilteredMessages { get; set; } // FilteredMessages added to be able to zoom on messages in trash

        /// <summary>
        /// SMSs has no setter. The full list can only be changed through the methods below.
        /// </summary>
        List<SMSObject> SMSs { get; }

        int NbrOfNewSMS { get; set; }
        bool IsTrashFolderActive { get; set; }

        void AddSMS(SMSObject p_newSMS);

        /// <summary>
        /// The list is non-generic, so its elements arrive as object. Nothing in this signature
        /// enforces that they are SMSObject instances.
        /// </summary>
        void DeleteMultipleSMS(System.Collections.IList list, bool movedToTrash);

        /// <summary>
        /// What is returned when no message has this reference is left to the implementation.
        /// </summary>
        SMSObject Find(int messageReference);

        /// <summary>
        /// Moves a multiple sms from the trash to the related folder.
        /// </summary>
        /// <param name="list">Each element is a SMS object to be recovered</param>
        void RecoverFromTrash(System.Collections.IList list);

        /// <summary>
        /// Moves a sms from the trash to the folder it was moved from
        /// </summary>
        /// <param name="p_sms">The sms to recover from trash</param>
        void RecoverSmsFromTrash(SMSObject p_sms);

        void MoveSmsToTrash(SMSObject sms);

        void UpdateFilter(SMSGuiStatus currentFolder);

        void UpdateLists(SMSGuiTabs guiTab, SMSMessageTabs messTab);

        void UpdateSms(SMSObject sms);

        void UpdateSmsDataBasePath();
        void UpdateCounters(MBM.SMSStatus smsStatus);
        
        List<SMSObject> GetFilteredList(SMSGuiStatus sMSGuiStatus);
        void SaveVCard(SMSObject sms);        
        /// <summary>
        /// Acknowledges the specified SMS.
        /// </summary>
        /// <param name="sMSObject">The SMSObject.</param>
        void AcknowledgeSMS(SMSObject sMSObject);
    }
}
