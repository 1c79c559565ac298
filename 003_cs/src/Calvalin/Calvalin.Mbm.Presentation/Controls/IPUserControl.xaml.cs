/*
 * Edits an IPv4 address as four text boxes, one per dotted block, and keeps them in sync with a
 * two-way bindable IPAddress string. A box's TextChanged feeds UpdateIPAddress, which sets
 * IPAddress. Its change callback splits the string and writes the blocks back through
 * UpdateTextBoxes, and pasting a full address takes the same callback path. Keystrokes are
 * filtered so each block stays empty or an integer from 0 to 255, and focus moves between boxes by
 * their numeric Tag.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Calvalin.Mbm.Controls
{
    /// <summary>
    /// Interaction logic for IPUserControl.xaml
    /// </summary>
    public partial class IPUserControl
    {
        /// <summary>
        /// Two-way by default, so a binding receives typed edits without setting Mode, while the
        /// callback pushes values set from outside into the boxes.
        /// </summary>
        public static readonly DependencyProperty IPAddressProperty =
            DependencyProperty.Register("IPAddress", typeof(string), typeof(IPUserControl),
            new FrameworkPropertyMetadata { BindsTwoWayByDefault = true, PropertyChangedCallback = OnIPAddressChanged });

        private enum Move
        {
            Right,
            Left,
        }

        /// <summary>
        /// Identifies which box changed: One to Four map to indexes 0 to 3 of the dotted string.
        /// </summary>
        private enum IPBlock
        {
            One,
            Two,
            Three,
            Four
        }

        public IPUserControl()
        {
            InitializeComponent();
        }

        private static void OnIPAddressChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            // A null value leaves the boxes showing their previous text.
            if (e.NewValue == null)
            {
                return; // no new value
            }

            // Update IPUserControl to display IP number
            string newValue = e.NewValue.ToString();
            string[] blocks = newValue.Split('.');

            // A string without exactly four dot-separated parts, such as "10.0.1", is ignored and
            // the boxes keep their text.
            if (blocks.Count() == 4)
            {
                IPUserControl ipControl = sender as IPUserControl;
                ipControl.UpdateTextBoxes(blocks);
            }
        }

        public string IPAddress
        {
            get { return (string)GetValue(IPAddressProperty); }
            set { SetValue(IPAddressProperty, value); }
        }

        #region Event handler

        private void textBox1_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBoxChanged((TextBox)sender, IPBlock.One, e);
        }

        private void textBox2_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBoxChanged((TextBox)sender, IPBlock.Two, e);
        }

        private void textBox3_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBoxChanged((TextBox)sender, IPBlock.Three, e);
        }

        private void textBox4_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBoxChanged((TextBox)sender, IPBlock.Four, e);
        }

        /// <summary>
        /// All four boxes share this handler. Valid or empty text is merged into IPAddress. Any
        /// other text is replaced, which raises TextChanged again so that the nested call stores
        /// the corrected value.
        /// </summary>
        private void TextBoxChanged(TextBox sender, IPBlock ipBlock, TextChangedEventArgs e)
        {
            string txtChanged = sender.Text;

            if (IsValid(txtChanged) || txtChanged == "")
            {
                IPAddress = UpdateIPAddress(txtChanged, ipBlock);
            }
            else // if exceeding range then set value to 255, otherwise to 0
            {
                int numInput;
                // For example, "300" parses above 255 and becomes "255", while "01" or non-digit
                // text becomes "0".
                if (int.TryParse(txtChanged, out numInput) && numInput > 255)
                {
                    sender.Text = "255";
                }
                else
                {
                    sender.Text = "0";
                }
            }

            // A full three-character block moves focus to the next box, and in the fourth box
            // MoveFocus does nothing for Right.
            if (sender.Text.Length == 3)
            {
                MoveFocus(sender, Move.Right);
            }
        }

        /// <summary>
        /// Builds the text the box would hold after this input, with any selection replaced, and
        /// cancels the input when that text is not a valid block. For example, "25" with the caret
        /// at the end plus a typed "6" gives "256", which is blocked.
        /// </summary>
        private void textBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            TextBox txt = sender as TextBox;
            int ind = txt.SelectionStart;
            string result = txt.Text;
            if (txt.SelectionLength > 0)
            {
                result = result.Remove(ind, txt.SelectionLength);
            }
            result = result.Insert(ind, e.Text);

            // isValid() checks whether input string results in a valid block
            if (IsValid(result))
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Setting Handled to true stops the TextBox from processing the key. Every case not caught
        /// below reaches the last line and keeps the default behaviour.
        /// </summary>
        private void textBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // removed space
            if (e.Key == Key.Space)
            {
                e.Handled = true;
                return;
            }
            // Check whether a user press left or right arrow
            else if (e.Key == Key.Left || e.Key == Key.Right)
            {
                TextBox curBox = sender as TextBox;
                // An arrow key moves to a neighbouring box only when pressed at the edge of the
                // text; inside the text it falls through to normal caret movement.
                int currentPos = curBox.SelectionStart;

                // textBox 1, 2 and 3
                if (currentPos == curBox.Text.Length && e.Key == Key.Right)
                {
                    // Move to next textbox based on tag number on IP textbox
                    MoveFocus(curBox, Move.Right);
                    e.Handled = true;
                    return;
                }
                else if (currentPos == 0 && e.Key == Key.Left)
                {
                    // Move to previous textbox based on tag number on IP textbox
                    MoveFocus(curBox, Move.Left);
                    e.Handled = true;
                    return;
                }
            }
            // handle paste event
            else if (e.Key == Key.V && Keyboard.Modifiers == ModifierKeys.Control)
            {
                // A full dotted address fills all four boxes; otherwise a lone valid block goes
                // into this box only. The single-block check uses untrimmed text, so " 12" is
                // rejected while a padded dotted address is accepted.
                if (Clipboard.ContainsText())
                {
                    string txtTxt = Clipboard.GetText();
                    bool isIpaddress = TryPasteIPAddress(txtTxt);

                    //paste textPasteBox into single ipContextBox (non dotted ip)
                    if (!isIpaddress && IsValid(txtTxt))
                    {
                        (sender as TextBox).Text = txtTxt;
                    }
                }
                // The default paste is suppressed in every case, so clipboard text that matches
                // neither form is dropped.
                e.Handled = true;
                return;
            }

            e.Handled = false;
        }

        private void menuItem_Click_PasteIPAddress(object sender, RoutedEventArgs e)
        {
            if (Clipboard.ContainsText())
            {
                TryPasteIPAddress(Clipboard.GetText());
            }
        }

        /// <summary>
        /// Only a complete address with four valid blocks is copied, so a partial one such as
        /// "192.168.." is not.
        /// </summary>
        private void menuItem_Click_CopyIPAddress(object sender, RoutedEventArgs e)
        {
            if (IsValidIPAddress(IPAddress))
            {
                Clipboard.SetText(IPAddress);
            }
        }

        private void textBox_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            TextBox curBox = e.Source as TextBox;

            // Items are addressed by index. The first is enabled only when IPAddress is a full
            // valid address, and the second only when the trimmed clipboard text is one, so the
            // menu's item order must match these checks.
            if (curBox != null && curBox.ContextMenu != null &&
                curBox.ContextMenu.Items.Count >= 2)
            {
                (curBox.ContextMenu.Items[0] as MenuItem).IsEnabled = IsValidIPAddress(IPAddress);
                (curBox.ContextMenu.Items[1] as MenuItem).IsEnabled = Clipboard.ContainsText() &&
                    IsValidIPAddress(Clipboard.GetText().Trim());
            }
        }

        #endregion

        private string UpdateIPAddress(string newText, IPBlock block)
        {
            // IPAddress is one whole string
            string currentAdd = IPAddress ?? "...";
            string[] blocks = currentAdd.Split('.');

            // if current address has not four blocks start from "..."
            if (blocks.Count() != 4)
            {
                currentAdd = "...";
                blocks = currentAdd.Split('.');
            }

            // replace any changed blocks
            switch (block)
            {
                case IPBlock.One:
                    blocks[0] = newText;
                    break;
                case IPBlock.Two:
                    blocks[1] = newText;
                    break;
                case IPBlock.Three:
                    blocks[2] = newText;
                    break;
                case IPBlock.Four:
                    blocks[3] = newText;
                    break;
            }

            // Generate IP address
            string newAddress = "";
            for (int x = 0; x < blocks.Count(); x++)
            {
                newAddress += blocks[x];
                if (x < 3) newAddress += ".";
            }

            return newAddress;
        }

        private void UpdateTextBoxes(string[] blocks)
        {
            if (blocks.Count() == 4 && blocks.All(p => IsValid(p) || p == ""))
            {
                // 192.168.0.square1 --> will set square1value into square1 textbox
                if (textBox1.Text != blocks[0]) textBox1.Text = blocks[0];
                if (textBox2.Text != blocks[1]) textBox2.Text = blocks[1];
                if (textBox3.Text != blocks[2]) textBox3.Text = blocks[2];
                if (textBox4.Text != blocks[3]) textBox4.Text = blocks[3];
            }
        }

        // Regex to user form 0 to 255
        // ^                     # Start of string
        //   (                   # Start of group
        //    [1-9]?[0-9]        # One or two digits (more restrictive)
        //    |1[0-9][0-9]      # Three numbers starting with 1
        //    |2[0-4][0-9]      # Three numbers starting with 2x
        //    |25[0-5]          # Three numbers starting with 25x
        //  )                   # End of group
        //$                     # End of string

        // Validate new text input
        private bool IsValid(string text)
        {
            // Accepts one block from 0 to 255 without leading zeros. "0", "99" and "255" match,
            // while "256", "007" and "" do not, which is why callers allow empty text separately.
            string ipRegex = "^([1-9]?[0-9]|1[0-9][0-9]|2[0-4][0-9]|25[0-5])$"; // value between 0-255
            return Regex.IsMatch(text, ipRegex);
        }

        private bool IsValidIPAddress(string txtChanged)
        {
            if (txtChanged == null)
            {
                return false;
            }

            string[] blocks = txtChanged.Split('.');
            return blocks.Count() == 4 && IsValid(blocks[0]) && IsValid(blocks[1])
                && IsValid(blocks[2]) && IsValid(blocks[3]);
        }

        private void MoveFocus(TextBox txtBox, Move direction)
        {
            int tag;
            // Each box's Tag must hold its position from 1 to 4. A non-numeric Tag leaves focus
            // unchanged, and Right from box 4 or Left from box 1 does nothing.
            if (int.TryParse(txtBox.Tag.ToString(), out tag))
            {
                switch (tag)
                {
                    case 1:
                        if (direction == Move.Right) textBox2.Focus();
                        break;
                    case 2:
                        if (direction == Move.Right) textBox3.Focus();
                        else textBox1.Focus();
                        break;
                    case 3:
                        if (direction == Move.Right) textBox4.Focus();
                        else textBox2.Focus();
                        break;
                    case 4:
                        if (direction == Move.Left) textBox3.Focus();
                        break;
                }
            }
        }

        private bool TryPasteIPAddress(string pasteTxt)
        {
            // Surrounding whitespace and line breaks are trimmed before validating. Setting
            // IPAddress then fills all four boxes through the change callback.
            pasteTxt = pasteTxt.Trim();
            // Paste string - case IP address
            if (IsValidIPAddress(pasteTxt))
            {
                IPAddress = pasteTxt;
                return true;
            }

            return false;
        }
    }
}
