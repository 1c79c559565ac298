/*
 * Parses the SIM toolkit lines a modem reports and builds the AT command strings sent back to it.
 * ParseAtCommadLine keeps state across calls. A header line starting with '*' either hands over a
 * display message at once or opens a menu by storing its title and row count. The lines that
 * follow without '*' are then collected as rows until that count is reached. At that point the
 * menu goes to MenuRecived or ItemMenuRecived and the state is cleared. Hex-coded text becomes a
 * string through FormatString and the two byte-array extensions at the end.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Calvalin.Mbm.Debug;

namespace Calvalin.Mbm.ModelComponent
{

    /// <summary>
    /// One menu row: Id is the number the modem gave the row and is what the select commands send
    /// back, and Name is the text shown.
    /// </summary>
    public class ToolkitMenuItem
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }

    internal class SimToolkitAtHandler
    {
        /// <summary>
        /// These callbacks are invoked without a null check, so all three must be set before lines
        /// are parsed; an unset one throws, and the catch below only logs it.
        /// </summary>
        public Action<string, List<ToolkitMenuItem>> MenuRecived { get; set; }
        public Action<string, List<ToolkitMenuItem>> ItemMenuRecived { get; set; }
        public Action<string> DisplayRecived { get; set; }

        /// <summary>
        /// This parse state is shared between calls. mNbrOfRowsInMenu is -1 while no menu is open
        /// and holds the expected row count once a header is read. mTitle, mMenu and mType belong
        /// to that open menu.
        /// </summary>
        private string mTitle;
        private List<ToolkitMenuItem> mMenu;
        private int mNbrOfRowsInMenu = -1;
        private SimToolkitUnsolicitedType mType;

        internal void ParseAtCommadLine(string line)
        {
            char[] headerSeperator = new char[] { ':' };
            char[] dataSeperator = new char[] { ',' };

            line = line.Trim();

            try
            {
                MbmFramework.Debug.Log(Severity.Debug, "AT command: {0}", line);
                if (line.StartsWith("*"))
                {
                    // Splitting on ':' puts the header in pair[0] and the fields after it; for
                    // example "*ESTKSMENU: Title,0,2" gives "*ESTKSMENU" and " Title,0,2".
                    var pair = line.Split(headerSeperator);
                    if (pair[0].Equals("*ESTKSMENU") || pair[0].Equals("*ESTKMENU") || pair[0].Equals("*ESTKITEM") || pair[0].Equals("*ESTKDISP"))
                    {
                        string[] data;
                        // A *ESTKMENU line with two colons takes its fields from the third part;
                        // every other header takes them from the second.
                        if ((pair[0].Equals("*ESTKMENU")) && (pair.Length == 3))
                        {
                            data = pair[2].Trim().Split(dataSeperator);
                        }
                        else
                        {
                            data = pair[1].Trim().Split(dataSeperator);
                        }
                        // A header whose fields hold no comma is ignored and leaves any open menu
                        // as it is.
                        if (data.Length <= 1)
                            return;

                        mType = CastHeaderToType(pair[0]);
                        // The fourth field is passed on as the message without hex decoding, and
                        // any menu being collected is dropped.
                        if (mType == SimToolkitUnsolicitedType.Display)
                        {
                            //Display message
                            var message = data[3];
                            DisplayRecived(message);
                            mNbrOfRowsInMenu = -1;
                            mType = SimToolkitUnsolicitedType.Unknown;
                            mTitle = "";
                            mMenu = null;
                        }
                        else
                        {
                            //*ESTKSMENU 
                            mTitle = data[1] == "0" ? data[0] : FormatString(data[0]);
                            // The header fields are title, coding flag and row count. A flag of
                            // "0" keeps the title as written and any other value decodes it from
                            // hex. With "Title,0,2", the next two row lines complete the menu.
                            mNbrOfRowsInMenu = int.Parse(data[2]);
                            // A new header starts an empty list, replacing any menu still being
                            // collected.
                            mMenu = new List<ToolkitMenuItem>();
                        }
                    }
                }
                else if (mNbrOfRowsInMenu > 0)
                {
                    // Row lines are only taken while a menu is open. Each row is Id,Name with an
                    // optional third field, and "1" there marks the name as hex, so "2,0041,1"
                    // gives Id 2 and Name "A".
                    var data = line.Trim().Split(dataSeperator);
                    var item = new ToolkitMenuItem() { Id = int.Parse(data[0]) };
                    var needConvert = (data.Length == 3 && data[2] == "1");
                    item.Name = needConvert ? FormatString(data[1]) : data[1];

                    mMenu.Add(item);
                    // When the count is reached, the menu goes to the callback matching its header
                    // type and the state returns to no open menu. A later row line without a new
                    // header is then ignored.
                    if (mMenu.Count == mNbrOfRowsInMenu)
                    {
                        switch (mType)
                        {
                            case SimToolkitUnsolicitedType.Menu:
                                MenuRecived(mTitle, mMenu);
                                break;
                            case SimToolkitUnsolicitedType.Item:
                                ItemMenuRecived(mTitle, mMenu);
                                break;
                        }
                        mNbrOfRowsInMenu = -1;
                        mType = SimToolkitUnsolicitedType.Unknown;
                        mTitle = "";
                        mMenu = null;
                    }
                }
            }
            catch (Exception e)
            {
                // A failure such as a non-number in a count or Id field, or a missing field, is
                // logged and not rethrown, so later lines are still parsed.
                MbmFramework.Debug.LogException(e, "Tried to parse line: {0}", line);
            }
        }

        /// <summary>
        /// Selects entry id from the main menu; like the other builders below, the string ends in
        /// CR LF so it can be sent as is.
        /// </summary>
        internal string GetSelectFromMenuCommand(int id)
        {
            return "AT*ESTKMENU=" + id + "\r\n";
        }

        /// <summary>
        /// Answers an item menu with entry id; it is also sent with id 0 after a display message.
        /// </summary>
        internal string GetSelectFromItemMenuCommand(int id)
        {
            return "AT*ESTKRES=4,0," + id + "\r\n";
        }
	  
        internal string GetCancelCommand()
        {
            return "AT*ESTKRES=4,16\r\n";
        }

        internal string GetBackCommand()
        {
            return "AT*ESTKRES=4,17\r\n";
        }

        /// <summary>
        /// The reply lines to this query are fed back through ParseAtCommadLine to rebuild the main
        /// menu.
        /// </summary>
        internal string GetMenuCommand()
        {
            return "AT*ESTKMENU?\r\n";
        }

        #region private methods

        /// <summary>
        /// Both *ESTKSMENU and *ESTKMENU count as the main menu.
        /// </summary>
        private SimToolkitUnsolicitedType CastHeaderToType(string responseTypeString)
        {
            switch (responseTypeString)
            {
                case "*ESTKSMENU":
                case "*ESTKMENU":
                    return SimToolkitUnsolicitedType.Menu;
                case "*ESTKITEM":
                    return SimToolkitUnsolicitedType.Item;
                case "*ESTKDISP":
                    return SimToolkitUnsolicitedType.Display;
                default:
                    return SimToolkitUnsolicitedType.Unknown;
            }
        }

        /// <summary>
        /// Reads two hex digits per byte, swaps each byte pair and decodes the result as
        /// little-endian UTF-16, so text given high byte first comes out right. For example, "0041"
        /// gives bytes 00 41, which are swapped to 41 00 and decode to "A".
        /// </summary>
        private string FormatString(string str)
        {
            int byteLength = str.Length / 2;
            var rawBytes = new byte[byteLength];
            rawBytes.ParseHexAscii(str);
            rawBytes.SwapBytes();
            var unicode = new UnicodeEncoding();
            return unicode.GetString(rawBytes);
        }
        #endregion
    }

    public static class MbnExtensions
    {
        /// <summary>
        /// Swaps each pair of bytes in place, so it expects an even length.
        /// </summary>
        public static void SwapBytes(this byte[] bytes)
        {
            for (int i = 0; i < bytes.Length; i += 2)
            {
                byte temp = bytes[i];
                bytes[i] = bytes[i + 1];
                bytes[i + 1] = temp;
            }
        }

        /// <summary>
        /// Each byte comes from the two hex digits at offset i*2, so str needs at least twice as
        /// many characters as the array has bytes; a non-hex pair makes Byte.Parse throw.
        /// </summary>
        public static void ParseHexAscii(this byte[] bytes, string str)
        {
            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = Byte.Parse(str.Substring(i * 2, 2), System.Globalization.NumberStyles.HexNumber);
            }
        }
    }
}
