using Calvalin.Mbm.Theme;
using System;
using System.Windows;
using System.Windows.Controls;

namespace Calvalin.Mbm.Modem.Style
{
    /// <summary>
    /// Provides the modem styles.
    /// </summary>
    public class ModemStyle : MbmStyleBase
    {
        #region Fields

        /// <summary>
        /// The modem style dictionary.
        /// </summary>
        ResourceDictionary mModemStyle;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public ModemStyle()
        {
            // Setting Source loads the markup at once, so a bad cModemUri throws here, in the
            // constructor.
            mModemStyle = new ResourceDictionary();
            mModemStyle.Source = new Uri(cModemUri);
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Returns the support button style.
        /// </summary>
        public System.Windows.Style SupportButtonStyle
        {
            // Returns null when the dictionary has no such key; the cast lets null through.
            get { return (System.Windows.Style)mModemStyle["SupportButtonStyle"]; }
        }

        /// <summary>
        /// Returns the info text box style.
        /// </summary>
        public System.Windows.Style InfoTextBoxStyle
        {
            get { return (System.Windows.Style)mModemStyle["InfoTextBoxStyle"]; }
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// Add styles used for MBM default controls.
        /// </summary>
        /// <param name="rd">Resource dictionary.</param>
        protected override void GetGlobalResources(ref ResourceDictionary rd)
        {
            // Keyed by type, these styles apply to every TextBlock and ListBox in scope; Add
            // throws if rd already holds the key.
            rd.Add(typeof(TextBlock), mModemStyle[typeof(TextBlock)]);
            rd.Add(typeof(ListBox), mModemStyle[typeof(ListBox)]);
        }

        #endregion

    }
}
