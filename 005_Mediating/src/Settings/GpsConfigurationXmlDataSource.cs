/*
 * Keeps a flat set of GPS string settings in an XML file in the user data folder, stored as child
 * elements of a Configuration element inside a GpsConfiguration root. The constructor creates an
 * empty file when none exists. ReadConfiguration turns the children into a dictionary from element
 * name to text, and WriteConfiguration replaces them all.
 */
namespace Calvalin.Mbm.Settings
{
    using System;
    using System.Xml.Linq;

    public class GpsConfigurationXmlDataSource
    {
        private const string CONFIG_XML_ROOT_NAME = "GpsConfiguration";
        private const string CONFIG_XML_POST_NAME = "Configuration";

        private static string CONFIG_FILE_NAME = MbmFramework.FileSystem.UserDataPath + "GpsConfiguration.xml";

        public GpsConfigurationXmlDataSource()
        {
            if (!System.IO.File.Exists(CONFIG_FILE_NAME))
            {
                XElement XMLTree = new XElement(CONFIG_XML_ROOT_NAME, new XElement(CONFIG_XML_POST_NAME));
                XMLTree.Save(CONFIG_FILE_NAME);
            }
        }

        public System.Collections.Generic.Dictionary<string, string> ReadConfiguration()
        {
            try
            {
                XElement XMLTree = XElement.Load(CONFIG_FILE_NAME);
                System.Collections.Generic.Dictionary<string, string> result = new System.Collections.Generic.Dictionary<string, string>();
                // Dictionary.Add throws on a repeated element name. That failure, or any other,
                // such as a missing file, makes the method return null rather than an empty
                // dictionary.
                foreach (XElement el in XMLTree.Element(CONFIG_XML_POST_NAME).Elements())
                {
                    result.Add(el.Name.LocalName, el.Value);
                }
                return result;
            }
            catch
            {
                return null;
            }
        }

        public void WriteConfiguration(System.Collections.Generic.Dictionary<string,string> values)
        {
            XElement XMLTree = null;
            try
            {
                XMLTree = XElement.Load(CONFIG_FILE_NAME);
            }
            catch (Exception)
            {
                XMLTree = new XElement(CONFIG_XML_ROOT_NAME, new XElement(CONFIG_XML_POST_NAME));
            }
            XElement post = XMLTree.Element(CONFIG_XML_POST_NAME);
            // RemoveAll drops every existing setting, so keys left out of values are deleted. For
            // example, {Port: COM3} is saved as <Port>COM3</Port>, and each key must be a valid
            // XML element name.
            post.RemoveAll();
            foreach (var key in values.Keys)
            {
                post.Add(new XElement(key,values[key]));
            }
            XMLTree.Save(CONFIG_FILE_NAME);
        }
    }
}
