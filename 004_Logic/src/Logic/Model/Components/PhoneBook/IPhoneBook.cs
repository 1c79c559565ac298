using System.Collections.Generic;
using System.ComponentModel;
using Calvalin.Mbm.DataAccess;
using Calvalin.Mbm.Enums;
using Calvalin.Mbm.Customization;
using Calvalin.Mbm.Framework;
using Calvalin.Mbm.Message;
using Calvalin.Mbm.ModelObject;
using System.Collections.ObjectModel;
using System.Collections;

namespace Calvalin.Mbm.ModelComponent
{
    internal interface IPhoneBook : IModelComponent
    {
        ICollectionView FilteredPhoneBook { get; }
        PhoneBookPostObject SelectedPhoneBookPost { get; set; }
        PhoneBookSortOrder SortOrder { get; set; }
        string SearchName { get; set; }

        int PhoneBookLength { get; }
        ObservableCollection<PhoneBookPostObject> ThePhoneBook { get; } // used by Unittest

        /// <summary>
        /// Looks a post up by a number string. What is returned when no post has that number is
        /// left to the implementation.
        /// </summary>
        PhoneBookPostObject GetPost(string nbr);

        void AddNumberToPhoneBook(string p_phoneNumber);
        /// <summary>
        /// The list is non-generic, so its elements are untyped object.
        /// </summary>
        void DeleteContactFromList(IList contacts);
        bool DeletePostFromPhoneBook(PhoneBookPostObject post);
        /// <summary>
        /// This overload deletes by an id array. Both overloads report only a single bool, so a
        /// false result does not say which id failed.
        /// </summary>
        bool DeletePostFromPhoneBook(int[] ids);


        /// <summary>
        /// Imports from phonebook.
        /// </summary>
        /// <param name="filePath">file path for phone book xml file</param>
        /// <returns>true = ok; false = something wrong, e.g. wrong file format or file not found</returns>
        bool ImportPhoneBook(string filePath);

        /// <summary>
        /// The bool result is the only failure signal; no reason is returned.
        /// </summary>
        bool SavePostToPhoneBook(PhoneBookPostObject post);            
    }
}
