/*
 * Produces the Yes or No text for whether a SIM is inserted. Unknown, SimNotInserted and
 * Inactivated read as No. Every other state, including all the locked ones, reads as Yes, because
 * a SIM must be present to be locked.
 */
using System;
using System.Windows.Data;
using Calvalin.MBM;

namespace Calvalin.Mbm.Converters
{
    public class LockTypeToIsSimInsertedString : IValueConverter
    {
        public Object Convert(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            // The cast throws on null or on a non-LockType value. Nothing guards it.
            LockType lockState = (LockType)value;

            switch (lockState)
            {
                case LockType.Unknown:
                case LockType.SimNotInserted:
                case LockType.Inactivated:
                    return MbmPresentation.MbmMessage.ModemMessage.No;

                default:
                    return MbmPresentation.MbmMessage.ModemMessage.Yes;
            }
        }

        public Object ConvertBack(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
