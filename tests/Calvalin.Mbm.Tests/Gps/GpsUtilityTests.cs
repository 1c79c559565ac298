using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Calvalin.MBM;
using Calvalin.Mbm.Customization;
using Calvalin.Mbm.MbmIO;
using Calvalin.Mbm.Model;
using Calvalin.Mbm.ModelComponent;
using Xunit;

namespace Calvalin.Mbm.Tests.Gps
{
    /// <summary>
    /// The GPS utility's jobs, driven through PositioningModel as its windows drive it, on the modem stand-in.
    /// </summary>
    public class GpsUtilityTests
    {
        private static IPositioningModel sModel;
        private readonly IPositioningModel mModel;
        private readonly List<string> mModelEvents = new List<string>();

        /// <summary>
        /// TestEnvironment.Use runs for every test, while the block below runs only for the first
        /// test that finds sModel null. If the device never starts communicating, the WaitFor
        /// assertion fails the constructor and with it that test.
        /// </summary>
        public GpsUtilityTests()
        {
            TestEnvironment.Use();
            if (sModel == null)
            {
                // A customization without the images of the customization files (they are WPF).
                MbmPresentation.Customization.Positioning = new GpsCustomizationStandIn();
                sModel = ModelFactory.GetInstance<IPositioningModel>();
                sModel.InitializeBackground();
                Assert.True(TestEnvironment.WaitFor(() => sModel.Device.IsSystemCommunicating));
            }
            mModel = sModel;
            // The handler goes on the shared model, so handlers from earlier instances stay
            // attached and keep filling their own lists; this instance's list starts empty.
            mModel.ModelEvent += (sender, e) => mModelEvents.Add((string)e.Message);
        }

        private static ModemStandIn Modem
        {
            get { return Calvalin.MBM.Device.StandIn; }
        }

        #region Jobs

        [Fact]
        public void StartAllowsOneInstanceOnly()
        {
            // The first call is expected to allow the start and the second to refuse it, because
            // the same model has already started once.
            Assert.True(mModel.CheckIfTheApplicationShouldStart());
            Assert.False(mModel.CheckIfTheApplicationShouldStart());
        }

        [Fact]
        public void ToggleGpsOnOffStartsAndStopsTheReceiver()
        {
            // The same command both starts and stops the receiver: this first call starts it, and
            // the second call below stops it.
            mModel.Control.Execute("ToggleGpsOnOff");

            int error;
            Assert.Equal(GPSStatus.Searching, Modem.GetGpsState(out error).gpsStatus);
            Assert.Equal(mModel.Message.Searching, mModel.Control.GpsGuiStatusString);
            Assert.Equal(mModel.Message.Standalone, mModel.Control.GpsGuiCurrentModeString);
            Assert.Equal(mModel.Message.NoFix, mModel.Control.GpsGuiPositionStatusString);
            Assert.Equal(mModel.Message.BtnStop, mModel.Control.StartStopGpsButtonText);

            Modem.SetGpsStatus(GPSStatus.LockedAndTracking);
            Assert.Equal(mModel.Message.LockedAndTracking, mModel.Control.GpsGuiStatusString);
            Assert.True(mModel.Control.HasPositionFixSaved);

            mModel.Control.Execute("ToggleGpsOnOff");

            Assert.Equal(GPSStatus.Off, Modem.GetGpsState(out error).gpsStatus);
            Assert.Equal(mModel.Message.GpsTurnedOff, mModel.Control.GpsGuiStatusString);
            Assert.Equal(mModel.Message.BtnStart, mModel.Control.StartStopGpsButtonText);
        }

        [Fact]
        public void NmeaStreamGivesThePositionAndTheLog()
        {
            // Three complete sentences, each ending in CRLF: GGA gives position, altitude, time
            // and satellite count; RMC gives speed and course; GSA gives the dilutions.
            string nmea = "$GPGGA,123519,4807.038,N,01131.000,E,1,08,0.9,545.4,M,46.9,M,,*47\r\n" +
                "$GPRMC,123519,A,4807.038,N,01131.000,E,022.4,084.4,230394,003.1,W*6A\r\n" +
                "$GPGSA,A,3,04,05,,09,12,,,24,,,,,2.5,1.3,2.1*39\r\n";
            Feed(nmea);

            INMEAReader reader = mModel.NMEAReader;
            Assert.Equal("COM5", reader.NmeaOutputPort);
            // 4807.038 splits into 48 degrees and 07.038 minutes; longitude 01131.000 keeps three
            // degree digits, giving "E 011° 31.000'".
            Assert.Equal("N 48° 07.038'", reader.Latitude);
            Assert.Equal("E 011° 31.000'", reader.Longitud);
            Assert.Equal("545.4 M", reader.Altitude);
            Assert.Equal("022.4", reader.Speed);
            Assert.Equal("084.4", reader.Course);
            // 123519 is read as 12:35:19. Only the long time string is compared, so the date in
            // this DateTime does not matter and the format follows the current culture.
            Assert.Equal(new DateTime(2000, 1, 1, 12, 35, 19).ToLongTimeString(), reader.GPSTime);
            Assert.Equal("08", reader.NumberOfSatellites);
            // The expected 1.3 is the GSA horizontal dilution (PDOP 2.5, HDOP 1.3, VDOP 2.1), not
            // the 0.9 carried in GGA.
            Assert.Equal("1.3", reader.HorizontalDilution);
            Assert.StartsWith(nmea, reader.NmeaLog);

            string file = Path.Combine(TestEnvironment.DataPath, "nmea.txt");
            // The save dialog is preset to answer OK with this path, so the save runs without a
            // user.
            TestEnvironment.UserMessage.SaveFileDialogReturnValue = new MbmFileDialogResult { DialogResult = MbmDialogResult.OK, FileName = file };
            reader.Execute("SaveNmeaLogg");
            Assert.StartsWith(nmea, File.ReadAllText(file));

            reader.Execute("ClearNmeaLogg");
            Assert.Equal(string.Empty, reader.NmeaLog);
        }

        [Fact]
        public void GpsModeIsAppliedAndSetToDefault()
        {
            IGpsConfigObject configuration = mModel.Configuration;
            // Interval 1 is applied before the SUPL mode, so the assertions can show what the mode
            // change does to it.
            configuration.FixInterval.GpsFixInterval = 1;
            configuration.FixInterval.Execute("Apply");

            configuration.Mode.SelectedGpsMode = GPSMode.SUPL;
            configuration.Mode.Execute("Apply");

            int error = 0;
            // SUPL is expected to be stored as "3". The stored interval is expected to fall back
            // from 1 to "10", and 1 is expected to leave the list of choices.
            Assert.Equal("3", configuration.Mode.GetStoredValue("SelectedGpsMode"));
            Assert.Equal("10", configuration.FixInterval.GetStoredValue("GpsFixInterval"));
            Assert.DoesNotContain(1, configuration.Intervals.Values);
            Assert.Equal(GPSMode.Supl, Modem.GetGpsAutoSensingConfig(ref error).gpsMode);

            configuration.Mode.Execute("SetDefault");

            // SetDefault is expected to store mode "1" and to offer interval 1 again.
            Assert.Equal("1", configuration.Mode.GetStoredValue("SelectedGpsMode"));
            Assert.Contains(1, configuration.Intervals.Values);
        }

        [Fact]
        public void FixIntervalIsAppliedAndSetToDefault()
        {
            IFixIntervallSettings fixInterval = mModel.Configuration.FixInterval;
            fixInterval.GpsFixInterval = 20;
            fixInterval.Execute("Apply");

            int error = 0;
            Assert.Equal("20", fixInterval.GetStoredValue("GpsFixInterval"));
            Assert.Equal(20, Modem.GetGpsAutoSensingConfig(ref error).fixInterrval);
            // IsDefault is read through the SettingsComponentBase cast. It is expected to be false
            // after 20 is applied and true again once SetDefault gives 10.
            Assert.False(((Settings.SettingsComponentBase)fixInterval).IsDefault);

            fixInterval.Execute("SetDefault");

            Assert.Equal("10", fixInterval.GetStoredValue("GpsFixInterval"));
            Assert.Equal(10, Modem.GetGpsAutoSensingConfig(ref error).fixInterrval);
            Assert.True(((Settings.SettingsComponentBase)fixInterval).IsDefault);
        }

        [Fact]
        public void StartupSettingsAreApplied()
        {
            IPositioningStartupSettings startup = mModel.Configuration.Startup;
            startup.StartGpsAtStartup = true;
            startup.IsAutoSensingEnabled = true;
            startup.Execute("Apply");

            int error = 0;
            // The stored value is the text "True", the bool written as a string.
            Assert.Equal("True", startup.GetStoredValue("StartGpsAtStartup"));
            Assert.True(Modem.GetGpsAutoSensingConfig(ref error).isAutoSensingEnabled);

            startup.StartGpsAtStartup = false;
            startup.IsAutoSensingEnabled = false;
            startup.Execute("Apply");
            Assert.False(Modem.GetGpsAutoSensingConfig(ref error).isAutoSensingEnabled);
        }

        [Fact]
        public void SuplSettingsAreAppliedToTheModemOrRejected()
        {
            int error = 0;
            // The modem's SUPL configuration is saved here and put back at the end, because the
            // modem is shared with the other tests.
            GpsSuplConfig original = Modem.GetGpsSuplConfig(ref error);
            ISuplConfig supl = mModel.Configuration.SuplConfig;

            mModel.UserState.Execute("OpenAdvancedSettings");
            supl.IsAutoConfig = false;
            supl.IsSlpAddressAutoConfig = false;
            supl.SLPAddress = "supl.calvalin.se";
            supl.APN = "supl.calvalin.se";
            supl.Execute("Apply");

            GpsSuplConfig applied = Modem.GetGpsSuplConfig(ref error);
            Assert.True(applied.enableSupl);
            Assert.Equal("supl.calvalin.se", applied.slpAddress);
            Assert.False(applied.isAutomaticSuplServerUsed);
            // Opening the advanced settings is expected to be this instance's first model event,
            // and Apply is expected to raise CloseAdvancedSettings.
            Assert.Equal("OpenAdvancedSettings", mModelEvents[0]);
            Assert.Contains("CloseAdvancedSettings", mModelEvents);

            supl.APN = "other.apn";
            // Reject is expected to bring the APN back to the value last applied.
            supl.Execute("Reject");
            Assert.Equal("supl.calvalin.se", supl.APN);

            Modem.SetGpsSuplConfig(original);
        }

        [Fact]
        public void SuplVerificationRequestIsAnswered()
        {
            // The pane of a request is built by SuplEventHandler.OnGpsSuplNotify, which uses WPF's MessageBoxButton:
            // the request reaches the modem unannounced, and the pane is added as OnGpsSuplNotify adds it.
            Modem.StopNotify(EventType.GPS_SUPL_NOTIFY);
            // Reference = id ties the pane's answer to this request on the modem.
            int id = Modem.ReceiveSuplNotification(GPSSuplNIMessageType.GPS_SUPL_NI_VERIFY, "Requestor", "Client");
            Modem.StartNotify(EventType.GPS_SUPL_NOTIFY);
            ISuplEventHandler handler = mModel.NotificationEventHandler;
            handler.AddNewEvent(new SuplEventObject { IsNotification = true, IsYesNoMode = true, Reference = id, MessageType = GPSSuplNIMessageType.GPS_SUPL_NI_VERIFY });
            Assert.True(handler.IsVisible);

            handler.Execute("EventYes");
            // The second click comes after the pane has closed; the asserts still expect answer
            // Yes, a hidden pane and Yes as the first history entry.
            handler.Execute("EventYes"); // a second click, after the pane has closed

            Assert.True(Modem.GetAnswer(id));
            Assert.False(handler.IsVisible);
            Assert.Equal("Yes", handler.History[0].Response);
        }

        [Fact]
        public void CertificateAndProvisioningRequestsAreAnswered()
        {
            // As above: DeviceCertification.OnCertificateUnknown uses WPF's MessageBoxButton.
            Modem.StopNotify(EventType.GetCertificateUnknown);
            int certificate = Modem.ReceiveUnknownCertificate(CertificateUnknownAppIdType.SUPL);
            Modem.StartNotify(EventType.GetCertificateUnknown);
            mModel.CertificatEventHandler.AddNewEvent(new SuplEventObject { IsNotification = false, IsYesNoMode = true, Reference = certificate });

            mModel.CertificatEventHandler.Execute("EventNo");
            mModel.CertificatEventHandler.Execute("EventNo"); // a second click, after the pane has closed

            Assert.False(Modem.GetAnswer(certificate));
            Assert.False(mModel.CertificatEventHandler.IsVisible);

            TestEnvironment.UserMessage.PinRequestReturnValue = "1234";
            int document = Modem.ReceiveProvisioningDocument(true);
            Assert.True(Modem.GetAnswer(document));
            Assert.Equal("1234", Modem.GetProvisioningPin(document));
        }

        [Fact]
        public void HelpOpensTheChapterOfTheTab()
        {
            string language = ((Message.Message)MbmPresentation.MbmMessage.ModemMessage).GetCurrentLanguageName();
            // Empty help files are created under the application path and current language, one
            // under _GPS and one at the top, so the help lookup finds a file; they are deleted at
            // the end.
            string[] helpFiles = new[] { "_GPS\\index.html", "\\index.html" };
            foreach (string helpFile in helpFiles)
            {
                string path = MbmFramework.FileSystem.ApplicationPath + language + helpFile;
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.WriteAllText(path, string.Empty);
            }

            // Tab 2 is selected only for the help command and reset to 0 afterwards, since the
            // shared model keeps it for the next tests.
            mModel.UserState.SelectedGuiTab = 2;
            mModel.MbmSystem.Execute("ShowHelp_GpsManager");
            mModel.UserState.SelectedGuiTab = 0;

            Assert.EndsWith("index.html?page=D003222", TestEnvironment.UserMessage.HelpFile);
            foreach (string helpFile in helpFiles)
            {
                File.Delete(MbmFramework.FileSystem.ApplicationPath + language + helpFile);
            }
        }

        #endregion

        #region Rules and error paths

        [Fact]
        public void NmeaSentenceSplitAcrossReadsIsParsedWhenComplete()
        {
            // This read stops inside the altitude field ("3"), so no altitude of 326.0 may appear
            // before the rest of the sentence arrives.
            Feed("$GPGGA,101010,5742.410,N,01156.515,E,1,05,1.0,3");
            Assert.NotEqual("326.0 M", mModel.NMEAReader.Altitude);

            // The rest, "26.0", completes the first sentence to 326.0. The test expects the
            // following sentence, with altitude 999.0, to leave that value unchanged.
            Feed("26.0,M,,,,*10\r\n$GPGGA,101010,5742.410,N,01156.515,E,1,05,1.0,999.0,M,,,,*00\r\n");
            Assert.Equal("326.0 M", mModel.NMEAReader.Altitude);
            Assert.Equal("N 57° 42.410'", mModel.NMEAReader.Latitude);
        }

        [Fact]
        public void NmeaEmptyFieldsGiveEmptyValues()
        {
            // A full fix is fed first, so the empty fields below must clear the values rather than
            // find them empty already.
            Feed("$GPGGA,123519,4807.038,N,01131.000,E,1,08,0.9,545.4,M,46.9,M,,*47\r\n");

            // RMC with status V and empty fields, then GGA with empty fields: every checked value
            // is expected to become an empty string, not to keep the old one.
            Feed("$GPRMC,000002.86,V,,,,,,,060180,,,N*7E\r\n$GPGGA,,,,,,0,00,0.5,,M,,,,*00\r\n");

            Assert.Equal(string.Empty, mModel.NMEAReader.Latitude);
            Assert.Equal(string.Empty, mModel.NMEAReader.Altitude);
            Assert.Equal(string.Empty, mModel.NMEAReader.Speed);
            Assert.Equal(string.Empty, mModel.NMEAReader.GPSTime);
        }

        [Fact]
        public void StoredModeTheModemDoesNotSupportFallsBackToStandalone()
        {
            IPositioningModeSettings mode = mModel.Configuration.Mode;
            mode.SelectedGpsMode = GPSMode.TIME_ACCURACY;
            mode.Execute("Apply");
            // TIME_ACCURACY is expected to be stored as "4" before UpdateGpsMode runs.
            Assert.Equal("4", mode.GetStoredValue("SelectedGpsMode"));

            mode.UpdateGpsMode();

            // After UpdateGpsMode the stored mode is expected to be "1", the same value SetDefault
            // stores in the earlier test.
            Assert.Equal("1", mode.GetStoredValue("SelectedGpsMode"));
        }

        [Fact]
        public void SuplApplyWithoutServerAddressIsRefused()
        {
            int error = 0;
            GpsSuplConfig before = Modem.GetGpsSuplConfig(ref error);
            ISuplConfig supl = mModel.Configuration.SuplConfig;
            supl.IsAutoConfig = false;
            supl.IsSlpAddressAutoConfig = false;
            // The address is a single space, so an address made only of whitespace is expected to
            // count as missing.
            supl.SLPAddress = " ";
            supl.APN = "supl.calvalin.se";

            supl.Execute("Apply");

            Assert.Equal(mModel.Message.MessageBoxServerAddressMissingText, TestEnvironment.UserMessage.LastMessage);
            Assert.Equal(before, Modem.GetGpsSuplConfig(ref error));
            // Besides the message, the refused Apply is expected to leave the modem's
            // configuration unchanged and to raise no model event.
            Assert.Empty(mModelEvents);
            // The unapplied edits are dropped here so they do not stay on the shared model for
            // later tests.
            supl.RejectChanges();
        }

        #endregion

        /// <summary>
        /// Gives the text to NMEAReader as its serial port would: the port is the modem's NMEA output (COM5).
        /// </summary>
        private void Feed(string text)
        {
            FieldInfo portField = typeof(NMEAReader).GetField("m_SerialPort", BindingFlags.Instance | BindingFlags.NonPublic);
            NmeaPortStandIn port = portField.GetValue(mModel.NMEAReader) as NmeaPortStandIn;
            if (port == null)
            {
                port = new NmeaPortStandIn();
                portField.SetValue(mModel.NMEAReader, port);
            }

            // The text is queued first, then the reader's private data handler is invoked with the
            // port as sender and null in place of the serial event arguments.
            port.Received = text;
            typeof(NMEAReader).GetMethod("OnDataReceived", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(mModel.NMEAReader, new object[] { port, null });
        }

        /// <summary>
        /// A port that always reports itself open, hands out the queued text once and does nothing
        /// on discard or dispose.
        /// </summary>
        private class NmeaPortStandIn : SerialPortEx
        {
            public string Received = string.Empty;

            public override bool IsOpen
            {
                get { return true; }
            }

            public override string ReadExisting()
            {
                // The queued text is cleared as it is read, so a second read returns an empty
                // string.
                string text = Received;
                Received = string.Empty;
                return text;
            }

            public override void DiscardInBuffer()
            {
            }

            public override void Dispose()
            {
            }
        }

        /// <summary>
        /// An empty subclass, so the customization keeps GPSCustomization's own members as they
        /// are.
        /// </summary>
        private class GpsCustomizationStandIn : GPSCustomization
        {
        }
    }
}
