/*
 * Loads the language resources embedded in the assembly and turns resource keys into display
 * strings for the WMMessage properties. One lazily created instance uses the default
 * customization, and construction and every UpdateLanguage call rebuild the reader from the
 * current culture name.
 */
using System;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Text;
using System.Windows.Controls;
using Calvalin.Mbm.Enums;

namespace Calvalin.Mbm.Message
{
    public partial class WMMessage : Message
    {
        private ResourceReader mAppReader;
        private ResourceReader mAppFallbackReader;
        private static WMMessage m_instance;

        protected WMMessage(Customizations customization)
            : base(customization)
        {
            UpdateResourceReader();
        }

        internal static WMMessage Instance()
        {
            if (m_instance == null)
            {
                m_instance = new WMMessage(Customizations.Default);
            }
            return m_instance;
        }

        private void UpdateResourceReader()
        {
            // For example, culture name de gives
            // Calvalin.Mbm.Message.LanguageWM.WMLangde.resources, and if no such resource exists
            // the English reader is used.
            string resourceFile = "Calvalin.Mbm.Message.LanguageWM.WMLang" + m_cultureInfo.Name + ".resources";
            Assembly myAssembly = Assembly.GetExecutingAssembly();
            Stream s = myAssembly.GetManifestResourceStream(resourceFile);

            if (s != null)
            {
                mAppReader = new ResourceReader(s);
            }
            else
            {
                mAppReader = GetFallbackReader();
            }
        }

        private ResourceReader GetFallbackReader()
        {
            // Opened once and kept, so later fallbacks reuse one English reader.
            if (mAppFallbackReader == null)
            {
                string resourceFile = "Calvalin.Mbm.Message.LanguageWM.WMLangen.resources";
                Assembly myAssembly = Assembly.GetExecutingAssembly();
                Stream s = myAssembly.GetManifestResourceStream(resourceFile);
                mAppFallbackReader = new ResourceReader(s);
            }
            return mAppFallbackReader;
        }

        private string getMessage(string name)
        {
            string guard = ((char)1).ToString();
            try
            {
                string valueType;
                byte[] valueData;
                mAppReader.GetResourceData(name, out valueType, out valueData);
                // Skips the first stored byte and strips every char 1. Empty data makes the count
                // negative, so the call throws and English is tried.
                return Encoding.UTF8.GetString(valueData, 1, valueData.Length - 1).Replace(guard, "");
            }
            catch { }

            try
            {
                string valueType;
                byte[] valueData;
                GetFallbackReader().GetResourceData(name, out valueType, out valueData);
                return Encoding.UTF8.GetString(valueData, 1, valueData.Length - 1).Replace(guard, "");
            }
            catch { }

            // Return the error message
            return "No Message " + mNoMessageCounter++;
        }

        /// <summary>
        /// Rebuilds the reader so later property reads use the newly set culture.
        /// </summary>
        protected override void UpdateLanguage()
        {
            UpdateResourceReader();
        }
    }
}
