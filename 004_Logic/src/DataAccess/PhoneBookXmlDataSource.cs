/*
 * Keeps phone book contacts as Post elements under a PhoneBook root in an XML file in the user
 * data folder, and converts them to and from PhoneBookPostObject. Each operation reloads the whole
 * file from disk, and every change saves the whole document back, so the file path is the only
 * state shared between calls. The constructor creates an empty file when none exists, so the later
 * loads have something to read. Inserts number new posts one past the highest stored ID, while
 * updates and deletes find a post by the text of its ID element. Number lookup reads all posts and
 * lets PhoneBook pick the best match, and import/export work on separate files with a reduced set
 * of fields.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Calvalin.Mbm.ModelObject;
using System;
using Calvalin.Mbm.Debug;
using Calvalin.Mbm.ModelComponent;
using System.Collections.ObjectModel;

namespace Calvalin.Mbm.DataAccess
{
    /// <summary>
    /// Most public methods swallow their exceptions and report failure through the return value
    /// (null, 0, false or an empty string) instead of throwing, so callers must check results
    /// rather than rely on exceptions.
    /// </summary>
    public class PhoneBookXmlDataSource : IPhoneBookXmlDataSource
    {
        /// <summary>
        /// Root element name, used both when creating the file and when exporting, so exported
        /// files have the same shape as the local store.
        /// </summary>
        private const string PHONE_BOOK_XML_ROOT_NAME = "PhoneBook";
        /// <summary>
        /// Each contact is one child element with this name, and its fields are child elements
        /// named after the properties.
        /// </summary>
        private const string PHONE_BOOK_XML_POST_NAME = "Post";

        /// <summary>
        /// The file name is appended directly to UserDataPath with no separator added, so the path
        /// is only correct if UserDataPath ends with one.
        /// </summary>
        private string PHONE_BOOK_FILE_NAME = MbmFramework.FileSystem.UserDataPath + "PhoneBook.xml";

        public PhoneBookXmlDataSource()
        {
            // Only a missing file is replaced; an existing file is left as is even if it cannot be
            // parsed, in which case the later loads fail.
            if (!File.Exists(PHONE_BOOK_FILE_NAME))
            {
                XElement newPhoneBook = new XElement(PHONE_BOOK_XML_ROOT_NAME);
                newPhoneBook.Save(PHONE_BOOK_FILE_NAME);
            }
        }

        /// <summary>
        /// Returns an empty list for a file with no posts, but null if loading fails or any post is
        /// malformed; a partial list is never returned.
        /// </summary>
        public List<PhoneBookPostObject> GetPosts()
        {
            try
            {
                var PhoneBookData = XElement.Load(PHONE_BOOK_FILE_NAME);
                var PostData = from p in PhoneBookData.Elements(PHONE_BOOK_XML_POST_NAME)
                               select p;

                var posts = new List<PhoneBookPostObject>();
                foreach (var postData in PostData)
                {
                    PhoneBookPostObject postObject = ModelObjectFactory.Create<PhoneBookPostObject>();
                    // ID, Name, MobileNumber, HomeNumber and WorkNumber are required: a missing
                    // element makes Element return null, the Value access throws, and the catch
                    // below turns that into a null result.
                    postObject.ID = Int32.Parse(postData.Element("ID").Value);
                    postObject.Name = postData.Element("Name").Value;
                    postObject.MobileNumber = postData.Element("MobileNumber").Value;
                    postObject.HomeNumber = postData.Element("HomeNumber").Value;
                    postObject.WorkNumber = postData.Element("WorkNumber").Value;
                    // Optional fields written by later versions of the post layout get defaults
                    // when absent: empty strings for texts, -1 for SIM IDs and false for flags.
                    postObject.OtherNumber = postData.Element("OtherNumber") != null ? (string)postData.Element("OtherNumber") : string.Empty;
                    postObject.MobileNumberSimID = postData.Element("MobileNumberSimID") != null ? int.Parse((string)postData.Element("MobileNumberSimID")) : -1;
                    postObject.WorkNumberSimID = postData.Element("WorkNumberSimID") != null ? int.Parse((string)postData.Element("WorkNumberSimID")) : -1;
                    postObject.HomeNumberSimID = postData.Element("HomeNumberSimID") != null ? int.Parse((string)postData.Element("HomeNumberSimID")) : -1;
                    // This element name is spelled with a lowercase final d, unlike the other SIM
                    // ID elements, and every reader and writer in this class uses that exact
                    // spelling.
                    postObject.OtherNumberSimId = postData.Element("OtherNumberSimId") != null ? int.Parse((string)postData.Element("OtherNumberSimId")) : -1;
                    postObject.IsSavedOnSim = postData.Element("IsSavedOnSim") != null ? bool.Parse((string)postData.Element("IsSavedOnSim")) : false;
                    postObject.LegacyNumberFormat = postData.Element("LegacyNumberFormat") != null ? bool.Parse((string)postData.Element("LegacyNumberFormat")) : false;
                    postObject.EmailAddress = postData.Element("EmailAddress") != null ? (string)postData.Element("EmailAddress") : string.Empty;

                    posts.Add(postObject);
                }
                return posts;
            }
            catch
            { }
            return null;
        }

        /// <summary>
        /// Mutates the passed object, assigning its ID, and returns the same instance; on a failed
        /// save the ID is set to int.MinValue, and on a failed load null is returned.
        /// </summary>
        public PhoneBookPostObject InsertPost(PhoneBookPostObject post)
        {
            XElement PhoneBookData;
            XElement LastGoodState;

            try
            {
                PhoneBookData = XElement.Load(PHONE_BOOK_FILE_NAME);
                // A second, independent load keeps an untouched copy of the file so it can be
                // written back if saving the modified document fails.
                LastGoodState = XElement.Load(PHONE_BOOK_FILE_NAME);
            }
            catch(Exception e)
            {
                MbmFramework.Debug.Log(Severity.Error, "Couldn't read PhoneBookDatabase " + e.Message);
                return null;
            }
            //Select all elements

            var PostList = from p in PhoneBookData.Elements(PHONE_BOOK_XML_POST_NAME)
                            select p;

            if (PostList.Count() == 0)
            {
                post.ID = 1;//First one gets id 1
            }
            else
            {
                // New IDs are one past the current maximum, so gaps left by deletions are not
                // reused; for stored IDs 1, 4 and 2 the new post gets 5. A non-numeric or missing
                // ID throws here, outside any try, so that exception reaches the caller.
                post.ID = PostList.Max((p) => Int32.Parse(p.Element("ID").Value)) + 1;
            }


            // All fields are written, including the optional ones, so posts created here never
            // need the defaults used by the readers. Flags become "True" or "False", which
            // bool.Parse reads back.
            XElement newPost = new XElement(PHONE_BOOK_XML_POST_NAME,
                                      new XElement("ID", post.ID),
                                      new XElement("Name", post.Name),
                                      new XElement("MobileNumber", post.MobileNumber),
                                      new XElement("HomeNumber", post.HomeNumber),
                                      new XElement("WorkNumber", post.WorkNumber),
                                      new XElement("OtherNumber", post.OtherNumber),
                                      new XElement("MobileNumberSimID", post.MobileNumberSimID.ToString()),
                                      new XElement("WorkNumberSimID", post.WorkNumberSimID.ToString()),
                                      new XElement("HomeNumberSimID", post.HomeNumberSimID.ToString()),
                                      new XElement("OtherNumberSimId", post.OtherNumberSimId.ToString()),
                                      new XElement("IsSavedOnSim", post.IsSavedOnSim.ToString()),
                                      new XElement("LegacyNumberFormat", post.LegacyNumberFormat.ToString()),
                                      new XElement("EmailAddress", post.EmailAddress)
                                      );

            PhoneBookData.Add(newPost);
            bool successFull = true;
            try
            {
              PhoneBookData.Save(PHONE_BOOK_FILE_NAME);
            }
            catch(Exception e) //If we dont manage to save go back to old one
            {
              // The restore is best effort; if it also fails, that error is ignored and only the
              // original save error is logged.
              try
              {
                LastGoodState.Save(PHONE_BOOK_FILE_NAME);
              }
              catch
              { }
              MbmFramework.Debug.Log(Severity.Critical, e.Message + " Name = " + post.Name + ", nr =  " + post.MobileNumber);
              successFull = false;
              // int.MinValue is the failure marker, because the caller still gets the post object
              // back rather than null.
              post.ID = int.MinValue;
            }

            if (successFull)
            {
                MbmFramework.Debug.Log(Severity.Info, "Post Saved to notebook");
            }
            
            return post;
        }

        /// <summary>
        /// Writes the fields of p_post onto the stored post with the same ID, or inserts it if no
        /// such post exists. Returns null on any failure.
        /// </summary>
        public PhoneBookPostObject UpdatePost(PhoneBookPostObject p_post)
        {
            try
            {
                var PhoneBookData = XElement.Load(PHONE_BOOK_FILE_NAME);

                var PostToUpdate = from p in PhoneBookData.Elements(PHONE_BOOK_XML_POST_NAME)
                                   where ((string)p.Element("ID")).Equals(p_post.ID.ToString())
                                   select p;

                if (PostToUpdate.Count() == 0)
                {
                    // An unknown ID is treated as a new contact, and InsertPost overwrites
                    // p_post.ID with a freshly assigned one, so the returned ID can differ from
                    // the one passed in.
                    return InsertPost(p_post);
                }
                else if (PostToUpdate.Count() != 1)
                {
                    // More than one post with the same ID is treated as a corrupt file; the
                    // exception is caught below and the method returns null without saving.
                    throw new SystemException("XML PhoneBook is corrupted");
                }

                // After the checks above this loop runs exactly once.
                foreach (var post in PostToUpdate)
                {
                    post.Element("ID").Value = p_post.ID.ToString();
                    // Setting XElement.Value to null throws, so a null Name or number makes the
                    // update return null, whereas InsertPost would store an empty element for the
                    // same value.
                    post.Element("Name").Value = p_post.Name;
                    post.Element("MobileNumber").Value = p_post.MobileNumber;
                    post.Element("HomeNumber").Value = p_post.HomeNumber;
                    post.Element("WorkNumber").Value = p_post.WorkNumber;
                    // Optional elements missing from older posts are added, so after an update
                    // every post carries the full field set that InsertPost writes.
                    if (post.Element("OtherNumber") != null)
                    {
                        post.Element("OtherNumber").Value = p_post.OtherNumber;
                    }
                    else 
                    { 
                        post.Add(new XElement("OtherNumber", p_post.OtherNumber));
                    }
                    if (post.Element("MobileNumberSimID") != null)
                    {
                        post.Element("MobileNumberSimID").Value = p_post.MobileNumberSimID.ToString();
                    }
                    else 
                    { 
                        post.Add(new XElement("MobileNumberSimID", p_post.MobileNumberSimID.ToString()));
                    }
                    if (post.Element("WorkNumberSimID") != null)
                    {
                        post.Element("WorkNumberSimID").Value = p_post.WorkNumberSimID.ToString();
                    }
                    else 
                    { 
                        post.Add(new XElement("WorkNumberSimID", p_post.WorkNumberSimID.ToString()));
                    }
                    if (post.Element("HomeNumberSimID") != null)
                    {
                        post.Element("HomeNumberSimID").Value = p_post.HomeNumberSimID.ToString();
                    }
                    else
                    {
                        post.Add(new XElement("HomeNumberSimID", p_post.HomeNumberSimID.ToString()));
                    }
                    if (post.Element("OtherNumberSimId") != null)
                    {
                        post.Element("OtherNumberSimId").Value = p_post.OtherNumberSimId.ToString();
                    }
                    else
                    {
                        post.Add(new XElement("OtherNumberSimId", p_post.OtherNumberSimId.ToString()));
                    }
                    if (post.Element("IsSavedOnSim") != null)
                    {
                        post.Element("IsSavedOnSim").Value = p_post.IsSavedOnSim.ToString();
                    }
                    else
                    {
                        post.Add(new XElement("IsSavedOnSim", p_post.IsSavedOnSim.ToString()));
                    }
                    if (post.Element("LegacyNumberFormat") != null)
                    {
                        post.Element("LegacyNumberFormat").Value = p_post.LegacyNumberFormat.ToString();
                    }
                    else
                    {
                        post.Add(new XElement("LegacyNumberFormat", p_post.LegacyNumberFormat.ToString()));
                    }
                    if (post.Element("EmailAddress") != null)
                    {
                        post.Element("EmailAddress").Value = p_post.EmailAddress;
                    }
                    else
                    {
                        post.Add(new XElement("EmailAddress", p_post.EmailAddress));
                    }
                    
                }
                // Nothing reaches disk until this single save, so a failure partway through the
                // field updates leaves the file unchanged.
                PhoneBookData.Save(PHONE_BOOK_FILE_NAME);

                return p_post;
            }
            catch
            {
               
            }
            return null;
        }

        /// <summary>
        /// Returns the number of posts removed: 1 on success and 0 when the ID is not found, IDs
        /// are duplicated, or loading or saving fails.
        /// </summary>
        public int DeletePost(PhoneBookPostObject p_post)
        {
            try
            {
                XElement PhoneBookData = XElement.Load(PHONE_BOOK_FILE_NAME);

                var PostToDelete = from p in PhoneBookData.Elements(PHONE_BOOK_XML_POST_NAME)
                                   where ((string)p.Element("ID")).Equals(p_post.ID.ToString())
                                   select p;

                // ID matching works the same way as in UpdatePost, by comparing the ID element
                // text with the ID's string form.
                if (PostToDelete.Count() == 0)
                {
                    return 0;
                }
                else if (PostToDelete.Count() != 1)
                {
                    throw new SystemException("XML PhoneBook is corrupted");
                }

                foreach (var post in PostToDelete)
                {
                    post.Remove();
                }
                PhoneBookData.Save(PHONE_BOOK_FILE_NAME);

                return 1;
            }
            catch
            {
              
            }
            return 0;
        }

        /// <summary>
        /// Returns an empty string if the file cannot be loaded, the contact's name if a stored
        /// number matches, and otherwise the number itself so the caller always has something to
        /// display.
        /// </summary>
        public string GetPhoneBookNameFromNumber(string number)
        {
            XElement PhoneBookData;
            try
            {
                PhoneBookData = XElement.Load(PHONE_BOOK_FILE_NAME);
            }
            catch (Exception e)
            {
                MbmFramework.Debug.LogException(e, "Could not load PhoneBook.xml. Number: {0}", number);
                return "";
            }


            var PostData = from p in PhoneBookData.Elements(PHONE_BOOK_XML_POST_NAME)
                           select p;

            var posts = new List<PhoneBookPostObject>();
            // Unlike GetPosts this parsing is not inside a try, so a malformed post throws out of
            // this method to the caller.
            foreach (var postData in PostData)
            {
                PhoneBookPostObject postObject = ModelObjectFactory.Create<PhoneBookPostObject>();
                postObject.ID = Int32.Parse(postData.Element("ID").Value);
                postObject.Name = postData.Element("Name").Value;
                postObject.MobileNumber = postData.Element("MobileNumber").Value;
                postObject.HomeNumber = postData.Element("HomeNumber").Value;
                postObject.WorkNumber = postData.Element("WorkNumber").Value;
                postObject.OtherNumber = postData.Element("OtherNumber") != null ? (string)postData.Element("OtherNumber") : string.Empty;
                postObject.MobileNumberSimID = postData.Element("MobileNumberSimID") != null ? int.Parse((string)postData.Element("MobileNumberSimID")) : -1;
                postObject.WorkNumberSimID = postData.Element("WorkNumberSimID") != null ? int.Parse((string)postData.Element("WorkNumberSimID")) : -1;
                postObject.HomeNumberSimID = postData.Element("HomeNumberSimID") != null ? int.Parse((string)postData.Element("HomeNumberSimID")) : -1;
                postObject.OtherNumberSimId = postData.Element("OtherNumberSimId") != null ? int.Parse((string)postData.Element("OtherNumberSimId")) : -1;
                postObject.IsSavedOnSim = postData.Element("IsSavedOnSim") != null ? bool.Parse((string)postData.Element("IsSavedOnSim")) : false;
                postObject.LegacyNumberFormat = postData.Element("LegacyNumberFormat") != null ? bool.Parse((string)postData.Element("LegacyNumberFormat")) : false;
                postObject.EmailAddress = postData.Element("EmailAddress") != null ? (string)postData.Element("EmailAddress") : string.Empty;
                
                posts.Add(postObject);
            }

            // An empty phone book cannot match anything, so the input number is returned
            // unchanged.
            if (posts.Count() == 0)
            {
                return number;
            }
            else
            {
                // Candidates are keyed by the stored number text, so when two contacts store the
                // same number only the first one read is kept; for post A with mobile "123" and
                // post B with work "123", only A is a candidate.
                var validNumbers = new Dictionary<string, PhoneBookPostObject>();

                foreach (var post in posts)
                {
                    // Each of the four numbers of a post is tested on its own, so one contact can
                    // add several entries if more than one of its numbers matches.
                    if (PhoneBook.IsNbrsMatching(number, post.MobileNumber) &&
                        !validNumbers.ContainsKey(post.MobileNumber))
                        validNumbers.Add(post.MobileNumber, post);
                    if (PhoneBook.IsNbrsMatching(number, post.WorkNumber) &&
                        !validNumbers.ContainsKey(post.WorkNumber))
                        validNumbers.Add(post.WorkNumber, post);
                    if (PhoneBook.IsNbrsMatching(number, post.HomeNumber) &&
                        !validNumbers.ContainsKey(post.HomeNumber))
                        validNumbers.Add(post.HomeNumber, post);
                    if (PhoneBook.IsNbrsMatching(number, post.OtherNumber) &&
                        !validNumbers.ContainsKey(post.OtherNumber))
                        validNumbers.Add(post.OtherNumber, post);
                }

                if (validNumbers.Count > 0)
                {
                    // BestMatch chooses among the candidate numbers; if it returns null the input
                    // number is shown as a fallback.
                    var bestPost = PhoneBook.BestMatch(number, validNumbers);
                    if (bestPost != null)
                        return bestPost.Name;
                    else
                        return number;
                }
                else
                {
                   return number;
                }
            }
        }

        /// <summary>
        /// Null-safe check of one XML element's value against a number, returning false when the
        /// element is absent. The stored value is passed first here, the reverse of the argument
        /// order used above.
        /// </summary>
        static bool isNumberMatching(XElement x, string number)
        {
            if (x == null)
                return false;
            return PhoneBook.IsNbrsMatching(x.Value, number);
        }


        #region Import & Export contacts

        /// <summary>
        /// Reads a PhoneBook-shaped file from any location. SIM IDs and IsSavedOnSim are not read
        /// from the file, and IDs are taken as stored. Returns null on any failure.
        /// </summary>
        public List<PhoneBookPostObject> ImportPhoneBook(string fileURL)
        {
            try
            {
                var PhoneBookData = XElement.Load(fileURL);
                var PostData = from p in PhoneBookData.Elements(PHONE_BOOK_XML_POST_NAME)
                               select p;

                var posts = new List<PhoneBookPostObject>();
                foreach (var postData in PostData)
                {
                    PhoneBookPostObject postObject = ModelObjectFactory.Create<PhoneBookPostObject>();
                    // The same required elements as in GetPosts apply; a file missing one of them
                    // makes the whole import return null.
                    postObject.ID = Int32.Parse(postData.Element("ID").Value);
                    postObject.Name = postData.Element("Name").Value;
                    postObject.MobileNumber = postData.Element("MobileNumber").Value;
                    postObject.HomeNumber = postData.Element("HomeNumber").Value;
                    postObject.WorkNumber = postData.Element("WorkNumber").Value;
                    postObject.OtherNumber = postData.Element("OtherNumber") != null ? (string)postData.Element("OtherNumber") : string.Empty;
                    postObject.LegacyNumberFormat = postData.Element("LegacyNumberFormat") != null ? bool.Parse((string)postData.Element("LegacyNumberFormat")) : false;
                    postObject.EmailAddress = postData.Element("EmailAddress") != null ? (string)postData.Element("EmailAddress") : string.Empty;

                    posts.Add(postObject);
                }
                return posts;
            }
            catch
            { }
            return null;
        }

        /// <summary>
        /// Writes the given posts to fileURL as a PhoneBook document, returning false if building
        /// or saving fails.
        /// </summary>
        public bool ExportPhoneBook(ObservableCollection<PhoneBookPostObject> posts, string fileURL)
        {
            try
            {
                XElement fileNode = new XElement(PHONE_BOOK_XML_ROOT_NAME);

                // IDs are renumbered by position starting at 0, so three posts are written with
                // IDs 0, 1 and 2 whatever their stored IDs are.
                int i = 0;
                foreach (var post in posts)
                {
                    // Only the fields that ImportPhoneBook reads are exported; SIM-related fields
                    // are left out.
                    XElement newPost = new XElement(PHONE_BOOK_XML_POST_NAME,
                                 new XElement("ID", i),
                                 new XElement("Name", post.Name),
                                 new XElement("MobileNumber", post.MobileNumber),
                                 new XElement("HomeNumber", post.HomeNumber),
                                 new XElement("WorkNumber", post.WorkNumber),
                                 new XElement("OtherNumber", post.OtherNumber),
                                 new XElement("LegacyNumberFormat", post.LegacyNumberFormat),
                                 new XElement("EmailAddress", post.EmailAddress)
                                 );
                    i++;

                    fileNode.Add(newPost);

                }
                // The document is built in memory first and saved once, so a failure while
                // building writes nothing to the target file.
                fileNode.Save(fileURL);
                return true;
            }
            catch
            { }
            return false;
        }

        /// <summary>
        /// Only checks that the file loads as well-formed XML; it does not check the root name or
        /// that posts have the required elements, so ImportPhoneBook can still return null for a
        /// file that passes.
        /// </summary>
        public bool IsXMLValid(string fileURL)
        {
            try
            {
                var PhoneBookData = XElement.Load(fileURL);
                return true;
            }
            catch
            { 
            }
            return false;
        }
        #endregion

    }
}
