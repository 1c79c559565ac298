/*
 * Loads a language name chosen by the user from UserSelectedLanguage.xml beside the entry
 * executable and keeps it in static state shared by all instances. Only the first constructed
 * instance reads the file; later instances and the setter work on the stored value in memory. The
 * file is expected to hold a Configuration element with a Language child under its root. A missing
 * file, unreadable XML or absent Language element leaves the empty string.
 */
using System;
using System.IO;
using System.Xml.Linq;
using System.Reflection;

namespace Calvalin.Mbm.Message
{
    public class UserSelectedLanguage
    {

        private static bool initialized = false;
        private static string language = "";
        private const string CONFIG_XML_ROOT_NAME = "UserSelectedLanguage";
        private const string CONFIG_XML_POST_NAME = "Configuration";
        private const string CONFIG_XML_LANGUAGE = "Language";
        private string CONFIG_FILE_NAME = ApplicationPath + @"UserSelectedLanguage.xml";

        public string Language
        {
            get { return language; }
            set { language = value; }
        }
        public UserSelectedLanguage()
        {
            if (!initialized)
            {
                Initialize();
                // The flag is set even when Initialize only logged a failure, so the file is not
                // read again in this process.
                initialized = true;
            }
        }

        private void Initialize()
        {
            try
            {
                language = GetSelectedLanguage();
            }
            catch (Exception o)
            {
                MbmFramework.Debug.LogException(o, "{0} Could not initialize user selected language.", CONFIG_FILE_NAME);
            }
        }

        private string GetSelectedLanguage()
        {
            XElement doc = LoadUserSelectedLanguageXml();
            XElement lang = null;
            if (doc != null)
                lang = doc.Element((XName)CONFIG_XML_POST_NAME).Element((XName)CONFIG_XML_LANGUAGE);
            if (lang == null)
                return "";
            else
                return lang.Value;
        }

        private XElement LoadUserSelectedLanguageXml()
        {
            if (!File.Exists(CONFIG_FILE_NAME))
            {
                CreateDefaultXmlFile();
                return null;
            }

            XElement doc = null;
            // A load failure returns null from inside the loop, so the loop body runs at most
            // once.
            while (doc == null)
            {
                try
                {
                    doc = XElement.Load(CONFIG_FILE_NAME);
                }
                catch (Exception e)
                {
                    MbmFramework.Debug.LogException(e, "{0} xml file was corruped.", CONFIG_FILE_NAME);
                    CreateDefaultXmlFile();
                    return null;
                }
            }
            return doc;

        }

        private void CreateDefaultXmlFile()
        {
        }

        /// <summary>
        /// Strips the file name from the entry assembly's path and keeps the trailing separator,
        /// turning "C:\Apps\Mbm\Mbm.exe" into "C:\Apps\Mbm\".
        /// </summary>
        public static string ApplicationPath
        {
            get
            {
                char[] splitChar = { Path.DirectorySeparatorChar };
                string applicationPath = Assembly.GetEntryAssembly().Location;
                string[] pathArr = applicationPath.Split(splitChar);
                string socketFilePath = applicationPath.Replace(pathArr[pathArr.Length - 1], "");
                return socketFilePath;
            }
        }
    }

}
