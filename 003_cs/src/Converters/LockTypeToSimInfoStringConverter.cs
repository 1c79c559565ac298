/*
 * Gives the SIM entry for an information view. Each branch returns its message-table text directly
 * instead of assigning a variable.
 */
using System;
using System.Windows.Data;
using Calvalin.MBM;

namespace Calvalin.Mbm.Converters
{
    public class LockTypeToSimInfoString : IValueConverter
    {
        /// <summary>
        /// converts locktype to sim info string
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Unboxing needs a boxed LockType; a null value throws.
            LockType Lock = (LockType)value;
            
            switch (Lock)
            {
                // A SIM that does not respond is reported with the generic Unknown text.
                case LockType.SIM_NOT_RESPONDING:
                return MbmPresentation.MbmMessage.ModemMessage.Unknown; 
                case LockType.NO_SIM:
                return MbmPresentation.MbmMessage.ModemMessage.InformationNoSim;
                case LockType.READY:
                return MbmPresentation.MbmMessage.ModemMessage.InformationReady;
                case LockType.PIN:
                return MbmPresentation.MbmMessage.ModemMessage.InformationPin;
                case LockType.PUK:
                return MbmPresentation.MbmMessage.ModemMessage.InformationPuk;
                // Every other lock state returns the table's Yes text, including BLOCKED,
                // INVALID_SIM, PIN2 and the network locks.
                default:
                return MbmPresentation.MbmMessage.ModemMessage.Yes;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
