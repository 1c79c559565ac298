/*
 * Keeps contact groups in one XML file under the user data path; each group has an ID, a name and
 * an optional Posts list of contacts, and each contact has a phonebook post ID and four number
 * flags. Each public method takes the same lock and creates the file with four default groups if
 * it is missing. It then loads the whole document, works on it in memory and, for writes, saves it
 * back whole. GetGroupsOnDisk maps the XML to model objects, UpdateGroup inserts or rewrites one
 * group, and DeleteGroup removes one. Load and save failures are logged and turned into empty or
 * default results, while more than one group with the same ID throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.IO;

using System.Collections.ObjectModel;
using Calvalin.Mbm.ModelObject;

namespace Calvalin.Mbm.DataAccess
{
    /// <summary>
    /// All state is static and shared by the whole process, so every caller works on the same file
    /// through the same lock.
    /// </summary>
    public static class ContactGroupsDataSource
    {
        #region Xml Tags

        /// <summary>
        /// These names define the file format; renaming one makes existing files unreadable for
        /// that element, because lookups by the old name return null.
        /// </summary>
        private const string GROUPS_XML_ROOT_NAME = "ContactGroups";
        private const string GROUPS_XML_GROUP = "Group";
        private const string GROUPS_XML_GROUP_NAME = "GroupName";
        private const string GROUPS_XML_GROUP_ID = "GroupID";
        private const string GROUPS_XML_GROUP_POSTS = "Posts";
        private const string GROUPS_XML_POST = "Contact";
        private const string GROUPS_XML_POST_ID = "PostID";
        private const string GROUPS_XML_POST_USE_MOBILE_NUMBER = "UseMobileNumber";
        private const string GROUPS_XML_POST_USE_HOME_NUMBER = "UseHomeNumber";
        private const string GROUPS_XML_POST_USE_WORK_NUMBER = "UseWorkNumber";
        private const string GROUPS_XML_POST_USE_OTHER_NUMBER = "UseOtherNumber";

        #endregion Xml Tags

        #region Public Methods

        /// <summary>
        /// Gets all Groups stored on the settings cabinet.
        /// </summary>
        /// <returns>Collection of Groups objects present in history.</returns>
        public static ObservableCollection<ContactGroupObject> GetGroupsOnDisk()
        {
            // Checking, loading and parsing happen under the lock the writers use, so a read
            // cannot run between another method's load and save.
            lock (m_lock)
            {
                //Make sure the XML file exists
                CheckForXmlFile();

                XElement root;

                try
                {
                    // Reads the entire file at once; missing files, I/O errors and malformed XML
                    // all end up in the catch below.
                    root = XElement.Load(GROUPS_FILE_NAME);
                }
                catch (Exception e)
                {
                    MbmFramework.Debug.Log(Debug.Severity.Error, "Couldn't read Groups Database " + e.Message);
                    // The caller gets an empty collection, which looks the same as a file that
                    // holds no groups.
                    return new ObservableCollection<ContactGroupObject>();
                }

                var groups = new List<ContactGroupObject>();

                // Find all Group elements
                foreach (var elem in root.Elements(GROUPS_XML_GROUP))
                {
                    var tmpContactGroup = ModelObjectFactory.Create<ContactGroupObject>();

                    // The ID text is parsed as an int, so <GroupID>3</GroupID> gives 3, and
                    // non-numeric text makes int.Parse throw out of this method.
                    tmpContactGroup.GroupID = elem.Element(GROUPS_XML_GROUP_ID).Value != null ?
                                              int.Parse(elem.Element(GROUPS_XML_GROUP_ID).Value) : -1;
                    tmpContactGroup.Name = elem.Element(GROUPS_XML_GROUP_NAME).Value != null ?
												elem.Element(GROUPS_XML_GROUP_NAME).Value : String.Empty;						
                    
					// Contacts starts empty, so a group without a Posts element still gets a
					// non-null, empty list.
					tmpContactGroup.Contacts = new ObservableCollection<ContactGroupPost>();

                    var contactsXML = elem.Element(GROUPS_XML_GROUP_POSTS);
                    // Posts is optional; the default groups written by CheckForXmlFile have none,
                    // so they come back with no contacts.
                    if(contactsXML != null)
                    {  
                        foreach (var postXML in contactsXML.Elements(GROUPS_XML_POST))
                        {
                            var post = ModelObjectFactory.Create<ContactGroupPost>();

                            // Each contact field is read only when its element exists; a missing
                            // PostID becomes -1 and a missing flag becomes false. bool.Parse reads
                            // the "True"/"False" text that bool.ToString writes in UpdateGroup.
                            post.PhoneBookPostID = postXML.Element(GROUPS_XML_POST_ID) != null ?
                                       int.Parse(postXML.Element(GROUPS_XML_POST_ID).Value) : -1;
                            post.UseMobileNumber = postXML.Element(GROUPS_XML_POST_USE_MOBILE_NUMBER) != null ?
                                        bool.Parse(postXML.Element(GROUPS_XML_POST_USE_MOBILE_NUMBER).Value) : false;
                            post.UseHomeNumber = postXML.Element(GROUPS_XML_POST_USE_HOME_NUMBER) != null ?
                                        bool.Parse(postXML.Element(GROUPS_XML_POST_USE_HOME_NUMBER).Value) : false;
                            post.UseWorkNumber = postXML.Element(GROUPS_XML_POST_USE_WORK_NUMBER) != null ?
                                        bool.Parse(postXML.Element(GROUPS_XML_POST_USE_WORK_NUMBER).Value) : false;
                            post.UseOtherNumber = postXML.Element(GROUPS_XML_POST_USE_OTHER_NUMBER) != null ?
                                        bool.Parse(postXML.Element(GROUPS_XML_POST_USE_OTHER_NUMBER).Value) : false;

                            tmpContactGroup.Contacts.Add(post);
                        }
                    }

                    groups.Add(tmpContactGroup);
                }

                // A new collection is built on every call, so edits to it do not touch the file
                // until UpdateGroup or DeleteGroup is called.
                return new ObservableCollection<ContactGroupObject>(groups);
            }
        }

        /// <summary>
        /// Tries to insert to Group object into DataSource.
        /// </summary>
        /// <param name="p_group">object to map and insert.</param>
        /// <returns>Returns the same Group object if the insert was successful </returns>
        public static ContactGroupObject UpdateGroup(ContactGroupObject p_group)
        {
            lock (m_lock)
            {
                //Make sure the XML file exists
                CheckForXmlFile();

                XElement root;
                //	Open the xml
                try
                {
                    root = XElement.Load(GROUPS_FILE_NAME);
                }
                catch (Exception e)
                {
                    MbmFramework.Debug.Log(Debug.Severity.Error, "Couldn't read Group Database " + e.Message);
                    // On a load failure a new default object is returned in place of p_group, and
                    // p_group is left unchanged.
                    return ModelObjectFactory.Create<ContactGroupObject>();
                }

                //Fetch existing entries
                var result = from pst in root.Elements(GROUPS_XML_GROUP) where ((String)pst.Element(GROUPS_XML_GROUP_ID)).Equals(p_group.GroupID.ToString()) select pst;

                // Groups are matched by comparing their ID text with p_group.GroupID.ToString(),
                // so an ID stored as "03" would not match 3. Count() runs the query again each
                // time it is called.
                if (result.Count() == 0) //Insert new
                {
                    //Calc new unique ID and fill this information into the p_group object supplied with this method
                    //	find max value of all existing items
                    var existingSmsList = from smsItem in root.Elements(GROUPS_XML_GROUP) select smsItem;
                    // The new ID is one more than the highest existing ID, so existing IDs 1, 2,
                    // 3, 4 and 7 give 8; with no groups it is 1. The ID is written into p_group
                    // itself, so the caller's object carries it.
                    if (existingSmsList.Count() == 0)
                    {
                        p_group.GroupID = 1;
                    }
                    else
                    {
                        //	Set max+1 as new id
                        p_group.GroupID = ((from pst in root.Elements(GROUPS_XML_GROUP) select pst).Max(pst => int.Parse(pst.Element(GROUPS_XML_GROUP_ID).Value))) + 1;
                    }

                    //Construct new element
                    var newGroup = new XElement(	GROUPS_XML_GROUP,
                                                    new XElement(GROUPS_XML_GROUP_ID,   p_group.GroupID.ToString()),
                                                    new XElement(GROUPS_XML_GROUP_NAME, p_group.Name));
                        

                    // Contacts are written in their list order, and each flag is written as "True"
                    // or "False". p_group.Contacts must not be null, because the foreach would
                    // throw.
                    var newPosts = new XElement(GROUPS_XML_GROUP_POSTS);

                    foreach (var old in p_group.Contacts)
                    {
                        var newPost = new XElement(GROUPS_XML_POST,
                            new XElement(GROUPS_XML_POST_ID, old.PhoneBookPostID.ToString()),
                            new XElement(GROUPS_XML_POST_USE_MOBILE_NUMBER, old.UseMobileNumber.ToString()),
                            new XElement(GROUPS_XML_POST_USE_HOME_NUMBER, old.UseHomeNumber.ToString()),
                            new XElement(GROUPS_XML_POST_USE_WORK_NUMBER, old.UseWorkNumber.ToString()),
                            new XElement(GROUPS_XML_POST_USE_OTHER_NUMBER, old.UseOtherNumber.ToString()));

                        newPosts.Add(newPost); 
                    }

                    newGroup.Add(newPosts);

                    //Insert in Xml
                    root.Add(newGroup);
                }
                else if (result.Count() == 1) //Update the match
                {
                    foreach (var smsItem in result)
                    {
                        // RemoveAll clears the matched element's children and attributes before
                        // ID, name and a rebuilt Posts list are added. The stored contacts are
                        // therefore replaced by p_group.Contacts, not merged with them.
                        smsItem.RemoveAll();

                        smsItem.Add(new XElement(GROUPS_XML_GROUP_ID,   p_group.GroupID.ToString()),
												 new XElement(GROUPS_XML_GROUP_NAME, p_group.Name));


                        var newPosts = new XElement(GROUPS_XML_GROUP_POSTS);

                        foreach (var old in p_group.Contacts)
                        {
                            var newPost = new XElement(GROUPS_XML_POST,
                                new XElement(GROUPS_XML_POST_ID, old.PhoneBookPostID.ToString()),
                                new XElement(GROUPS_XML_POST_USE_MOBILE_NUMBER, old.UseMobileNumber.ToString()),
                                new XElement(GROUPS_XML_POST_USE_HOME_NUMBER, old.UseHomeNumber.ToString()),
                                new XElement(GROUPS_XML_POST_USE_WORK_NUMBER,old.UseWorkNumber.ToString()),
                                new XElement(GROUPS_XML_POST_USE_OTHER_NUMBER, old.UseOtherNumber.ToString()));

                            newPosts.Add(newPost); 
                        }

                        smsItem.Add(newPosts);
                    }
                }
                else
                {
                    //This should not happen, its a corrupt xml if so.
                    throw new System.SystemException("XML SMS List is corrupted");
                }

                bool saveResult = true;

                //save the xml
                try
                {
                    // The whole document overwrites the file. If the save fails, the change exists
                    // only in memory and is lost, and a default object is returned, even though
                    // p_group.GroupID may already hold a newly assigned ID.
                    root.Save(GROUPS_FILE_NAME);
                }
                catch (Exception e)
                {
                    MbmFramework.Debug.Log(Debug.Severity.Warning, e.Message);
                    saveResult = false;
                    return ModelObjectFactory.Create<ContactGroupObject>();
                }

                if (saveResult == true)
                {
                    MbmFramework.Debug.Log(Debug.Severity.Debug, "Update Group");
                }
                // On success the same p_group instance is returned; after an insert its GroupID is
                // the assigned one.
                return p_group;
            }
        }


        /// <summary>
        /// Delete a Group item from the XMLfile
        /// </summary>
        /// <param name="p_group"></param>
        public static int DeleteGroup(ContactGroupObject p_group)
        {
            // Shares the lock with the read and update paths, so a delete cannot interleave with
            // their load and save.
            lock (m_lock)
            {
                //Make sure the XML file exists
                CheckForXmlFile();

                XElement root;

                try
                {
                    root = XElement.Load(GROUPS_FILE_NAME);
                }
                catch (Exception e)
                {
                    MbmFramework.Debug.Log(Debug.Severity.Error, "Couldn't read Group Database " + e.Message);
                    // The result is 1 only when exactly one group was removed and the file was
                    // saved; a load failure, no match or a save failure all give 0.
                    return 0;
                }

                //Fetch existing entries
                var result = from pst in root.Elements(GROUPS_XML_GROUP) where ((String)pst.Element(GROUPS_XML_GROUP_ID)).Equals(p_group.GroupID.ToString()) select pst;

                if (result.Count() == 0)
                {
                    return 0;
                }
                else if (result.Count() == 1)
                {
                    foreach (var groupItem in result)
                    {
                        // Detaches the group, with its contacts, from the loaded document only;
                        // the file is unchanged until the save below.
                        groupItem.Remove();

                    }
                }
                else
                {
                    //This should not happen, its a corrupt xml if so.
                    throw new System.SystemException("XML SMS list is corrupted");
                }

                //Save the XmlFile
                try
                {
                    root.Save(GROUPS_FILE_NAME);
                }
                catch (Exception e)
                {
                    MbmFramework.Debug.Log(Debug.Severity.Warning, "Group was not deleted " + e.Message);
                    return 0;
                }

                MbmFramework.Debug.Log(Debug.Severity.Debug, "Group Deleted from notebook");

                return 1;			// true
            }
        }

        /// <summary>
        /// Creates a new XML File if it does not exist
        /// </summary>
        private static void CheckForXmlFile()
        {
            // Runs inside each public method's lock, and only when the file is absent. It writes
            // groups 1 to 4 with names from MessagingMessage and no Posts element. An exception
            // from this Save is not caught here, so it passes out of the calling public method.
            if (!File.Exists(GROUPS_FILE_NAME))
            {
                //Construct new element
                
                XElement newGroups = new XElement(GROUPS_XML_ROOT_NAME, new XElement(   GROUPS_XML_GROUP,
                                                                                        new XElement(GROUPS_XML_GROUP_ID, "1"),
                                                                                        new XElement(GROUPS_XML_GROUP_NAME, MbmPresentation.MbmMessage.MessagingMessage.GroupFriends)),
                                                                        new XElement(   GROUPS_XML_GROUP,
                                                                                        new XElement(GROUPS_XML_GROUP_ID, "2"),
                                                                                        new XElement(GROUPS_XML_GROUP_NAME, MbmPresentation.MbmMessage.MessagingMessage.GroupCollegues)),
                                                                        new XElement(   GROUPS_XML_GROUP,
                                                                                        new XElement(GROUPS_XML_GROUP_ID, "3"),
                                                                                        new XElement(GROUPS_XML_GROUP_NAME, MbmPresentation.MbmMessage.MessagingMessage.GroupFamily)),
                                                                        new XElement(   GROUPS_XML_GROUP,
                                                                                        new XElement(GROUPS_XML_GROUP_ID, "4"),
                                                                                        new XElement(GROUPS_XML_GROUP_NAME, MbmPresentation.MbmMessage.MessagingMessage.GroupOthers))
                                                    );
                //Save the XmlFile
                newGroups.Save(GROUPS_FILE_NAME);
            }
        }

        #endregion Public Methods

        #region Private Members

        /// <summary>
        /// The path is a plain concatenation, so no separator is added between UserDataPath and the
        /// file name.
        /// </summary>
        private static String GROUPS_FILE_NAME = MbmFramework.FileSystem.UserDataPath + "ContactGroups.xml";

        /// <summary>
        /// One lock object serves all three public methods; it orders access only among threads of
        /// this process.
        /// </summary>
        private static readonly object m_lock = new object();

        #endregion Private Members
    }
}
