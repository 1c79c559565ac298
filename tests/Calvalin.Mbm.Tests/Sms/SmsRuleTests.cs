/*
 * Checks the rules and error paths behind the SMS jobs: failed sends and retries, missing
 * recipients, a full SIM, phone book import and export, text length limits, reply, forward and
 * resend, contact and group numbers, vCard messages and a second data folder. As in the job tests,
 * each test drives a fresh MessagingModel from SmsUtility.Start through named commands, then
 * inspects the objects, the stored data and MBM.Device.StandIn. Tests that change shared settings,
 * the radio state or the SIM contents undo those changes in a finally block. A failing assert
 * therefore does not leave the device or the configuration changed.
 */
using System.IO;
using System.Linq;
using Calvalin.MBM;
using Calvalin.Mbm.Enums;
using Calvalin.Mbm.Model;
using Calvalin.Mbm.ModelComponent;
using Calvalin.Mbm.ModelObject;
using Xunit;

namespace Calvalin.Mbm.Tests.Sms
{
    /// <summary>
    /// The rules and error paths the jobs of the SMS utility rest on.
    /// </summary>
    public class SmsRuleTests
    {
        /// <summary>
        /// xUnit builds a new instance of this class for each test, so every test works on its own
        /// model.
        /// </summary>
        private readonly MessagingModel mModel;

        public SmsRuleTests()
        {
            mModel = SmsUtility.Start();
        }

        [Fact]
        public void AnSmsTheModemCannotSendStaysUnsentAndIsSentAgainWhenServiceReturns()
        {
            int error = 0;
            // The current radio mode is read first so the radio can be switched off and back on in
            // that same mode.
            RadioMode mode = MBM.Device.StandIn.GetRadioMode(ref error);
            // AutoRetrySending is turned on and applied before the radio goes off, so the failed
            // SMS can be sent again later without any further command.
            mModel.Configuration.AutoRetrySending = true;
            SmsUtility.Execute(mModel.Configuration, "ApplySend");
            MBM.Device.StandIn.SetRadioState(false, mode);
            try
            {
                mModel.SendMessage.SendToContact = "+46701120101";
                mModel.SendMessage.NewSMS.Text = "Rule: no service";
                SmsUtility.Execute(mModel.SendMessage, "SendSms");
                SMSObject sms = mModel.SMSList.SMSs.Single(s => s.Text == "Rule: no service");
                // With the radio off, the send must fail with error code "2200" on the first
                // receiver while the SMS stays in the Outbox.
                Assert.True(TestEnvironment.WaitFor(() => sms.Recivers.GetFirst().SendErrorCode == "2200"));
                Assert.Equal(SMSGuiStatus.Outbox, sms.Status);

                // Only the radio is switched back on and no command is run. The retry alone must
                // move the SMS to Sent.
                MBM.Device.StandIn.SetRadioState(true, mode);
                Assert.True(TestEnvironment.WaitFor(() => sms.Status == SMSGuiStatus.Sent));
            }
            finally
            {
                // The radio is switched on again even if it already is, and auto retry is turned
                // off and applied, so later tests start from the usual settings.
                MBM.Device.StandIn.SetRadioState(true, mode);
                mModel.Configuration.AutoRetrySending = false;
                SmsUtility.Execute(mModel.Configuration, "ApplySend");
            }
        }

        [Fact]
        public void AnSmsWithoutRecipientIsNotSent()
        {
            // With an empty recipient field, SendSms must show ErrorMessageNoReciever and store
            // nothing. The text is cleared afterwards so it does not carry over.
            mModel.SendMessage.SendToContact = string.Empty;
            mModel.SendMessage.NewSMS.Text = "Rule: nobody";

            SmsUtility.Execute(mModel.SendMessage, "SendSms");

            Assert.Equal(mModel.Message.ErrorMessageNoReciever, TestEnvironment.UserMessage.LastMessage);
            Assert.DoesNotContain(mModel.SMSList.SMSs, s => s.Text == "Rule: nobody");
            SmsUtility.Execute(mModel.SendMessage, "ClearNewSms");
        }

        [Fact]
        public void AFullSimIsReportedAndTakesNoMoreSms()
        {
            SMSObject first = SmsUtility.Receive("+46709990111", "Rule: fills the SIM");
            SMSObject second = SmsUtility.Receive("+46709990112", "Rule: finds the SIM full");
            int error = 0;
            var fillers = new System.Collections.Generic.List<int>();
            // Fills the SIM until at most one slot is free. For example, with 10 slots and 3 used,
            // fillers are saved until 9 are used, when the difference of 1 ends the loop. The
            // index that SaveSMS returns for each filler is kept so finally can delete it.
            while (MBM.Device.StandIn.GetSMSStorageStatus(ref error).spaceOnSIM - MBM.Device.StandIn.GetSMSStorageStatus(ref error).nbrOfSMSOnSIM > 1)
            {
                fillers.Add(MBM.Device.StandIn.SaveSMS(new SMSContent { phoneNumber = "+46709990110", text = "filler" }, ref error));
            }
            try
            {
                // The first SMS takes the last free slot. It must be saved, and the out-of-memory
                // notice must be shown because the SIM is now full.
                SmsUtility.Execute(first, "ToggleSimStored");
                Assert.True(TestEnvironment.WaitFor(() => first.IsSMSSavedOnSIM && !first.IsProcessing));
                Assert.Equal(mModel.Message.MessageBoxOutOfMemoryText, TestEnvironment.UserMessage.LastMessage);

                // The second SMS finds no free slot, so the full-storage message must be shown and
                // the SMS must not be saved.
                SmsUtility.Execute(second, "ToggleSimStored");
                Assert.True(TestEnvironment.WaitFor(() => TestEnvironment.UserMessage.LastMessage == mModel.Message.SimSmsStorageIsFull && !second.IsProcessing));
                Assert.False(second.IsSMSSavedOnSIM);
            }
            finally
            {
                // Fillers are deleted by their saved indices, and the first SMS is toggled off the
                // SIM, so none of this test's messages stay on the SIM.
                foreach (int index in fillers)
                {
                    MBM.Device.StandIn.DeleteSMS(index, ref error);
                }
                SmsUtility.Execute(first, "ToggleSimStored");
                TestEnvironment.WaitFor(() => !first.IsSMSSavedOnSIM && !first.IsProcessing);
            }
        }

        [Fact]
        public void AnImportFileThatIsNotAPhoneBookImportsNothing()
        {
            // An XML file that is not shaped like a phone book must make ImportPhoneBook return
            // false. The text file holds one line with a name and number and one line with
            // neither, and its result is not checked. Neither import may add a post in memory or
            // in the stored data.
            int before = mModel.PhoneBook.PhoneBookLength;
            string xml = Path.Combine(TestEnvironment.DataPath, "not-a-phonebook.xml");
            File.WriteAllText(xml, "<PhoneBook><Post><Name>Nils Rule</Name></Post></PhoneBook>");
            string text = Path.Combine(TestEnvironment.DataPath, "not-a-phonebook.csv");
            File.WriteAllText(text, "Nils Rule +46701120401\r\nno numbers here\r\n");

            Assert.False(mModel.PhoneBook.ImportPhoneBook(xml));
            mModel.PhoneBook.ImportPhoneBook(text);

            Assert.Equal(before, mModel.PhoneBook.PhoneBookLength);
            Assert.DoesNotContain(DataAccess.DataSourceFactory.PhoneBookXmlData.GetPosts(), p => p.Name.StartsWith("Nils Rule"));
        }

        [Fact]
        public void ThePhoneBookIsExportedAndImportedAsXmlAndCsv()
        {
            // The contact gets a home number as well as a mobile number, so both export files must
            // carry two numbers.
            PhoneBookPostObject post = SmsUtility.SaveContact("Doris Rule", "+46701120501");
            post.HomeNumber = "+4687120501";
            SmsUtility.Execute(post, "SavePost");
            string xml = Path.Combine(TestEnvironment.DataPath, "export.xml");
            string csv = Path.Combine(TestEnvironment.DataPath, "export.csv");
            Assert.True(PhoneBook.Instance.ExportPhoneBook(xml));
            Assert.True(PhoneBook.Instance.ExportPhoneBook(csv));
            // In the CSV export, the home number must appear on a line of its own: the name
            // followed by /H, a comma and the number.
            Assert.Contains("Doris Rule/H,+4687120501", File.ReadAllLines(csv));
            // Yes is set here for the delete prompt, and it also answers the deletes of the
            // imported posts at the end.
            TestEnvironment.UserMessage.ShowReturnValue = MbmDialogResult.Yes;
            SmsUtility.Execute(post, "DeletePost");

            // With the original deleted, importing both files must produce two separate Doris Rule
            // posts, each with both numbers, in memory and on disk.
            Assert.True(mModel.PhoneBook.ImportPhoneBook(xml));
            Assert.True(mModel.PhoneBook.ImportPhoneBook(csv));

            var imported = mModel.PhoneBook.ThePhoneBook.Where(p => p.Name == "Doris Rule").ToList();
            Assert.Equal(2, imported.Count);
            Assert.All(imported, p => Assert.Equal("+46701120501", p.MobileNumber));
            Assert.All(imported, p => Assert.Equal("+4687120501", p.HomeNumber));
            Assert.Equal(2, DataAccess.DataSourceFactory.PhoneBookXmlData.GetPosts().Count(p => p.Name == "Doris Rule"));
            foreach (PhoneBookPostObject p in imported)
            {
                SmsUtility.Execute(p, "DeletePost");
            }
        }

        [Fact]
        public void ALongTextIsCutToTheAllowedPartsUnlessTheSettingsAllowMore()
        {
            // 170 characters exceed one 160-character part, so by default the text must be cut to
            // 160, both in the model and in the text box.
            string text = new string('a', 170);
            mModel.SendMessage.NewSMS.Text = text;
            Assert.Equal(160, mModel.SendMessage.NewSMS.Text.Length);
            Assert.Equal(new string('a', 160), SmsUtility.MessageTextBox);

            // With two parts allowed, all 170 characters must be kept and counted as two messages.
            // Finally clears the text and sets MaxConcatenated back to 1.
            mModel.Configuration.MaxConcatenated = 2;
            SmsUtility.Execute(mModel.Configuration, "ApplyConfig");
            try
            {
                mModel.SendMessage.NewSMS.Text = text;
                Assert.Equal(text, mModel.SendMessage.NewSMS.Text);
                Assert.Equal(2, mModel.SendMessage.NewSMS.NbrOfMessagesInSMS);
            }
            finally
            {
                SmsUtility.Execute(mModel.SendMessage, "ClearNewSms");
                mModel.Configuration.MaxConcatenated = 1;
                SmsUtility.Execute(mModel.Configuration, "ApplyConfig");
            }
        }

        [Fact]
        public void AReplyGoesToTheSenderWithItsTextAsTheSettingsSay()
        {
            SMSObject received = SmsUtility.Receive("+46709990701", "Rule: answer me");
            // With IncludeSMSBodyInReply on, a reply must open the NewMessage tab addressed to the
            // sender (the number and a semicolon once spaces are stripped), with the received text
            // as the body.
            mModel.Configuration.IncludeSMSBodyInReply = true;
            SmsUtility.Execute(mModel.Configuration, "ApplySend");
            try
            {
                mModel.UserState.ShowSMS(received);
                SmsUtility.Execute(received, "ReplyToSms");

                Assert.Equal((int)SMSGuiTabs.NewMessage, mModel.UserState.SelectedTab);
                Assert.Equal("+46709990701;", mModel.SendMessage.SendToContact.Replace(" ", ""));
                Assert.Equal("Rule: answer me", mModel.SendMessage.NewSMS.Text);
            }
            finally
            {
                SmsUtility.Execute(mModel.SendMessage, "ClearNewSms");
                mModel.Configuration.IncludeSMSBodyInReply = false;
                SmsUtility.Execute(mModel.Configuration, "ApplySend");
            }
        }

        [Fact]
        public void AForwardTakesTheTextAndAResendSendsAgainToTheSameRecipients()
        {
            SMSObject sent = SmsUtility.Send("+46701120801", "Rule: once more");

            // Forwarding must copy the text but leave the recipient field empty.
            mModel.UserState.ShowSMS(sent);
            SmsUtility.Execute(sent, "ForwardSms");
            Assert.Equal("Rule: once more", mModel.SendMessage.NewSMS.Text);
            Assert.Equal(string.Empty, mModel.SendMessage.SendToContact);
            SmsUtility.Execute(mModel.SendMessage, "ClearNewSms");

            mModel.UserState.ShowSMS(sent);
            // Resend must create a second SMS with the same text rather than reuse the first. Both
            // copies must reach Sent and both must go to the same number.
            SmsUtility.Execute(sent, "ResendOpenSms");
            var copies = mModel.SMSList.SMSs.Where(s => s.Text == "Rule: once more").ToList();
            Assert.Equal(2, copies.Count);
            Assert.True(TestEnvironment.WaitFor(() => copies.All(s => s.Status == SMSGuiStatus.Sent)));
            Assert.All(copies, s => Assert.Equal("+46701120801", s.Recivers.GetFirst().PhoneNumber));
        }

        [Fact]
        public void AnSmsToAContactOrAGroupGoesToTheirChosenNumbers()
        {
            // Erik has only a work number, so SendSms on his contact must switch to the NewMessage
            // tab and address that work number.
            PhoneBookPostObject erik = SmsUtility.SaveContact("Erik Rule", string.Empty);
            erik.WorkNumber = "+4687120901";
            SmsUtility.Execute(erik, "SavePost");
            PhoneBookPostObject frida = SmsUtility.SaveContact("Frida Rule", "+46701120902");
            frida.HomeNumber = "+4687120902";
            SmsUtility.Execute(frida, "SavePost");

            SmsUtility.Execute(erik, "SendSms");
            Assert.Equal((int)SMSGuiTabs.NewMessage, mModel.UserState.SelectedTab);
            mModel.SendMessage.NewSMS.Text = "Rule: to Erik";
            SmsUtility.Execute(mModel.SendMessage, "SendSms");
            Assert.Equal("+4687120901", mModel.SMSList.SMSs.Single(s => s.Text == "Rule: to Erik").Recivers.GetFirst().PhoneNumber);

            // In the group, Frida's home number is the one selected. The group SMS must have that
            // number as its single receiver, not her mobile number.
            SmsUtility.Execute(mModel.Groups, "AddGroup");
            ContactGroupObject group = mModel.Groups.SelectedGroup;
            group.Name = "Rule group";
            frida.HomeNumberIsSelected = true;
            SmsUtility.Execute(group, "SaveContactGroup");
            SmsUtility.Execute(group, "SendSmsToContactGroup");
            mModel.SendMessage.NewSMS.Text = "Rule: to the group";
            SmsUtility.Execute(mModel.SendMessage, "SendSms");
            Assert.Equal("+4687120902", mModel.SMSList.SMSs.Single(s => s.Text == "Rule: to the group").Recivers.TheRecivers.Single().PhoneNumber);
            mModel.Groups.RemoveGroup(group);
        }

        [Fact]
        public void AVCardSmsIsSavedAsAContact()
        {
            // The body is a vCard with a full name and a cell number. AddVCardToPhonebook must
            // mark the SMS as saved and create a contact under that name, found by the cell number
            // in memory and present in the stored data.
            SMSObject sms = SmsUtility.Receive("+46709991001", "BEGIN:VCARD\r\nVERSION:2.1\r\nN:Rule;Greta\r\nFN:Greta Rule\r\nTEL;CELL:+46701121001\r\nEND:VCARD");
            Assert.True(sms.IsVCard);

            SmsUtility.Execute(sms, "AddVCardToPhonebook");

            Assert.True(sms.IsVCardSavedToPhoneBook);
            Assert.Equal("Greta Rule", mModel.PhoneBook.GetPost("+46701121001").Name);
            Assert.Contains(DataAccess.DataSourceFactory.PhoneBookXmlData.GetPosts(), p => p.Name == "Greta Rule");
        }

        [Fact]
        public void AnotherDataFolderHoldsItsOwnSmsStore()
        {
            SMSObject first = SmsUtility.Receive("+46709991101", "Rule: in the first folder");
            // Applying a custom data folder must load the list from that folder, so the message
            // received earlier is absent there. Restoring the default folder in finally must bring
            // that message back and leave out the one received in the other folder.
            string folder = Path.Combine(TestEnvironment.DataPath, "other-sms-folder") + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(folder);
            mModel.Configuration.UseCustomDataPath = true;
            mModel.Configuration.SmsDataPath = folder;
            SmsUtility.Execute(mModel.Configuration, "ApplyConfig");
            try
            {
                Assert.DoesNotContain(mModel.SMSList.SMSs, s => s.Text == first.Text);
                SmsUtility.Receive("+46709991102", "Rule: in the other folder");
            }
            finally
            {
                mModel.Configuration.UseCustomDataPath = false;
                mModel.Configuration.SmsDataPath = string.Empty;
                SmsUtility.Execute(mModel.Configuration, "ApplyConfig");
            }

            Assert.Contains(mModel.SMSList.SMSs, s => s.Text == first.Text);
            Assert.DoesNotContain(mModel.SMSList.SMSs, s => s.Text == "Rule: in the other folder");
        }
    }
}
