/*
 * A TextBox that can reject edits that fail a regular expression. It keeps a read-only HasText
 * flag in step with its text, offers an InfoText watermark string for its style, and lets code
 * move the caret through CursorPosition. The pattern is either set straight into RegularExpression
 * or looked up from the shared MbmFramework.Text.RegularExpressions when SelectedRegExpression is
 * set. After each change the whole text is tested, and an edit that makes it fail is removed
 * again.
 */
using System.Windows;
using System.Windows.Controls;
using System.Text.RegularExpressions;
using Calvalin.Mbm.Text;
using System.Linq;

namespace Calvalin.Mbm.Controls
{
    public class InfoTextBox : TextBox
    {
        private string regularExpression;

        /// <summary>
        /// A value set here takes effect at the next text change. An empty or null value turns
        /// filtering off.
        /// </summary>
        public string RegularExpression
        {
            get { return regularExpression; }
            set{ regularExpression = value;}
        }

        /// <summary>
        /// Shared lookup that maps a RegExpressionSelection to its pattern string.
        /// </summary>
        private MbmRegularExpressions regEx = MbmFramework.Text.RegularExpressions;
        private RegExpressionSelection selectedRegExpression;

        public RegExpressionSelection SelectedRegExpression
        {
            get { return selectedRegExpression; }
            set 
            { 
                selectedRegExpression = value;
                InitRegEx();
            }
        }

        /// <summary>
        /// Selecting None keeps whatever pattern is already set rather than clearing it.
        /// </summary>
        private void InitRegEx()
        {
            if (selectedRegExpression != RegExpressionSelection.None)
            {
                regularExpression = regEx.GetSelectedRegularExpression(selectedRegExpression);
            }
        }

        #region Dependency properties
        public static readonly DependencyProperty InfoTextProperty = DependencyProperty.Register(
            "InfoText",
            typeof(string),
            typeof(InfoTextBox),
            new UIPropertyMetadata(string.Empty));

        /// <summary>
        /// Read-only property; only code holding this key, which here means this class, writes it.
        /// </summary>
        public static readonly DependencyPropertyKey HasTextPropertyKey = DependencyProperty.RegisterReadOnly(
            "HasText",
            typeof(bool),
            typeof(InfoTextBox),
            new UIPropertyMetadata(false));

        public static readonly DependencyProperty HasTextProperty = HasTextPropertyKey.DependencyProperty;

        public static readonly new DependencyProperty CursorPositionProperty =
            DependencyProperty.Register("CursorPosition",
            typeof(int),
            typeof(InfoTextBox),
            new UIPropertyMetadata(new PropertyChangedCallback(OnCursorPositionChanged)));
        #endregion

        #region Construction
        static InfoTextBox()
        {
            // Points the default style lookup at this type.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(InfoTextBox), new FrameworkPropertyMetadata(typeof(InfoTextBox)));
            // Hooks every text change so that HasText is refreshed.
            TextProperty.OverrideMetadata(typeof(InfoTextBox), new FrameworkPropertyMetadata(TextPropertyChanged));
        }

        private static void TextPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            InfoTextBox searchTextBox = sender as InfoTextBox;

            bool isNotEmpty = searchTextBox.Text.Length > 0;

            // Writes only when the flag actually flips between empty and non-empty.
            if (isNotEmpty != searchTextBox.HasText)
            {
                searchTextBox.SetValue(HasTextPropertyKey, isNotEmpty);
            }
        }
        #endregion

        /// <summary>
        /// Sets and gets the InfoText property, which provides the watermark for the textbox
        /// </summary>
        public string InfoText
        {
            get { return (string)GetValue(InfoTextProperty); }
            set { SetValue(InfoTextProperty, value); }
        }

        //Determines whether the textbox has text in it
        public bool HasText
        {
            get { return (bool)GetValue(HasTextProperty); }
        }

        /// <summary>
        /// Property for getting and setting the cursor position
        /// </summary>
        public new int CursorPosition
        {
            get { return (int)GetValue(CursorPositionProperty); }
            set { SetValue(CursorPositionProperty, value); }
        }

        #region PropertyHandeling
        /// <summary>
        /// Callback for the cursorposition property that moves the cursor to a given position
        /// </summary>
        /// <param name="dp"></param>
        /// <param name="e"></param>
        private static void OnCursorPositionChanged(DependencyObject dp, DependencyPropertyChangedEventArgs e)
        {
            // cast to an InfoTextBox object
            InfoTextBox target = dp as InfoTextBox;
            // Moves the caret to the new index. Only the property-to-caret direction is handled,
            // and setting the same value again raises no change.
            target.SelectionStart = (int)e.NewValue;
        }
        #endregion

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            // Filtering applies only when a pattern is set.
            if (!string.IsNullOrEmpty(regularExpression) && regularExpression != "")
            {
                if (!ValidateText(this.Text))
                {
                    //Fix ab00095
                    string text = this.Text.Remove(e.Changes.First().Offset, e.Changes.First().AddedLength);
                    // The text added by the first change has just been cut out; for example,
                    // typing 'a' into '12' at offset 2 leaves '12'. Writing Text raises this
                    // method again, which re-tests the shortened text.
                    this.Text = text;
                    // The caret goes to the end, wherever the rejected input was.
                    this.SelectionStart = this.Text.Length;
                }
            }
        }

        private bool ValidateText(string text)
        {
            bool isValid = true;
            // Builds a new Regex on every call. IsMatch succeeds when the pattern matches anywhere
            // in the text unless the pattern is anchored.
            Regex regex = new Regex(regularExpression);
            if (!regex.IsMatch(text))
            {
                // Regular expression not ok, remove last added text
                isValid = false;
            }
            return isValid;
        }
    }
}
