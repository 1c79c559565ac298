/*
 * Checks that the activation reminder data source saves and loads on a file system rooted in a
 * test folder, and that modem message texts come out in English. The file system is a shared
 * global, so the first test swaps it out and puts the original back in finally. A fresh data
 * source instance is used for each call, so what is read back comes from the file and not from one
 * object's memory.
 */
using System;
using System.IO;
using Calvalin.Mbm.DataAccess;
using Calvalin.Mbm.FileSystem;
using Xunit;

namespace Calvalin.Mbm.Tests.Framework
{
    public class DataAndMessageTests
    {
        public DataAndMessageTests()
        {
            TestEnvironment.Use();
        }

        [Fact]
        public void DataSourceReadsBackWhatItSavedAndStartsEmptyFromACorruptFile()
        {
            IFileSystemManager shared = MbmFramework.FileSystem;
            string folder = Path.Combine(TestEnvironment.DataPath, "DataSource");
            MbmFramework.FileSystem = new FileSystemManager(folder);
            try
            {
                DateTime shown = new DateTime(2026, 11, 30, 12, 0, 0);
                new ActivationReminderDataSource().SetActivationReminderData(
                    new ActivationReminderData { lastICCIDDisplayed = "8946012345", lastTimeDisplayed = shown, remindIn7Days = true });

                ActivationReminderData data;
                new ActivationReminderDataSource().GetActivationReminderData("8946012345", out data);
                Assert.Equal("8946012345", data.lastICCIDDisplayed);
                Assert.Equal(shown, data.lastTimeDisplayed);
                Assert.True(data.remindIn7Days);

                // An unclosed element makes the file unreadable as XML; loading then returns empty
                // data instead of throwing, with an empty ICCID and no reminder.
                File.WriteAllText(Path.Combine(folder, "ActivationReminder.xml"), "<ActivationReminder><SIMCard>");
                new ActivationReminderDataSource().GetActivationReminderData("8946012345", out data);
                Assert.Equal(string.Empty, data.lastICCIDDisplayed);
                Assert.False(data.remindIn7Days);
            }
            finally
            {
                MbmFramework.FileSystem = shared;
            }
        }

        [Fact]
        public void MessageTextsComeFromTheProgramsEnglishStringsThenTheGenericOnes()
        {
            // These texts depend on the current language being English, which the language test
            // restores after switching.
            Assert.Equal(" attempts left", MbmPresentation.MbmMessage.ModemMessage.SimVerifyAttemptsLeft);
            Assert.Equal("Changes made", MbmPresentation.MbmMessage.ModemMessage.MessageBoxChangesMadeHeader);
        }
    }
}
