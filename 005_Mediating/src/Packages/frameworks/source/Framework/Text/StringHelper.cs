/*
 * Formatting and logging helpers with no state beyond three unit constants. PropertiesToString and
 * StructMembersToString use reflection to turn public properties or fields into one "Name: value"
 * line, and return an error text instead of throwing. UpdateUpAndDownloadBytes picks a decimal
 * unit and rounds to one decimal through FormatStatisticsString. PrintInformation writes a
 * timestamped message to the framework debug log, optionally framed by asterisk lines.
 * ValidateIPAddress normalizes dotted text into four parts without checking their values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net.NetworkInformation;
using System.Linq.Expressions;
using System.Threading;
using System.Reflection;
using System.Diagnostics;

namespace Calvalin.Mbm.Text
{
    public class StringHelper
    {
        /// <summary>
        /// Units are powers of 1000, not 1024, so 1 kB here is 1000 bytes.
        /// </summary>
        private const double cKiloByte                      = (1000);
        private const double cMegaByte                      = (cKiloByte * cKiloByte);
        private const double cGigaByte                      = (cMegaByte * cKiloByte);

        internal StringHelper() { }

        /// <summary>
        /// Each readable property becomes "Name: value", and the entries are joined with ", ".
        /// Arrays appear in brackets, with null items shown as "null"; a null property is shown as
        /// "[null]". For example, Name "a", Ids {1, 2} and Tag null give "Name: a, Ids: [1, 2],
        /// Tag: [null]". Reflection does not guarantee declaration order.
        /// </summary>
        public string PropertiesToString(object obj)
        {
            try
            {
                var stringBuilder = new StringBuilder();
                var properties = obj.GetType().GetProperties();
                foreach (var prop in properties)
                {
                    if (prop.CanRead)
                    {
                        stringBuilder.Append(prop.Name);
                        stringBuilder.Append(": ");
                        var value = prop.GetValue(obj, null);
                        if (value == null)
                        {
                            stringBuilder.Append("[null]");
                        }
                        else if (value is Array)
                        {
                            stringBuilder.Append("[");
                            var array = (Array) value;
                            // Without this check, the trailing-separator removal would cut into
                            // the "[" just written; an empty array prints "[]".
                            if (array.Length > 0)
                            {
                                foreach (var item in array)
                                {
                                    if (item == null)
                                    {
                                        stringBuilder.Append("null");
                                    }
                                    else
                                    {
                                        stringBuilder.Append(item.ToString());    
                                    }
                                    
                                    stringBuilder.Append(", ");
                                }
                                stringBuilder.Remove(stringBuilder.Length - 2, 2);
                            }
                            stringBuilder.Append("]");
                        }
                        else
                        {
                            stringBuilder.Append(value.ToString());                            
                        }
                        stringBuilder.Append(", ");
                    }
                }
                // An object with no readable properties leaves the builder empty, and the empty
                // string is returned.
                if (stringBuilder.Length > 0)
                {
                    // Remove trailing ", "
                    stringBuilder.Remove(stringBuilder.Length - 2, 2);
                    return stringBuilder.ToString();
                }
                return "";
            }
            catch (Exception ex)
            {
                // This message replaces the whole result for a null obj, an indexed property
                // (GetValue without arguments throws for it), or a throwing getter or ToString.
                return "Failed to describe properties as a string. " + ex.Message;
            }
            
        }

        /// <summary>
        /// Displays public struct members as a string, for example the Download Progress struct.
        /// </summary>
        public string StructMembersToString(object obj)
        {
            // Uses the same format as PropertiesToString, applied to public fields, so it also
            // shows data that structs keep in fields. The failure text is identical.
            try
            {
                var stringBuilder = new StringBuilder();
                var fields = obj.GetType().GetFields();
                foreach (var field in fields)
                {
                    stringBuilder.Append(field.Name);
                    stringBuilder.Append(": ");
                    var value = field.GetValue(obj);
                    if (value == null)
                    {
                        stringBuilder.Append("[null]");
                    }
                    else if (value is Array)
                    {
                        stringBuilder.Append("[");
                        var array = (Array) value;
                        if (array.Length > 0)
                        {
                            foreach (var item in array)
                            {
                                if (item == null)
                                {
                                    stringBuilder.Append("null");
                                }
                                else
                                {
                                    stringBuilder.Append(item.ToString());    
                                }
                                
                                stringBuilder.Append(", ");
                            }
                            stringBuilder.Remove(stringBuilder.Length - 2, 2);
                        }
                        stringBuilder.Append("]");
                    }
                    else
                    {
                        stringBuilder.Append(value.ToString());                            
                    }
                    stringBuilder.Append(", ");
                }
                if (stringBuilder.Length > 0)
                {
                    // Remove trailing ", "
                    stringBuilder.Remove(stringBuilder.Length - 2, 2);
                    return stringBuilder.ToString();
                }
                return "";
            }
            catch (Exception ex)
            {
                return "Failed to describe properties as a string. " + ex.Message;
            }

        }

        /// <summary>
        /// Picks the largest unit the value reaches, then rounds to one decimal: 999 gives "999 B",
        /// 1500 gives "1.5 kB" and 2500000 gives "2.5 MB". Rounding comes after the unit is chosen,
        /// so 999999 gives "1000 kB", not "1 MB". Formatting uses the current culture, so the
        /// decimal separator may be a comma.
        /// </summary>
        public string UpdateUpAndDownloadBytes(UInt64 bytes)
        {
            string returnString = "0 B";
            
            if (bytes < cKiloByte)
            {
                returnString = bytes + " B";
            }
            else if (bytes < cMegaByte)
            {
                returnString = FormatStatisticsString(bytes, cKiloByte, 1) + " kB";
            }
            else if (bytes < cGigaByte)
            {
                returnString = FormatStatisticsString(bytes, cMegaByte, 1) + " MB";
            }
            else 
            {
                returnString = FormatStatisticsString(bytes, cGigaByte, 1) + " GB";
            }
            return returnString;
        }

        private string FormatStatisticsString(UInt64 bytes, double div, int decimals)
        {
            // The division is floating point because div is a double. Math.Round without a mode
            // rounds midpoints to even.
            string returnString = Math.Round((((double) (bytes / div))), decimals).ToString();
            return returnString;
        }

        /// <summary>
        /// Nothing is logged when useLog is false. The thread id is appended before the timestamp
        /// is prefixed, so "Start" on thread 5 logs as the time followed by ". Start. ThreadId: 5".
        /// The timestamp uses DateTime's default current-culture format. The start and stop flags
        /// add a line of asterisks before and after.
        /// </summary>
        public void PrintInformation(string function, string message, bool useStartSign, bool useStopSign, 
            bool printThreadId, bool useLog)
        {
            if (useLog)
            {
                if (printThreadId)
                {
                    message = message + ". ThreadId: " + Thread.CurrentThread.ManagedThreadId;
                }
                if (useStartSign)
                {
                    MbmFramework.Debug.Log(Debug.Severity.Info, "************************************");
                }
                string str = DateTime.Now + ". " + message;
                MbmFramework.Debug.Log(Debug.Severity.Info, str);
                if (useStopSign)
                {
                    MbmFramework.Debug.Log(Debug.Severity.Info, "************************************");
                }
            }
        }

        /// <summary>
        /// Logs a plain message with no banners and no thread id.
        /// </summary>
        public void PrintInformation(string function, string message, bool useLog)
        {
            PrintInformation(function, message, false, false, false, useLog);
        }

        /// <summary>
        /// One flag controls both banner lines.
        /// </summary>
        public void PrintInformation(string function, string message, bool useStartStopSign, bool printThreadId, bool useLog)
        {
            PrintInformation(function, message, useStartStopSign, useStartStopSign, printThreadId, useLog);
        }

        /// <summary>
        /// Returns the member name from a lambda that reads a field or property; GetName(() =&gt;
        /// Count) gives "Count". A method call or any other non-member body throws
        /// ArgumentException quoting the expression.
        /// </summary>
        public string GetName<T>(Expression<Func<T>> e)
        {
            MemberExpression body = e.Body as MemberExpression;

            if (body != null)
                return (body.Member.Name);

            throw new ArgumentException("'" + e + "': is not a valid expression for this method");
        }

        public string ValidateIPAddress(string ipAddress)
        {
            string str = "";
            if (ipAddress == "...")
            {
                ipAddress = "";
            }
            if (ipAddress != null && ipAddress != "" && ipAddress.Trim() != "")
            {
                try
                {
                    string[] sArray = ipAddress.Replace(" ", "").Split('.');
                    if (sArray.Count() == 4 &&
                        sArray[0].Length > 0 &&  sArray[1].Length > 0 && 
                        sArray[2].Length > 0 && sArray[3].Length > 0)
                    {
                       ipAddress = ipAddress.Replace(" ", "");
                       return ipAddress;  //keep it short.
                    }

                    if (sArray.Count() == 4)
                    {
                        int i = 0;
                        foreach (string tempStr in sArray)
                        {
                            string str2 = tempStr;
                            if (str2.Length == 0)
                            {
                                str2 = "0";
                            }
                            str = str + str2;
                            if (i < 3)
                            {
                                str = str + ".";
                            }
                            i++;
                        }
                    }
                    else
                    {
                        str = "0.0.0.0";
                    }
                }
                catch (Exception exception)
                {
                    // On an exception, the raw input is returned unchanged and the exception is
                    // logged.
                    str = ipAddress;
                    MbmFramework.Debug.LogException(exception, "Exception when validating IP address: {0}", ipAddress);
                }
            }
            return str;
            
        }
    }
}
