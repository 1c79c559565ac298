/*
 * Holds the recipient list of one SMS and moves it to and from a "Recivers" XML element, with each
 * recipient read or written by SMSReciverObject. It builds display text from the recipients' names
 * or numbers, checks whether any recipient has a number not in the phonebook, and finds a
 * recipient by delivery or message reference.
 */
using System;
using System.Xml.Linq;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Calvalin.Mbm.Customization;
using Calvalin.MBM;
using Calvalin.Mbm.Model;

namespace Calvalin.Mbm.ModelObject
{
    public class SMSRecivers: ModelObjectBase
    {
        public List<SMSReciverObject> TheRecivers { get; set; }

        #region Construction
        /// <summary>
        /// SMSRecivers.
        /// </summary>
        public SMSRecivers()
        {
            TheRecivers = new List<SMSReciverObject>();
        }

        #endregion

        #region Contact Publich Methods

        public void Init(XElement xml)
        {
            // A null element leaves the list unchanged; recipients are appended to any already in
            // the list rather than replacing them.
            if (xml != null)
            {
                foreach (XElement recivXml in xml.Elements("Reciver"))
                {
                    SMSReciverObject recivObj = ModelObjectFactory.Create<SMSReciverObject>();
                    recivObj.Init(recivXml);
                    TheRecivers.Add(recivObj);
                }
            }
        }

        /// <summary>
        /// Presentation
        /// </summary>
        public string Presentation
        {
            get
            {
                string name = string.Empty;
                foreach (SMSReciverObject to in TheRecivers)
                {
                    name += to.Presentation + ", ";
                }
                // Each entry adds ", ". A total of 3 to 21 characters loses the trailing
                // separator, 22 or more is cut to 17 characters plus "...", and 2 or fewer, as
                // with an empty list, gives empty. For example, "Alice, Bob, Carol, " (19
                // characters) becomes "Alice, Bob, Carol".
                if(name.Length < 22 && name.Length > 2)
                    name = name.Substring(0, name.Length - 2);
                else if(name.Length > 17)
                    name = name.Substring(0, 17) + "...";
                else
                    name = string.Empty;

                return name;
            }
        }

        public bool IsUnsavedContactInRecivers
        {
            get
            {
                foreach (SMSReciverObject to in TheRecivers)
                {
                    // Blank or whitespace-only numbers are skipped; the first non-blank recipient
                    // that is not saved returns true.
                    if (to.PhoneNumber != "" && to.PhoneNumber.Trim() != "")
                    {
                        if (!to.IsNumberSaved)
                            return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// GetFirst.
        /// </summary>
        /// <returns></returns>
        public SMSReciverObject GetFirst()
        {
            // Returns null for an empty list.
            if (TheRecivers.Count > 0)
                return TheRecivers[0];
            else
                return null;
        }

        
        #endregion   

        #region Data Object Publich Methods
        internal SMSReciverObject GetReciver(int deliveryReference)
        {
            // When references repeat, the first match wins; null is returned when none matches.
            foreach (SMSReciverObject recivier in TheRecivers)
            {
                if (recivier.DeliveryReference == deliveryReference)
                    return recivier;
            }
            
            return null;
        }

        internal SMSReciverObject GetReciverByMessageRefernece(int messageReference)
        {
            foreach (SMSReciverObject recivier in TheRecivers)
            {
                if (recivier.MessageReference == messageReference)
                    return recivier;
            }

            return null;
        }

        #endregion

        internal void UpdateXmlElement(XElement recivers)
        {
            // Clears the passed element's children and attributes in place and then refills it, so
            // the element keeps its position in the document it belongs to.
            recivers.RemoveAll();
            foreach (SMSReciverObject r in TheRecivers)
            {
                recivers.Add(r.ToXmlElement());
            }
        }

        internal XElement ToXmlElement()
        {
            XElement recivers = new XElement("Recivers");
            foreach (SMSReciverObject r in TheRecivers)
            {
                recivers.Add(r.ToXmlElement());
            }
            return recivers;
        }
        public override string ToString()
        {
            StringBuilder s = new StringBuilder();
            // Semicolons go only between numbers, so one recipient gives its number alone and an
            // empty list gives an empty string.
            for (int i = 0; i < TheRecivers.Count; i++)
            {
                s.Append(TheRecivers[i].PhoneNumber);
                if (i != TheRecivers.Count - 1)
                    s.Append(";");
            }

            return s.ToString();
        }

        internal string GetReciverNumberString()
        {
            string toTel = string.Empty;

            foreach (SMSReciverObject to in TheRecivers)
            {
                toTel += to.PhoneNumber + ";";
            }

            // Every number gets a trailing ';', and the last one is stripped, so "123" and "456"
            // give "123;456". A string of 2 characters or fewer before stripping yields empty.
            if (toTel.Length > 2)
                return toTel.Substring(0, toTel.Length - 1);
            else
                return String.Empty;
        }
        protected override bool mCanExecute
        {
            get
            {
                return true;
            }
        }

        protected override void HandleCommandExecute(string message)
        {
        }
    }
}
