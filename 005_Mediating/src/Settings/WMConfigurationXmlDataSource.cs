/*
 * Stores two settings, the last MCC and MNC string and the language as an int, as elements under a
 * Configuration element in an XML file in the user data folder. Every getter and setter loads the
 * whole file through GetWmSettingsXml, and each setter saves it straight back, so nothing is
 * cached between calls.
 */
namespace Calvalin.Mbm.Settings
{
    using System;
    using System.Xml.Linq;
using Calvalin.Mbm;
using Calvalin.Mbm.Enums;

    public class WMConfigurationXmlDataSource
    {
        private const string CONFIG_XML_ROOT_NAME = "WMConfiguration";
        private const string CONFIG_XML_POST_NAME = "Configuration";
        private const string CONFIG_XML_LASTMCCANDMNC = "LastMNCAndMCC";
        private const string CONFIG_XML_LANGUAGE = "Language";

        private static string CONFIG_FILE_NAME = Calvalin.Mbm.MbmFramework.FileSystem.UserDataPath + "WMConfiguration.xml";
    
        public WMConfigurationXmlDataSource()
        {
            if (!System.IO.File.Exists(CONFIG_FILE_NAME))
            {
                XElement XMLTree = new XElement(CONFIG_XML_ROOT_NAME, new XElement(CONFIG_XML_POST_NAME));
                XMLTree.Save(CONFIG_FILE_NAME);
            }
        }

        public string GetLastMccAndMnc()
        {
            XElement XMLTree = GetWmSettingsXml();
            XElement post = XMLTree.Element(CONFIG_XML_POST_NAME).Element(CONFIG_XML_LASTMCCANDMNC);
            // A missing element returns an empty string, so a first run looks the same as a stored
            // empty value.
            if (post == null)
                return "";
            else
                return post.Value;
        }

        public void SetLastMccAndMnc(string mccAndmnc)
        {
            XElement XMLTree = GetWmSettingsXml();
            XElement post = XMLTree.Element(CONFIG_XML_POST_NAME).Element(CONFIG_XML_LASTMCCANDMNC);
            if (post == null) //if not found create it
                XMLTree.Element(CONFIG_XML_POST_NAME).Add(new XElement(CONFIG_XML_LASTMCCANDMNC, mccAndmnc));
            else
                post.Value = mccAndmnc;
            // Adds the element if it is missing or updates it, then saves, so the element is
            // created on first use.
            XMLTree.Save(CONFIG_FILE_NAME);
        }

        public SupportedLanguages GetLanguage()
        {
            XElement XMLTree = GetWmSettingsXml();
            XElement post = XMLTree.Element(CONFIG_XML_POST_NAME).Element(CONFIG_XML_LANGUAGE);
            if (post == null)
                return SupportedLanguages.none;
            else
                return (SupportedLanguages)Int32.Parse(post.Value);
        }

        public void SetLanguage(SupportedLanguages lang)
        {
            XElement XMLTree = GetWmSettingsXml();
            XMLTree = XElement.Load(CONFIG_FILE_NAME);
            XElement post = XMLTree.Element(CONFIG_XML_POST_NAME).Element(CONFIG_XML_LANGUAGE);
            if (post == null) //if not found create it
                XMLTree.Element(CONFIG_XML_POST_NAME).Add(new XElement(CONFIG_XML_LANGUAGE, ((int)lang).ToString()));
            else
                post.Value = ((int)lang).ToString();
            XMLTree.Save(CONFIG_FILE_NAME);
        }

        private XElement GetWmSettingsXml()
        {
            if (!System.IO.File.Exists(CONFIG_FILE_NAME))
            {
                CreateDefaultWmXml();
            }

            XElement XMLTree = null;
            // Loops until a load succeeds. Each failed parse overwrites the file with the empty
            // default tree, so corrupt settings are discarded rather than repaired.
            while (XMLTree == null)
            {
                try
                {
                    XMLTree = XElement.Load(CONFIG_FILE_NAME);
                }
                catch (Exception e)
                {
                    MbmFramework.Debug.Log(Calvalin.Mbm.Debug.Severity.Error, "The xml file was corruped: " + e.Message + " A new file with default settings is created");
                    // If the default file can't be saved, that exception leaves the loop and
                    // reaches the caller.
                    CreateDefaultWmXml();
                }
            }
            return XMLTree;
        }

        private void CreateDefaultWmXml()
        {
            XElement XMLTree = new XElement(CONFIG_XML_ROOT_NAME, new XElement(CONFIG_XML_POST_NAME));
            XMLTree.Save(CONFIG_FILE_NAME);
        }
    }
}
