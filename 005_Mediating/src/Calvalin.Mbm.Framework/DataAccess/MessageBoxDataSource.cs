/*
 * Stores, per utility and per dialog name, whether a message box should be shown again and the
 * answer it last gave, in an XML file under the user data path. The file has a MessageBoxes root,
 * one child element per utility, and one element per dialog holding ShowAgain and Answer children.
 * The constructor and GetWmSettingsXml write a default file with empty WM, SMS and GPS utility
 * elements when none exists. Each public call loads the file again, so nothing is cached between
 * calls, and each setter saves the whole document back.
 */
using System;
using System.Xml;
using System.Xml.Linq;
using System.IO;

using Calvalin.Mbm;

namespace Calvalin.Mbm.DataAccess
{
    public class MessageBoxDataSource
    {
        #region ConstantDefinitions
        // Xml specific
        private const string CONFIG_XML_POST_WM = "WM";
        private const string CONFIG_XML_POST_SMS = "SMS";
        private const string CONFIG_XML_POST_GPS = "GPS";
        private const string CONFIG_XML_ROOT_NAME = "MessageBoxes";
        private const string CONFIG_XML_SHOWAGAIN = "ShowAgain";
        private const string CONFIG_XML_ANSWER = "Answer";

        /// <summary>
        /// The file name is appended with no separator, so the file lands inside UserDataPath only
        /// if that value already ends with one.
        /// </summary>
        private static string CONFIG_FILE_NAME = MbmFramework.FileSystem.UserDataPath + @"MessageBoxes.xml";
        #endregion

        #region Constructors

        public MessageBoxDataSource()
        {
            // Creating the file here means later reads find the root and the three default utility
            // elements.
            if (File.Exists(CONFIG_FILE_NAME) == false)
            {
                CreateDefaultWmXml();
            }
        }
        #endregion

        #region RestoreSettings
        public bool GetShowMsgBoxAgain(string utility, string msgBoxName)
        {
            XElement e = GetWmSettingsXml();
            XElement msgBox = e.Element(utility).Element(msgBoxName); 
            // A dialog with no stored entry, or one without a ShowAgain child, defaults to true,
            // so a dialog not yet recorded is shown.
            if (msgBox == null || msgBox.Element(CONFIG_XML_SHOWAGAIN) == null)
            {
                return true;
            }
             // bool.Parse accepts the "True"/"False" text that SetShowMsgBoxProperies writes with
             // bool.ToString.
             return bool.Parse(msgBox.Element(CONFIG_XML_SHOWAGAIN).Value);
        }

        public string GetMsgBoxAnswer(string utility, string msgBoxName)
        {
            XElement e = GetWmSettingsXml();
            XElement msgBox = e.Element(utility).Element(msgBoxName);
            // A dialog with no stored entry yields an empty answer rather than null.
            if (msgBox == null)
            {
                return string.Empty;
            }
            return msgBox.Element(CONFIG_XML_ANSWER).Value;
        }

        public void SetShowMsgBoxProperies(string utility, string msgBoxName, bool showMsgBoxAgain, string msgBoxAnswer)
        {
            XElement e = GetWmSettingsXml();
            e = XElement.Load(CONFIG_FILE_NAME);
            XElement msgBox = e.Element(utility).Element(msgBoxName);
            // If configuration does not exists create new, otherwise update
            if (msgBox == null)
            {
                // A first save for a dialog adds its element with both children, which the update
                // branch below then relies on.
                e.Element(utility).Add(new XElement(msgBoxName, 
                                            new XElement(CONFIG_XML_SHOWAGAIN, showMsgBoxAgain.ToString()),
                                            new XElement(CONFIG_XML_ANSWER, msgBoxAnswer)));
            }
            else
            {
                msgBox.Element(CONFIG_XML_SHOWAGAIN).Value = showMsgBoxAgain.ToString();
                msgBox.Element(CONFIG_XML_ANSWER).Value = msgBoxAnswer;
            }
            // The whole document is rewritten on every call, not only the changed element.
            e.Save(CONFIG_FILE_NAME);
        }

        public void ResetMsgBoxProperties(string utility)
        {
            XElement e = GetWmSettingsXml();
            e = XElement.Load(CONFIG_FILE_NAME);
            XElement utils = e.Element(utility);
            // Remove all stored message box settings of the utility
            if (utils != null && utils.HasElements)
            {
                utils.RemoveNodes();
                e.Save(CONFIG_FILE_NAME);
            }
        }
        #endregion

        #region Private methods
        private XElement GetWmSettingsXml()
        {
            if (File.Exists(CONFIG_FILE_NAME) == false)
            {
                CreateDefaultWmXml();
            }

            XElement e = null;
            // Each failed load replaces the file with defaults and logs the error, so the next
            // pass loads the fresh file and all stored settings are lost.
            while (e == null)
            {
                try
                {
                    e = XElement.Load(CONFIG_FILE_NAME);
                }
                catch (Exception ex)
                {
                    MbmFramework.Debug.Log(Calvalin.Mbm.Debug.Severity.Error, "The xml file was corruped: " + ex.Message + " A new file with default settings is created");
                    CreateDefaultWmXml();
                }
            }
            return e;
        }

        private void CreateDefaultWmXml()
        {
            XElement e = new XElement(CONFIG_XML_ROOT_NAME, new XElement(CONFIG_XML_POST_WM),
                                        new XElement(CONFIG_XML_POST_SMS),
                                        new XElement(CONFIG_XML_POST_GPS));
            e.Save(CONFIG_FILE_NAME);
        }
        #endregion
    }
}
