/*
 * Drives the debug log viewer's model the way its windows do: opening a log file, copying and
 * pasting entries, filtering, time differences, clearing, the logging configuration, and lines
 * arriving from the module's debug port. The model is one static instance, built on the main
 * thread on first use and shared by every test. Because of that, each test instance subscribes
 * OnModelEvent in its constructor and removes it in Dispose, and filter and registry changes are
 * undone in finally blocks. Event messages are collected under a lock, because the model may raise
 * them while a test is polling with WaitFor.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Input;
using Calvalin.Mbm.Debug;
using Calvalin.Mbm.Model;
using Calvalin.Mbm.ModelComponent.Debug;
using Calvalin.Mbm.Utility;
using Xunit;

namespace Calvalin.Mbm.Tests.DbgView
{
    /// <summary>
    /// MBM DBG View's jobs through its model, as its windows drive it: the model is created and initialized
    /// once on the main thread, as MbmDbgViewApplication does.
    /// </summary>
    public class DbgViewTests : IDisposable
    {
        /// <summary>
        /// Three tab-separated entries (time, thread, severity, block, function, text) and one line
        /// that is skipped, which is why three entries are shown. Severity appears once as a name
        /// and twice as a number. The first and third entries are 2.5 seconds apart.
        /// </summary>
        private const string Log =
            "10:00:01.250\t1204\tINFO\t2\tCore.Connect\tconnect to network\n" +
            "10:00:02.000\t1204\t32\t2\tCore.Connect\tconnect failed\n" +
            "10:00:03.750\t3310\t16\t8\tMainWindow.Show\tdial up\n" +
            "a line that is not an entry\n";

        /// <summary>
        /// Lazy creates the model once, on first access, on the main thread as the application
        /// does; every later test sees the same instance and whatever state earlier tests left.
        /// </summary>
        private static readonly Lazy<MbmDbgViewModel> mModel = new Lazy<MbmDbgViewModel>(() =>
        {
            MbmDbgViewModel model = null;
            MbmFramework.Thread.ExecuteOnMainThread(() =>
            {
                model = ModelFactory.GetInstance<MbmDbgViewModel>();
                model.InitializeBackground();
            });
            return model;
        });

        /// <summary>
        /// Messages of the model's events for the current test; Open clears the list before each
        /// file is opened.
        /// </summary>
        private readonly List<string> mEvents = new List<string>();

        public DbgViewTests()
        {
            TestEnvironment.Use();
            Model.ModelEvent += OnModelEvent;
        }

        public void Dispose()
        {
            Model.ModelEvent -= OnModelEvent;
        }

        private void OnModelEvent(object sender, ModelEventArgs e)
        {
            // This lock pairs with the one in Open's WaitFor poll, since the event may arrive on a
            // thread other than the test's.
            lock (mEvents) { mEvents.Add(e.Message); }
        }

        private static MbmDbgViewModel Model
        {
            get { return mModel.Value; }
        }

        /// <summary>Opens the log as a file (the program's argument, the open command or a dropped file)</summary>
        private List<DbgEvent> Open(string log)
        {
            // Every call overwrites the same MbmDbg.log, so each open reads only the text it was
            // given.
            string path = Path.Combine(TestEnvironment.DataPath, "MbmDbg.log");
            File.WriteAllText(path, log);
            lock (mEvents) { mEvents.Clear(); }
            // The open is confirmed through the FileOpened event before the filtered list is read;
            // the assert fails if WaitFor gives up.
            Model.DbgFile.OpenFile(path);
            Assert.True(TestEnvironment.WaitFor(() => { lock (mEvents) { return mEvents.Contains("FileOpened"); } }));
            return Model.DbgEvents.FilterLogg.ToList();
        }

        private static string[] ShownTexts()
        {
            // Texts of the entries that pass the current view filter, in the order shown.
            return Model.DbgEvents.FilterLogg.Select(e => e.Text).ToArray();
        }

        [Fact]
        public void OpenedLogShowsItsEntriesAndCopiedEntriesPasteBack()
        {
            List<DbgEvent> shown = Open(Log);
            Assert.Equal(new[] { "connect to network", "connect failed", "dial up" }, shown.Select(e => e.Text));
            Assert.Equal(Severity.Info, shown[0].Severity);
            // Opening the same log again gives three entries, not six, so a new open replaces what
            // was loaded before.
            Assert.Equal(3, Open(Log).Count);

            ((ICommand)Model).Execute("Copy");
            Assert.Contains("Copy", mEvents);
            // The first two entries, in their ToString form and joined by newlines, stand for text
            // pasted back.
            string copied = string.Join(Environment.NewLine, shown.Take(2).Select(e => e.ToString()));
            // LoadEvents adds to the opened entries: 3 + 2 gives 5 rows, and the fifth (index 4)
            // equals the second original entry.
            Model.DbgFile.LoadEvents(copied);
            Assert.Equal(5, Model.DbgEvents.NbrOfRows);
            Assert.Equal(shown[1].ToString(), Model.DbgEvents.FilterLogg[4].ToString());
        }

        [Fact]
        public void FilterShowsEntriesBySeverityBlockThreadFunctionAndText()
        {
            Open(Log);
            DbgFilterComponent filter = Model.DbgEvents.ViewFilter;
            try
            {
                // With errors hidden, the severity 32 entry disappears, so 32 counts as an error
                // here.
                filter.FilterError = false;
                Assert.Equal(new[] { "connect to network", "dial up" }, ShownTexts());
                filter.FilterError = true;
                // Hiding the GUI block removes the block 8 entry in MainWindow.Show.
                filter.FilterGUI = false;
                Assert.Equal(new[] { "connect to network", "connect failed" }, ShownTexts());
                filter.FilterGUI = true;
                // Thread text 33 keeps thread 3310 and drops 1204.
                filter.FilterThread = "33";
                Assert.Equal(new[] { "dial up" }, ShownTexts());
                filter.FilterThread = string.Empty;
                filter.FilterFunction = "Show";
                Assert.Equal(new[] { "dial up" }, ShownTexts());
                filter.FilterFunction = string.Empty;
                // Two terms: an entry must contain connect and must not contain failed.
                filter.FilterText = "connect & !failed";
                Assert.Equal(new[] { "connect to network" }, ShownTexts());
            }
            finally
            {
                // Every filter is reset in finally because the view filter belongs to the shared
                // model.
                filter.FilterError = true;
                filter.FilterGUI = true;
                filter.FilterThread = string.Empty;
                filter.FilterFunction = string.Empty;
                filter.FilterText = string.Empty;
            }
        }

        [Fact]
        public void TimeBetweenSelectedEntriesIsFromFirstToLast()
        {
            List<DbgEvent> shown = Open(Log);
            // The difference runs from the first to the last given entry: 10:00:03.750 minus
            // 10:00:01.250 is 2.5 seconds, while a single entry gives zero.
            Model.DbgEvents.UpdateTimeDiff(shown);
            Assert.Equal(TimeSpan.FromSeconds(2.5), Model.DbgEvents.TimeDiff);
            Model.DbgEvents.UpdateTimeDiff(shown.Take(1).ToList());
            Assert.Equal(TimeSpan.Zero, Model.DbgEvents.TimeDiff);
        }

        [Fact]
        public void ClearLiveSessionEmptiesTheView()
        {
            Open(Log);
            ((ICommand)Model.DbgEvents).Execute(Comment.ClearLiveSession);
            // After the clear command, both the row count and the filtered list are empty.
            Assert.Equal(0, Model.DbgEvents.NbrOfRows);
            Assert.Empty(Model.DbgEvents.FilterLogg);
        }

        [Fact]
        public void ConfigurationWritesWMCoreLoggingToTheRegistryAndRestartsTheCore()
        {
            var registry = TestEnvironment.Registry;
            // The four registry values are saved first and written back in finally, since the test
            // changes them in the shared test registry.
            int level = registry.MbmDbgLevel, output = registry.MbmDbgLogEnabled;
            string file = registry.MbmDbgLogFile, port = registry.MbmDbgModulePort;
            try
            {
                ((ICommand)Model).Execute("OpenConfiguration");
                Assert.Contains("OpenConfiguration", mEvents);

                // Level 1 | 8 | 32 = 41 turns on Verbose, Info and Error and leaves Memory and
                // Warning off; output 1 turns on only the file output.
                registry.MbmDbgLevel = 1 | 8 | 32;
                registry.MbmDbgLogEnabled = 1;
                registry.MbmDbgLogFile = @"C:\WMCore.log";
                registry.MbmDbgModulePort = "COM7";
                DbgConfigComponent config = Model.DbgConfig;
                // InitializeComponent reads the registry values into the configuration's flags,
                // file name and port.
                config.InitializeComponent();
                Assert.True(config.Verbose && config.Info && config.Error && config.FileOut);
                Assert.False(config.Memory || config.Warning || config.MbmDbg || config.WinDbg);
                Assert.Equal(@"C:\WMCore.log", config.FileName);
                Assert.Equal("COM7", config.Port);

                // Adding Warning raises the level to 1 | 8 | 16 | 32 = 57, so Warning is bit 16;
                // adding WinDbg makes the output 1 | 4 = 5.
                config.Warning = true;
                config.WinDbg = true;
                config.Port = "COM9";
                // Any message shown during Apply returns Yes.
                TestEnvironment.UserMessage.ShowReturnValue = MbmDialogResult.Yes;
                ((ICommand)config).Execute("Apply");
                Assert.Equal(1 | 8 | 16 | 32, registry.MbmDbgLevel);
                Assert.Equal(1 | 4, registry.MbmDbgLogEnabled);
                Assert.Equal("COM9", registry.MbmDbgModulePort);
                // Mono has no service control: the restart of WMCoreService is tried and its failure shown
                Assert.StartsWith("Failed to Restart the service", TestEnvironment.UserMessage.LastMessage);
                Assert.Contains("CloseConfiguration", mEvents);
            }
            finally
            {
                registry.MbmDbgLevel = level;
                registry.MbmDbgLogEnabled = output;
                registry.MbmDbgLogFile = file;
                registry.MbmDbgModulePort = port;
            }
        }

        [Fact]
        public void LinesFromTheModulesDebugPortReachTheLiveView()
        {
            ((ICommand)Model.DbgEvents).Execute(Comment.ClearLiveSession);
            // an information packet of the debug mux, as the listener reads it from the port: type, sequence
            // numbers, the channel and two lines of the module's log
            byte[] body = new byte[] { (byte)DebugMuxPacket.DebugMuxMessageType.INFORMATION, 0, 0, 0 }
                .Concat(Encoding.ASCII.GetBytes("radio on\nnetwork found\n")).ToArray();
            // The packet is built over the whole body and must parse before it is handed on.
            DebugMuxPacket packet = new DebugMuxPacket(body, 0, body.Length);
            Assert.True(packet.Parse());
            // HandleRequest is not public, so it is called by reflection on a new listener, the
            // way the listener would call it after reading the packet.
            typeof(DebugMuxListener).GetMethod("HandleRequest", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(new DebugMuxListener(), new object[] { packet });

            // The lines reach the live view later, so the count is polled; each newline-ended line
            // becomes one entry, two in this case.
            Assert.True(TestEnvironment.WaitFor(() => Model.DbgEvents.FilterLogg.Count == 2));
            Assert.Equal(new[] { "radio on", "network found" }, ShownTexts());
            Assert.Equal(2, Model.DbgEvents.NbrOfRows);
        }

        [Fact]
        public void ParseTakesOnlyLinesOfSixFieldsAndReadsSeverityNames()
        {
            // A line with five tab fields is rejected with null.
            Assert.Null(DbgEvent.Parse("10:00:01\t12\tINFO\t2\tonly five fields"));
            // With seven fields, everything after the fifth stays together as the text, tab
            // included; WARN maps to Warning, and the unknown block x shows as Unknown.
            DbgEvent entry = DbgEvent.Parse("10:00:01\t12\tWARN\tx\tF\ttext\twith a tab");
            Assert.Equal(Severity.Warning, entry.Severity);
            Assert.Equal("Unknown", entry.BlockText);
            Assert.Equal("text\twith a tab", entry.Text);
        }

        [Fact]
        public void TextFilterJoinsOrInsideAndAndNegatesWithExclamationMark()
        {
            Open(Log);
            DbgFilterComponent filter = Model.DbgEvents.ViewFilter;
            try
            {
                // Or binds inside And, giving (DIAL or network) and not failed; DIAL matches dial
                // up, so matching ignores case.
                filter.FilterText = "DIAL | network & !failed";
                Assert.Equal(new[] { "connect to network", "dial up" }, ShownTexts());
                // Two negated terms keep only the entry containing neither up nor network.
                filter.FilterText = "!up & !network";
                Assert.Equal(new[] { "connect failed" }, ShownTexts());
            }
            finally
            {
                filter.FilterText = string.Empty;
            }
        }
    }
}
