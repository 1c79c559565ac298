/*
 * Declares the phone book store: reading, inserting, updating and deleting posts, looking up the
 * phone book name for a number, and importing, exporting and checking phone book XML files given
 * by their path.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Calvalin.Mbm.ModelObject;

namespace Calvalin.Mbm.DataAccess
{
    /// <summary>
    /// This is the public interface of the PhoneBookXmlDataSource
    /// </summary>
    public interface IPhoneBookXmlDataSource
    {
        List<PhoneBookPostObject> GetPosts();

        PhoneBookPostObject InsertPost(PhoneBookPostObject post);

        PhoneBookPostObject UpdatePost(PhoneBookPostObject p_post);

        int DeletePost(PhoneBookPostObject p_post);

        string GetPhoneBookNameFromNumber(string number);

        List<PhoneBookPostObject> ImportPhoneBook(string fileURL);

        bool ExportPhoneBook(ObservableCollection<PhoneBookPostObject> posts, string fileURL);

        bool IsXMLValid(string fileURL);
    }
}
