/*
 * A text box that rolls back any edit that leaves its text unmatched by a regular expression. The
 * pattern is either set directly or looked up from a RegExpressionSelection, and a rejected edit
 * is undone by removing the inserted characters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Controls;

namespace Calvalin.Mbm.Controls
{
    using Calvalin.Mbm.Text;

    public class RegExTextBox : TextBox
    {
        private string regularExpression;

        public string RegularExpression
        {
            get { return regularExpression; }
            set { regularExpression = value; }
        }

        private RegExpressionSelection selectedRegExpression;

        public RegExpressionSelection SelectedRegExpression
        {
            get { return selectedRegExpression; }
            set 
            { 
                selectedRegExpression = value;
                // Setting a selection replaces RegularExpression at once, except for NoSelection,
                // which keeps the current pattern.
                this.InitRegEx();
            }
        }


        private MbmRegularExpressions regEx = MbmFramework.Text.RegularExpressions;

        private void InitRegEx()
        {
            if (selectedRegExpression != RegExpressionSelection.NoSelection)
                regularExpression = regEx.GetSelectedRegularExpression(selectedRegExpression);
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);

            // With a null or empty pattern every edit is accepted. For example, with pattern
            // ^[0-9]*$, typing a after 12 gives 12a, which fails, so the one character added at
            // offset 2 is removed and the caret moves to the end.
            if (regularExpression != null && regularExpression != "" && !ValidateText(this.Text))
            {
                String str = Text.Remove(e.Changes.First().Offset, e.Changes.First().AddedLength);
                this.Text = str;
                this.SelectionStart = this.Text.Length;
            }
        }


        private bool ValidateText(string text)
        {
            bool ok = true;
            Regex regx = new Regex(regularExpression);
            if (!regx.IsMatch(text))
            {
                ok = false;
            }

            return ok;
        }
    }
}
