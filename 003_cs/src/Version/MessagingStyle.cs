/*
 * Loads a messaging resource dictionary from a URI once per instance. It exposes three named
 * styles and adds two type-keyed styles to a dictionary handed in by the base class.
 */
using System;
using System.Windows;
using Calvalin.Mbm.Theme;

namespace Calvalin.Mbm.Messaging.Style
{
    public class MessagingStyle : MbmStyleBase
    {
        private ResourceDictionary mMessagingStyle;

        public MessagingStyle()
        {
            mMessagingStyle = new ResourceDictionary();
            // Setting Source loads the dictionary from that URI, so every style lookup below reads
            // from it.
            mMessagingStyle.Source = new Uri(cMessagingUri);
        }

        public System.Windows.Style SupportButtonStyle
        {
            // Looks the style up by string key and casts it to Style.
            get { return (System.Windows.Style)mMessagingStyle["SupportButtonStyle"]; }
        }

        public System.Windows.Style SMSExpanderStyle
        {
            get { return (System.Windows.Style)mMessagingStyle["SMSExpanderStyle"]; }
        }

        public System.Windows.Style InfoTextBoxStyle
        {
            get { return (System.Windows.Style)mMessagingStyle["InfoTextBoxStyle"]; }
        }

        protected override void GetGlobalResources(ref ResourceDictionary rd)
        {
            // Keyed by control type, which WPF treats as the implicit style for every TextBlock
            // and ListBox wherever that dictionary is in scope.
            rd.Add(typeof(System.Windows.Controls.TextBlock), mMessagingStyle[typeof(System.Windows.Controls.TextBlock)]);
            rd.Add(typeof(System.Windows.Controls.ListBox), mMessagingStyle[typeof(System.Windows.Controls.ListBox)]);
        }
    }
}
