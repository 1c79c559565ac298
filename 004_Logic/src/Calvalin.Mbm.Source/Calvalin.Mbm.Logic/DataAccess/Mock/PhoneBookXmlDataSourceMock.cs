using System.Collections.Generic;
using System.Linq;
using Calvalin.Mbm.ModelObject;
using System.Collections.ObjectModel;


namespace Calvalin.Mbm.DataAccess.Mock {
    /// <summary>
    /// PhoneBook XmlDataSource Mock.
    /// </summary>
    public class PhoneBookXmlDataSourceMock : IPhoneBookXmlDataSource {

        /// <summary>
        /// Deletes the post.
        /// </summary>
        /// <param name="p_post">The p_post.</param>
        /// <returns></returns>
        public int DeletePost(PhoneBookPostObject p_post) {
            // Returns 0 without removing anything.
            return 0;
        }

        /// <summary>
        /// Exports the phone book.
        /// </summary>
        /// <param name="posts">The posts.</param>
        /// <param name="fileURL">The file URL.</param>
        /// <returns></returns>
        public bool ExportPhoneBook(ObservableCollection<PhoneBookPostObject> posts, string fileURL) {
            // Always reports failure. No file is written.
            return false;
        }

        /// <summary>
        /// Method to check if a specific file is valid or not.
        /// </summary>
        /// <param name="fileURL">Entire path to the file.</param>
        /// <returns>
        /// 	<c>true</c> if [is XML valid] [the specified file URL]; otherwise, <c>false</c>.
        /// </returns>
        public bool IsXMLValid(string fileURL) {
            // Every file is reported as invalid, whatever the path.
            return false;
        }

        /// <summary>
        /// Gets the name of phone book from number.
        /// </summary>
        /// <param name="number">The number.</param>
        /// <returns></returns>
        public string GetPhoneBookNameFromNumber(string number) {
            // Returns an empty string for every number, meaning no phone book name is found.
            return "";
        }

        /// <summary>
        /// Gets the posts.
        /// </summary>
        /// <returns>Returns a list of PhoneBookPosts.</returns>
        public List<PhoneBookPostObject> GetPosts() {
            // Returns a new empty list on each call. Posts passed to InsertPost never show up
            // here.
            return new List<PhoneBookPostObject>();
        }

        /// <summary>
        /// Imports the phone book.
        /// </summary>
        /// <param name="fileURL">The file URL.</param>
        /// <returns></returns>
        public List<PhoneBookPostObject> ImportPhoneBook(string fileURL) {
            // The file is not read. The result is always empty.
            return new List<PhoneBookPostObject>();
        }

        /// <summary>
        /// Inserts the post.
        /// </summary>
        /// <param name="post">The post.</param>
        /// <returns></returns>
        public PhoneBookPostObject InsertPost(PhoneBookPostObject post) {
            // Returns a new default object, not the argument, so fields set on post are not echoed
            // back.
            return new PhoneBookPostObject();
        }

        /// <summary>
        /// Updates the post.
        /// </summary>
        /// <param name="p_post">The p_post.</param>
        /// <returns></returns>
        public PhoneBookPostObject UpdatePost(PhoneBookPostObject p_post) {
            // As with InsertPost, returns a new default object rather than p_post.
            return new PhoneBookPostObject();
        }
    }
}
