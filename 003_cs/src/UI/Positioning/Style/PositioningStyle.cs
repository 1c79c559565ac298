using System;
using System.Windows;
using System.Windows.Controls;
using Calvalin.Mbm.Theme;

namespace Calvalin.Mbm.Positioning.Style
{
    /// <summary>
    /// Provides the positioning styles.
    /// </summary>
    public class PositioningStyle : MbmStyleBase
    {
        #region Fields

        /// <summary>
        /// The positioning style dictionary.
        /// </summary>
        ResourceDictionary mPositioningStyle;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public PositioningStyle()
        {
            mPositioningStyle = new ResourceDictionary();
            mPositioningStyle.Source = new Uri(cPositioningUri);
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// Add styles used for MBM default controls.
        /// </summary>
        /// <param name="rd">Resource dictionary.</param>
        protected override void GetGlobalResources(ref ResourceDictionary rd)
        {
            rd.Add(typeof(TextBlock), mPositioningStyle[typeof(TextBlock)]);
            rd.Add(typeof(ListBox), mPositioningStyle[typeof(ListBox)]);
        }

        #endregion
    }
}
