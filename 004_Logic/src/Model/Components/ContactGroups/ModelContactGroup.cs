/*
 * Declares contact groups held in an ObservableCollection with one selected group. Groups are
 * added one at a time and removed singly or as a list. UpdateGroup and ContactDeletedFromPhonebook
 * keep them in step with phone book posts.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Calvalin.Mbm.DataAccess;
using Calvalin.Mbm.Enums;
using Calvalin.Mbm.Framework;
using Calvalin.Mbm.Message;
using Calvalin.Mbm.ModelObject;

namespace Calvalin.Mbm.ModelComponent
{
    internal interface IContactGroups : IModelComponent
    {
        ContactGroupObject SelectedGroup { get; set; }
        ObservableCollection<ContactGroupObject> Groups { get; set; }
        
        ContactGroupObject AddGroup();
        void DeleteGroupFromList(IList items);

        void RemoveGroup(ContactGroupObject cgo);
        void UpdateGroup(PhoneBookPostObject post);
        void ContactDeletedFromPhonebook(PhoneBookPostObject post);
    }
}
