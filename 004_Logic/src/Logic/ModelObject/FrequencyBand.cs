/*
 * Wraps one radio frequency band with an enabled flag for display and editing, and maps the band
 * type to a readable name through a lookup table shared by all instances. Enabling or disabling a
 * band also raises "HasChanged" on the FrequencyBand object of the wireless manager model.
 */
using System;
using System.Collections.Generic;
using Calvalin.MBM;
using Calvalin.Mbm.Model;

namespace Calvalin.Mbm.ModelObject
{
    public class FrequencyBand:ModelObjectBase
    {
        /// <summary>
        /// Static, so the table is built once for all instances, on the first Name read.
        /// </summary>
        static Dictionary<FrequencyBands, string> m_bandLookup;

        FrequencyBands m_type;
        bool m_isEnabled;

        public FrequencyBands Type
        {
            get { return m_type; }
            // Also raises "Name", because Name is computed from Type.
            set { m_type = value; FirePropertyChanged("Type"); FirePropertyChanged("Name"); }
        }

        public bool IsEnabled
        {
            get { return m_isEnabled; }
            // Notifies the model-level band object first and then this object; both fire on every
            // set, even when the value is unchanged.
            set { m_isEnabled = value; ModelFactory.GetInstance<IWirelessManagerModel>().FrequencyBand.FirePropertyChanged("HasChanged"); FirePropertyChanged("IsEnabled"); }
        }

        public string Name
        {
            get
            {
                if (m_bandLookup == null)
                {
                    m_bandLookup = new Dictionary<FrequencyBands, string>();
                    m_bandLookup.Add(FrequencyBands.BAND_NONE, "No Band");
                    m_bandLookup.Add(FrequencyBands.WCDMA_I, "WCDMA I");
                    m_bandLookup.Add(FrequencyBands.WCDMA_II, "WCDMA II");
                    m_bandLookup.Add(FrequencyBands.WCDMA_III, "WCDMA III");
                    m_bandLookup.Add(FrequencyBands.WCDMA_IV, "WCDMA IV");
                    m_bandLookup.Add(FrequencyBands.WCDMA_V, "WCDMA V");
                    m_bandLookup.Add(FrequencyBands.WCDMA_VI, "WCDMA VI");
                    m_bandLookup.Add(FrequencyBands.WCDMA_VII, "WCDMA VII");
                    m_bandLookup.Add(FrequencyBands.WCDMA_VIII, "WCDMA VIII");
                    m_bandLookup.Add(FrequencyBands.WCDMA_IX, "WCDMA IX");
                    m_bandLookup.Add(FrequencyBands.WCDMA_X, "WCDMA X");
                    m_bandLookup.Add(FrequencyBands.GSM_850, "GSM 850");
                    m_bandLookup.Add(FrequencyBands.PGSM_900, "PGSM 900");
                    m_bandLookup.Add(FrequencyBands.EGSM_900, "EGSM 900");
                    m_bandLookup.Add(FrequencyBands.DCS_1800, "DCS 1800");
                    m_bandLookup.Add(FrequencyBands.PCS_1900, "PCS 1900");
                }

                // A Type that has no entry in the table throws KeyNotFoundException here.
                return m_bandLookup[Type];
            }
        }

        public FrequencyBand()
        {

        }

        /// <summary>
        /// Commands are always allowed, and HandleCommandExecute below ignores every message.
        /// </summary>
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
