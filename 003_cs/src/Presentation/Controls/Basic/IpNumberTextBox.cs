/*
 * A TextBox that holds an IPv4 address in a fixed 15-character layout. The layout has four
 * 3-character blocks starting at 0, 4, 8 and 12, separated by dots, each with its digits on the
 * left and padded with trailing spaces. Every value written to Text passes the coerce callback,
 * which repacks it into that layout or falls back to the blank template. Typing, Delete,
 * Backspace, Space and Right arrow are intercepted in the preview handlers. Each edit builds a new
 * string by inserting or removing a character, stripping spaces and re-padding the blocks, and the
 * caret is then placed by block arithmetic.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Calvalin.Mbm.Controls
{
    public class IpNumberTextbox : TextBox
    {
        /// <summary>
        /// Starting ip address.For default it gives Ip address in this format
        /// example: "   .   .   .   ".At the method OnCoerceTextValueCallback,
        /// the default ip address is updated with the given ip address.
        /// </summary>
        private const string cIpAddressStyle = "   .   .   .   ";

        static IpNumberTextbox()
        {  
            // Coercing Text means that every write, whether from markup, a binding or the key
            // handlers, is normalized into the block layout.
            TextProperty.OverrideMetadata(typeof(IpNumberTextbox), new FrameworkPropertyMetadata { CoerceValueCallback = OnCoerceTextValueCallback });
        }

        /// <summary>
        /// Callback for the coerce value
        /// </summary>
        /// <param name="d">Type of DependencyObject</param>
        /// <param name="o">object</param>
        /// <returns>Updated ip address if it is valid.
        /// Otherwise returns default</returns>
        private static object OnCoerceTextValueCallback(DependencyObject d, object o)
        {
            // Null and non-string values become empty, and empty repacks to the blank template.
            String text = o as String;
            if (text == null)
            {
                text = "";
            }

            text = ValidateAtStartUp(text);
            return text;
        }

        /// <summary>
        /// Check initial value in inizialcomponent
        /// </summary>
        /// <param name="oldIpAddress">IP address that should be validated.</param>
        /// <returns>Updated ip address if it is valid.
        /// Otherwise returns default</returns>
        private static string ValidateAtStartUp(string oldIpAddress)
        {
            string[] ipSplitted = oldIpAddress.Replace(" ", "").Split('.');
            String newIpAddress = "";
            int j = 0;
            bool ok = true;
            foreach (var stringNumb in ipSplitted)
            {
                // A part longer than three characters rejects the whole value.
                if (stringNumb.Length > 3)
                {
                    ok = false;
                    break;
                }
                else
                {
                    String tempStr = stringNumb;
                    while (tempStr.Length < 3)
                    {
                        tempStr = tempStr + " ";
                    }
                    newIpAddress = newIpAddress + tempStr;
                    // Dots go only between the first four parts, so the result is 15 characters
                    // when there are exactly four.
                    if (j < 3)
                    {
                        newIpAddress = newIpAddress + ".";
                    }
                }
                j++;
            }
            // Any number of parts other than four, such as in '10.0.0', gives the blank template.
            if (ipSplitted.Length != 4)
            {
                ok = false;
            }

            if (ok && IsValid(newIpAddress))
            {
                return newIpAddress;
            }
            else
            {
                return cIpAddressStyle;
            }

        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            base.OnPreviewKeyDown(e);
            int position = SelectionStart;
            try{
                if (e.Key == Key.Delete)
                {
                    if (position < this.Text.Length)
                    {
                        // Only a digit under the caret is deleted. On a dot or a padding space
                        // Delete does nothing, yet it is still marked handled so the default
                        // deletion never runs.
                        if (!(this.Text[position].Equals('.')) && !(this.Text[position].Equals(' ')))
                        {
                            string newIpAddress = DeleteDigit(position, true);
                            // The postfix decrement passes the unchanged position, so the caret
                            // stays in place while the block's following digits move left into it.
                            RefreshTextDelete(newIpAddress,position--);
                        }
                    }
                    e.Handled = true;
                }
                else if (e.Key == Key.Space)
                {
                    // Spaces are swallowed because the layout uses them as padding.
                    e.Handled = true;
                }
                else if (e.Key == Key.Back)
                {
                    if (position > 0)
                    {
                        // Backspace removes the digit before the caret. On a dot or space it only
                        // steps the caret left, which lets it cross into the previous block.
                        if (!(this.Text[position - 1].Equals('.')) && !(this.Text[position - 1].Equals(' ')))
                        {
                            string newIpAddress = DeleteDigit(position, false);
                            // RefreshText places the caret after the block's remaining digits. For
                            // example, backspacing in '123' at caret 2 leaves '13 ' with the caret
                            // at 2.
                            RefreshText(newIpAddress, position--);
                        }
                        else if (this.Text[position - 1].Equals('.') || this.Text[position - 1].Equals(' '))
                        {
                            SelectionStart = --position;
                        }
                    }
                    e.Handled = true;
                }
                else if (e.Key == Key.Right)
                {
                    // In block four Right moves one character. Elsewhere it jumps from a space or
                    // dot to the start of the next block, and from a digit it moves one character.
                    IPBlock block = GetCurrentBlock(position);
                    if (block == IPBlock.Four)
                    {
                        if (position < this.Text.Length)
                        {
                            SelectionStart = ++position;
                        }

                    }
                    else
                    {
                        if (this.Text[position].Equals(' ') || this.Text[position].Equals('.'))
                        {
                            // Scans forward to the next dot, stopping at index 14 at most, then
                            // steps past it; for example, in '1  .' with the caret at 1 the caret
                            // ends at 4.
                            while (true)
                            {
                                position++;
                                if (position >= cIpAddressStyle.Length - 1)
                                {
                                    break;
                                }
                                if (this.Text[position].Equals('.'))
                                {
                                    break;
                                }
                            }
                        }
                        SelectionStart = ++position;

                    }
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                // Logs the text, caret and key before rethrowing.
                MbmFramework.Debug.LogException(ex, "IP address: {0}, position: {1}, Key: {2}", this.Text, position, e.Key);
                throw ex;
            }
        }

        protected override void OnPreviewTextInput(TextCompositionEventArgs e)
        {

            int position = SelectionStart;

            String newIpAddress= "";
            Boolean valid = false;
            // Only a block with fewer than three digits accepts input. The block is taken from the
            // caret, so caret 3, just before the first dot, still counts as block one.
            if (SpaceInCurrentBlock(position))
            {
                // Builds the candidate text with the typed text inserted. Letters and values over
                // 255 fail IsValid and are dropped.
                newIpAddress = GetUpdatedIPAddress(e.Text, position);
                valid = IsValid(newIpAddress);
                if (valid)
                {
                    RefreshText(newIpAddress, position);
                }
            }
            // Always marked handled, so the TextBox never inserts the character itself; only
            // RefreshText changes the text.
            e.Handled = true;
            base.OnPreviewTextInput(e);
        }

        /// <summary>
        /// Used after typing and Backspace. The Text write is coerced first, and the caret is then
        /// computed from the coerced text.
        /// </summary>
        private void RefreshText(string address, int position)
        {
            this.Text = address;
            SelectionStart = GetUpdatedSelectionStartPosition(position);
        }

        /// <summary>
        /// Used by Delete, where the caret keeps its index.
        /// </summary>
        private void RefreshTextDelete(string address, int position)
        {
            this.Text = address;
            SelectionStart = position;
        }

        /// <summary>
        /// Checks that address follows right format and it is not empty.
        /// </summary>
        /// <param name="address">IP address.</param>
        /// <returns>true if IP is ok, false otherwise.</returns>
        private static bool IsValid(String address)
        {
            // Blocks that are empty after removing spaces are allowed, so the blank template and
            // partly typed addresses pass. The number of blocks is not checked here.
            Boolean valid = true;
            // Accepts 0–255 with up to three digits, including leading zeros such as '007'.
            var pattern = "^([01]?[0-9]?[0-9]|2[0-4][0-9]|25[0-5])$";
            string[] ipSplitted = address.Replace(" ", "").Split('.');
            foreach (var stringNumb in ipSplitted)
            {
                if (!stringNumb.Equals(""))
                {
                    if (!System.Text.RegularExpressions.Regex.IsMatch(stringNumb, pattern))
                    {
                        valid = false;
                        break;
                    }
                }
            }
            return valid;
        }

        /// <summary>
        /// Checks if there is a space in the block where the cursor is.
        /// </summary>
        /// <param name="position">Position of the cursor in text box.</param>
        /// <returns>true if there is space, false otherwise</returns>
        private bool SpaceInCurrentBlock(int position)
        {
            // Three digits mean the block is full; for example, block two holding '168' accepts
            // nothing more.
            Boolean value = true;
            IPBlock block = GetCurrentBlock(position);
            string blockDigits = GetBlockDigits(block);
            if (blockDigits.Length == 3)
            {
                value = false;
            }
            return value;
        }

        /// <summary>
        /// Method that returns whole ip address number that is in the block.
        /// </summary>
        /// <param name="block"></param>
        /// <returns>Return numbers in block, spaces are removed</returns>
        private string GetBlockDigits(IPBlock block)
        {

            int startIndex = GetStartIndexPosition(block);
            // Needs the 15-character layout that coercion provides, because a shorter Text would
            // make Substring throw.
            String blockDigits = this.Text.Substring(startIndex, 3).Replace(" ","");
            return blockDigits;
        }

        /// <summary>
        /// Returns the block index times four.
        /// </summary>
        private int GetStartIndexPosition(IPBlock block)
        {
            int startIndex = 0;
            switch (block)
            {
                case IPBlock.One:
                    startIndex = 0;
                    break;
                case IPBlock.Two:
                    startIndex = 4;
                    break;
                case IPBlock.Three:
                    startIndex = 8;
                    break;
                case IPBlock.Four:
                    startIndex = 12;
                    break;

            }
            return startIndex;
        }

        private IPBlock GetCurrentBlock(int position)
        {
            IPBlock ipBlock;
            // Positions 0–3 map to block one, so a caret just before a dot belongs to the block on
            // its left. Positions 12 and above, including 15 at the end, map to block four.
            if (position >= 0 && position <= 3)
            {
                ipBlock= IPBlock.One;
            }
            else if (position > 3 && position <= 7)
            {
                ipBlock= IPBlock.Two;
            }
            else if (position > 7 && position <= 11)
            {
                ipBlock= IPBlock.Three;
            }
            else
            {
                ipBlock= IPBlock.Four;
            }
            return ipBlock;
        }

        /// <summary>
        /// Removes one character by inserting a space beside it and then deleting at the caret,
        /// which keeps the length unchanged. Delete (increment true) inserts after the caret and
        /// removes the character under it. Backspace inserts before the caret and removes the
        /// character now at the caret, which is the digit that was before it. Spaces are then
        /// stripped and the blocks re-padded, so the block's remaining digits close up to the left;
        /// for example, '123' with Delete at caret 1 gives '1 3' and then '13 '.
        /// </summary>
        private string DeleteDigit(int position, bool increment)
        {
            int weight = 1;
            string newIpAddress = "";
            
            if (!increment)
            {
                weight = -1;
            }
            try
            {
                String shifting = this.Text.Insert(position + weight, " ");

                String updatedIP = shifting.Remove(position, 1);
                string[] ipSplitted = updatedIP.Replace(" ", "").Split('.');
                int j = 0;
                foreach (var stringNumb in ipSplitted)
                {
                    String tempStr = stringNumb;
                    while (tempStr.Length < 3)
                    {
                        tempStr = tempStr + " ";
                    }
                    newIpAddress = newIpAddress + tempStr;
                    if (j < 3)
                    {
                        newIpAddress = newIpAddress + ".";
                    }
                    j++;
                }
            }
            catch(Exception ex)
            {

                MbmFramework.Debug.LogException(ex, "IP address: {0}, position: {1}, Increment: {2}", this.Text, position, increment);
                throw ex;
            }
            return newIpAddress;
        }
        /// <summary>
        /// Returns the block's start (block times four) plus its digit count, plus one to pass the
        /// dot when the block is full and is not the last. For example, once block two holds '16'
        /// the caret is at 6, and after '168' it is at 8, the start of block three.
        /// </summary>
        private int GetUpdatedSelectionStartPosition(int position)
        {
            int updatedPosition = position;
            IPBlock block = GetCurrentBlock(position);
            string blockDigits = GetBlockDigits(block).Replace(" ","");
           
            int numberLength = blockDigits.Length;
            //position = start+number length + 1 (for .) + number of this block( as blocks start from 0) 
            updatedPosition = numberLength + ((int)block) * 4;
            if (numberLength == 3 && block!=IPBlock.Four)
            {
                updatedPosition++; // add also the '.' length if the block is full
            }
            return updatedPosition;
        }

        /// <summary>
        /// Inserts the typed text at the caret and repacks the blocks the same way as DeleteDigit,
        /// so the new digit can push the block's other digits right.
        /// </summary>
        private string GetUpdatedIPAddress(string digit, int position)
        {

            string newIpAddress = "";
            try
            {
                String shifting = this.Text.Insert(position, digit);

                string[] ipSplitted = shifting.Replace(" ", "").Split('.');
                int j = 0;
                foreach (var stringNumb in ipSplitted)
                {
                    String tempStr = stringNumb;
                    while (tempStr.Length < 3)
                    {
                        tempStr = tempStr + " ";
                    }
                    newIpAddress = newIpAddress + tempStr;
                    if (j < 3)
                    {
                        newIpAddress = newIpAddress + ".";
                    }
                    j++;
                }
            }
            catch (Exception ex)
            {

                MbmFramework.Debug.LogException(ex, "IP address: {0}, position: {1}, digit: {2}", this.Text, position, digit);
                throw ex;
            }
            return newIpAddress;
        }

        /// <summary>
        /// Enumeration with blocks of ip address
        /// </summary>
        private enum IPBlock
        {
            /// <summary>
            /// The numeric values 0–3 serve as block indexes in the caret arithmetic, so this order
            /// must stay.
            /// </summary>
            One,
            Two,
            Three,
            Four
        };


    }
}
