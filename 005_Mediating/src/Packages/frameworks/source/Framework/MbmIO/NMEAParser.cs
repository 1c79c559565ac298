using System;
using System.Globalization;

namespace Calvalin.Mbm.MbmIO
{
    /// <summary>
    /// Parses the NMEA 0183 text of a GPS receiver into messages. The text may come in pieces of any
    /// size: a sentence ("$GPxxx,...*hh" ended by a line break) is parsed when its line is complete.
    /// Of the GPS sentences, RMC, GGA, GSA and GLL raise an event; a sentence whose checksum does not
    /// match is dropped. Positions are given as "N 57° 42.410'" and "E 011° 56.515'", the altitude
    /// with its unit ("326.0 M"), the other fields as the receiver sends them.
    /// </summary>
    internal class NMEAParser
    {
        #region Messages

        /// <summary>
        /// Recommended minimum data: time, position, speed and course.
        /// </summary>
        public class GPRMC
        {
            public string utcTimeOfFIX;
            public string latitudeOfFix;
            public string longitudeOfFix;
            public string speedInKnots;
            public string courseInDegrees;
        }

        /// <summary>
        /// Fix data: time, position, satellites used and altitude.
        /// </summary>
        public class GPGGA
        {
            public string utcOfPosition;
            public string latitude;
            public string longitude;
            public string numberOfSatellitesUsed;
            public string altitude;
        }

        /// <summary>
        /// Active satellites and dilution of precision.
        /// </summary>
        public class GPGSA
        {
            public string horizontalDilution;
        }

        /// <summary>
        /// Geographic position: position and time.
        /// </summary>
        public class GPGLL
        {
            public string latitudeOfFix;
            public string longitudeOfFix;
            public string utcTimeOfFIX;
        }

        public delegate void GPRMCMessageHandler(GPRMC message);
        public delegate void GPGGAMessageHandler(GPGGA message);
        public delegate void GPGSAMessageHandler(GPGSA message);
        public delegate void GPGLLMessageHandler(GPGLL message);

        public event GPRMCMessageHandler GPRMCMessageRecieved;
        public event GPGGAMessageHandler GPGGAMessageRecieved;
        public event GPGSAMessageHandler GPGSAMessageRecieved;
        public event GPGLLMessageHandler GPGLLMessageRecieved;

        #endregion

        /// <summary>
        /// The text after the last complete line, kept until the rest of its line comes.
        /// </summary>
        private string mPartialLine = string.Empty;

        /// <summary>
        /// Parses the text received; raises the events of the sentences it completes.
        /// </summary>
        /// <param name="data">Text as read from the port.</param>
        public void Parse(string data)
        {
            string text = mPartialLine + data;
            int lineEnd = text.IndexOf('\n');

            while (lineEnd >= 0)
            {
                ParseSentence(text.Substring(0, lineEnd).Trim());
                text = text.Substring(lineEnd + 1);
                lineEnd = text.IndexOf('\n');
            }

            mPartialLine = text;
        }

        private void ParseSentence(string line)
        {
            // A sentence starts at its '$'; text before it is the rest of a sentence that was cut.
            int start = line.LastIndexOf('$');
            if (start < 0)
            {
                return;
            }

            string sentence = line.Substring(start + 1);
            int checksumStart = sentence.IndexOf('*');
            if (checksumStart >= 0)
            {
                if (!IsChecksumValid(sentence.Substring(0, checksumStart), sentence.Substring(checksumStart + 1)))
                {
                    return;
                }
                sentence = sentence.Substring(0, checksumStart);
            }

            string[] fields = sentence.Split(',');

            switch (fields[0])
            {
                case "GPRMC":
                    if (GPRMCMessageRecieved != null)
                    {
                        GPRMC rmc = new GPRMC();
                        rmc.utcTimeOfFIX = Field(fields, 1);
                        rmc.latitudeOfFix = FormatPosition(Field(fields, 3), Field(fields, 4), 2);
                        rmc.longitudeOfFix = FormatPosition(Field(fields, 5), Field(fields, 6), 3);
                        rmc.speedInKnots = Field(fields, 7);
                        rmc.courseInDegrees = Field(fields, 8);
                        GPRMCMessageRecieved(rmc);
                    }
                    break;

                case "GPGGA":
                    if (GPGGAMessageRecieved != null)
                    {
                        GPGGA gga = new GPGGA();
                        gga.utcOfPosition = Field(fields, 1);
                        gga.latitude = FormatPosition(Field(fields, 2), Field(fields, 3), 2);
                        gga.longitude = FormatPosition(Field(fields, 4), Field(fields, 5), 3);
                        gga.numberOfSatellitesUsed = Field(fields, 7);
                        gga.altitude = Field(fields, 9).Length > 0 ? Field(fields, 9) + " " + Field(fields, 10) : string.Empty;
                        GPGGAMessageRecieved(gga);
                    }
                    break;

                case "GPGSA":
                    if (GPGSAMessageRecieved != null)
                    {
                        GPGSA gsa = new GPGSA();
                        gsa.horizontalDilution = Field(fields, 16);
                        GPGSAMessageRecieved(gsa);
                    }
                    break;

                case "GPGLL":
                    if (GPGLLMessageRecieved != null)
                    {
                        GPGLL gll = new GPGLL();
                        gll.latitudeOfFix = FormatPosition(Field(fields, 1), Field(fields, 2), 2);
                        gll.longitudeOfFix = FormatPosition(Field(fields, 3), Field(fields, 4), 3);
                        gll.utcTimeOfFIX = Field(fields, 5);
                        GPGLLMessageRecieved(gll);
                    }
                    break;
            }
        }

        /// <summary>
        /// The checksum is the exclusive or of the characters between '$' and '*', in two hex digits.
        /// </summary>
        private static bool IsChecksumValid(string sentence, string checksum)
        {
            int expected;
            if (!int.TryParse(checksum, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out expected))
            {
                return false;
            }

            int sum = 0;
            foreach (char c in sentence)
            {
                sum ^= c;
            }

            return sum == expected;
        }

        private static string Field(string[] fields, int index)
        {
            return index < fields.Length ? fields[index] : string.Empty;
        }

        /// <summary>
        /// Formats a position given as degrees and minutes ("5742.410", "N") as "N 57° 42.410'".
        /// </summary>
        /// <param name="value">Degrees and minutes, ddmm.mmm or dddmm.mmm.</param>
        /// <param name="hemisphere">N, S, E or W.</param>
        /// <param name="degreeDigits">Digits of the degrees: 2 for a latitude, 3 for a longitude.</param>
        private static string FormatPosition(string value, string hemisphere, int degreeDigits)
        {
            if (value.Length <= degreeDigits)
            {
                return value;
            }

            return String.Format("{0} {1}° {2}'", hemisphere, value.Substring(0, degreeDigits), value.Substring(degreeDigits));
        }
    }
}
