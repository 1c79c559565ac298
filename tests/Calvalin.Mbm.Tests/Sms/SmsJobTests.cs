/*
 * Drives the SMS utility end to end through the MessagingModel that SmsUtility.Start returns, with
 * one test for each job a user performs. Each test sets model properties and runs named commands
 * through SmsUtility.Execute in the order the windows would. It then checks the in-memory objects,
 * the stored copies read back through SmsUtility.OnDisk or the data sources, and the state of
 * MBM.Device.StandIn. Work that completes later, such as sending or SIM storage, is awaited with
 * TestEnvironment.WaitFor, and prompts are answered beforehand through
 * TestEnvironment.UserMessage.ShowReturnValue. Message texts and numbers carry the job number, so
 * a lookup by text finds only that test's own objects.
 */
using System.Linq;
using Calvalin.MBM;
using Calvalin.Mbm.Enums;
using Calvalin.Mbm.MbmProcess;
using Calvalin.Mbm.Model;
using Calvalin.Mbm.ModelObject;
using Xunit;

namespace Calvalin.Mbm.Tests.Sms
{
    /// <summary>
    /// The jobs of the SMS utility, each driven through MessagingModel as its windows drive it.
    /// </summary>
    public class SmsJobTests
    {
        /// <summary>
        /// xUnit builds a new instance of this class for every test, so each test works on the
        /// model from its own SmsUtility.Start call.
        /// </summary>
        private readonly MessagingModel mModel;

        public SmsJobTests()
        {
            mModel = SmsUtility.Start();
        }

        [Fact]
        public void Job01_StartSetsTheModemToAnnounceSmsAndShowSmsOpensTheGivenOne()
        {
            // Starting the utility is expected to have put MBM.Device.StandIn into SMSMode.Real
            // before any message arrives.
            Assert.Equal(SMSMode.Real, MBM.Device.StandIn.SmsMode);

            SMSObject sms = SmsUtility.Receive("+46709990101", "Job 1: open me");
            // Raises the request to show an SMS by its ID. The model must then raise
            // ShowMainWindow and select the very same object as SMSToShow, not an equal copy.
            InterProcessEvent.TriggerShowSms(sms.ID);

            Assert.True(TestEnvironment.WaitFor(() => SmsUtility.HasModelEvent("ShowMainWindow")));
            Assert.Same(sms, mModel.UserState.SMSToShow);
        }

        [Fact]
        public void Job02_FoldersListTheirMessagesSortedAndReadingMarksTheSmsRead()
        {
            SMSObject older = SmsUtility.Receive("+46709990201", "Job 2: older");
            // The pause gives the two messages different receipt times, so the date sort below has
            // a defined order between them.
            System.Threading.Thread.Sleep(20);
            SMSObject newer = SmsUtility.Receive("+46709990202", "Job 2: newer");
            // With the Messages tab showing the Sent folder, a freshly received message must be
            // filtered out of FilteredMessages.
            mModel.UserState.SelectedTab = (int)SMSGuiTabs.Messages;
            mModel.UserState.SelectedMessageTab = (int)SMSMessageTabs.Sent;
            Assert.DoesNotContain(newer, mModel.SMSList.FilteredMessages);

            mModel.UserState.SelectedMessageTab = (int)SMSMessageTabs.Inbox;
            // FilteredMessages is read again after each SortOrder change. Ascending must put the
            // older message first and descending the newer one.
            mModel.SMSList.SortOrder = SmsSortOrder.DateTimeAsc;
            var list = mModel.SMSList.FilteredMessages;
            Assert.True(list.IndexOf(older) < list.IndexOf(newer));
            mModel.SMSList.SortOrder = SmsSortOrder.DateTimeDesc;
            list = mModel.SMSList.FilteredMessages;
            Assert.True(list.IndexOf(newer) < list.IndexOf(older));

            // Showing the SMS and then closing it through the list marks it read. The status is
            // checked both on the object and on its stored copy.
            mModel.UserState.ShowSMS(newer);
            SmsUtility.Execute(mModel.SMSList, "CloseOpenSms");

            Assert.Equal(SMSStatus.Opened, newer.SMSStatus);
            Assert.Equal(SMSStatus.Opened, SmsUtility.OnDisk(newer).SMSStatus);
        }

        [Fact]
        public void Job03_AnSmsGoesToAPickedContactAndATypedNumber()
        {
            // Anna is picked by selecting her mobile number while the picker is open. The typed
            // number is appended to SendToContact after the pick, separated by a space.
            PhoneBookPostObject anna = SmsUtility.SaveContact("Anna Job3", "+46701110301");
            SmsUtility.Execute(mModel.SendMessage, "OpenPhoneBookToPickContacts");
            Assert.True(mModel.UserState.ShowAddNbrFromPhoneBook);
            anna.MobileNumberIsSelected = true;
            SmsUtility.Execute(mModel.SendMessage, "AddContactsFromPhoneBookToSmsOk");
            mModel.SendMessage.SendToContact += " +46701110302";
            mModel.SendMessage.NewSMS.Text = "Job 3: to two";

            SmsUtility.Execute(mModel.SendMessage, "SendSms");

            // The sent SMS is found by its unique text. Its receivers must keep the order
            // picked-then-typed, and each one must reach SMSStatus.Sent once the SMS shows
            // SMSGuiStatus.Sent.
            SMSObject sent = mModel.SMSList.SMSs.Single(s => s.Text == "Job 3: to two");
            Assert.Equal(new[] { "+46701110301", "+46701110302" }, sent.Recivers.TheRecivers.Select(r => r.PhoneNumber));
            Assert.True(TestEnvironment.WaitFor(() => sent.Status == SMSGuiStatus.Sent));
            Assert.All(sent.Recivers.TheRecivers, r => Assert.Equal(SMSStatus.Sent, r.SMSStatus));
        }

        [Fact]
        public void Job04_ADraftIsSavedEditedAndSent()
        {
            mModel.SendMessage.SendToContact = "+46701110401";
            mModel.SendMessage.NewSMS.Text = "Job 4: draft";
            // Saving as a draft must store the SMS with SMSGuiStatus.Drafts.
            SmsUtility.Execute(mModel.SendMessage, "SaveNewSmsAsDraft");
            SMSObject draft = mModel.SMSList.SMSs.Single(s => s.Text == "Job 4: draft");
            Assert.Equal(SMSGuiStatus.Drafts, SmsUtility.OnDisk(draft).Status);

            // Editing the open draft puts the same object back into SendMessage.NewSMS and
            // rebuilds the recipient field. With spaces stripped, that field must read as the
            // number followed by a semicolon.
            mModel.UserState.ShowSMS(draft);
            SmsUtility.Execute(draft, "EditOpenSms");
            Assert.Same(draft, mModel.SendMessage.NewSMS);
            Assert.Equal("+46701110401;", mModel.SendMessage.SendToContact.Replace(" ", ""));
            // The text is changed on the draft object itself, which is now NewSMS, so the edited
            // text is what gets sent and stored.
            draft.Text = "Job 4: edited draft";
            SmsUtility.Execute(mModel.SendMessage, "SendSms");

            Assert.True(TestEnvironment.WaitFor(() => draft.Status == SMSGuiStatus.Sent));
            Assert.Equal("Job 4: edited draft", SmsUtility.OnDisk(draft).Text);
            // Once sent, the SMS must no longer appear in the drafts list.
            Assert.DoesNotContain(draft, mModel.SMSList.GetFilteredList(SMSGuiStatus.Drafts));

            // The contact has both a mobile and a home number, and only the home number is picked.
            // The draft's first receiver must therefore be the home number, not the mobile one.
            PhoneBookPostObject david = SmsUtility.SaveContact("David Job4", "+46701110402");
            david.HomeNumber = "+4687110402";
            SmsUtility.Execute(david, "SavePost");
            SmsUtility.Execute(mModel.SendMessage, "OpenPhoneBookToPickContacts");
            david.HomeNumberIsSelected = true;
            SmsUtility.Execute(mModel.SendMessage, "AddContactsFromPhoneBookToSmsOk");
            mModel.SendMessage.NewSMS.Text = "Job 4: draft to a picked number";
            SmsUtility.Execute(mModel.SendMessage, "SaveNewSmsAsDraft");
            Assert.Equal("+4687110402", mModel.SMSList.SMSs.Single(s => s.Text == "Job 4: draft to a picked number").Recivers.GetFirst().PhoneNumber);
        }

        [Fact]
        public void Job05_AnSmsGoesToTheSimToTrashBackAndIsDeletedForGood()
        {
            SMSObject sms = SmsUtility.Receive("+46709990501", "Job 5: keep, trash, recover, delete");
            mModel.UserState.SelectedTab = (int)SMSGuiTabs.Messages;
            mModel.UserState.SelectedMessageTab = (int)SMSMessageTabs.Inbox;

            // SIM storage completes later, so the test waits until the flag is set and processing
            // is over before it looks for the text among the SIM's messages.
            SmsUtility.Execute(sms, "ToggleSimStored");
            Assert.True(TestEnvironment.WaitFor(() => sms.IsSMSSavedOnSIM && !sms.IsProcessing));
            Assert.Contains(SmsUtility.SimMessages(), m => m.text == sms.Text);

            mModel.UserState.ShowSMS(sms);
            // Deleting an open SMS that is not in the trash moves it to SMSGuiStatus.Trash and
            // also removes its copy from the SIM.
            SmsUtility.Execute(sms, "DeleteOpenSms");
            Assert.Equal(SMSGuiStatus.Trash, sms.Status);
            Assert.DoesNotContain(SmsUtility.SimMessages(), m => m.text == sms.Text);

            mModel.UserState.ShowSMS(sms);
            // Recovering must return the SMS to the Inbox, the folder it was received into.
            SmsUtility.Execute(sms, "RecoverSmsFromTrash");
            Assert.Equal(SMSGuiStatus.Inbox, sms.Status);

            mModel.UserState.ShowSMS(sms);
            // This delete, run through the list, moves the recovered SMS to the trash again, as
            // its stored copy shows.
            SmsUtility.Execute(mModel.SMSList, "DeleteOpenSms");
            Assert.Equal(SMSGuiStatus.Trash, SmsUtility.OnDisk(sms).Status);
            // The next delete is made on the SMS already in the trash, with IsReplyRequested set
            // and the prompt answered Cancel. The SMS must stay in the list and must not be left
            // marked as processing.
            sms.IsReplyRequested = true;
            mModel.UserState.ShowSMS(sms);
            TestEnvironment.UserMessage.ShowReturnValue = MbmDialogResult.Cancel;
            SmsUtility.Execute(mModel.SMSList, "DeleteOpenSms");
            Assert.Contains(sms, mModel.SMSList.SMSs);
            Assert.False(sms.IsProcessing);
            // When the prompt is answered OK, the delete from the trash is final: the SMS leaves
            // the list and OnDisk finds no stored copy.
            TestEnvironment.UserMessage.ShowReturnValue = MbmDialogResult.OK;
            mModel.UserState.ShowSMS(sms);
            SmsUtility.Execute(mModel.SMSList, "DeleteOpenSms");
            Assert.DoesNotContain(sms, mModel.SMSList.SMSs);
            Assert.Null(SmsUtility.OnDisk(sms));
        }

        [Fact]
        public void Job06_AnSmsADeliveryReportAndAClassZeroSmsArrive()
        {
            // The new-message count is taken before receiving, so the check holds however many
            // messages were already unread.
            int newBefore = mModel.SMSList.NbrOfNewSMS;
            SMSObject sms = SmsUtility.Receive("+46709990601", "Job 6: incoming");
            Assert.Equal(SMSGuiStatus.Inbox, SmsUtility.OnDisk(sms).Status);
            Assert.Equal(newBefore + 1, mModel.SMSList.NbrOfNewSMS);
            // An incoming SMS must be stored in the Inbox, counted as new and not written to the
            // SIM.
            Assert.DoesNotContain(SmsUtility.SimMessages(), m => m.text == sms.Text);

            // Delivery reports are turned on and applied only for this one send, then turned off
            // again before the asserts. The report is matched to the receiver by its
            // MessageReference and must be kept on both the object and the stored copy.
            mModel.Configuration.DeliveryReport = true;
            SmsUtility.Execute(mModel.Configuration, "ApplySend");
            SMSObject sent = SmsUtility.Send("+46709990602", "Job 6: report this");
            SMSReciverObject reciver = sent.Recivers.GetFirst();
            MBM.Device.StandIn.ReceiveDeliveryReport(reciver.MessageReference, SMSDeliveryStatus.SMS_DELIVERY_SUCCESSFUL);
            mModel.Configuration.DeliveryReport = false;
            SmsUtility.Execute(mModel.Configuration, "ApplySend");
            Assert.NotNull(reciver.DeliveryReport);
            Assert.NotNull(SmsUtility.OnDisk(sent).Recivers.GetFirst().DeliveryReport);

            // A class zero SMS is expected to reach TestEnvironment.UserMessage.ClassZeroSms as an
            // SMSObject with its text intact.
            MBM.Device.StandIn.ReceiveClassZeroSms("+46709990603", "Job 6: flash");
            Assert.Equal("Job 6: flash", ((SMSObject)TestEnvironment.UserMessage.ClassZeroSms).Text);
        }

        [Fact]
        public void Job07_AContactIsAddedEditedAndDeleted()
        {
            // Saving a contact writes it to PhoneBookXmlData, and GetPost by its number returns
            // that same object.
            PhoneBookPostObject post = SmsUtility.SaveContact("Bertil Job7", "+46701110701");
            Assert.Contains(DataAccess.DataSourceFactory.PhoneBookXmlData.GetPosts(), p => p.Name == "Bertil Job7");
            Assert.Same(post, mModel.PhoneBook.GetPost("+46701110701"));

            // The edit changes the mobile number, and SavePost must write the new number to the
            // stored post found by name.
            SmsUtility.Execute(post, "EditPost");
            post.MobileNumber = "+46701110702";
            SmsUtility.Execute(post, "SavePost");
            Assert.Equal("+46701110702", DataAccess.DataSourceFactory.PhoneBookXmlData.GetPosts().Single(p => p.Name == "Bertil Job7").MobileNumber);

            // The delete confirmation is answered Yes in advance. The contact must then leave both
            // the in-memory phone book and the stored data.
            TestEnvironment.UserMessage.ShowReturnValue = MbmDialogResult.Yes;
            SmsUtility.Execute(post, "DeletePost");
            Assert.DoesNotContain(post, mModel.PhoneBook.ThePhoneBook);
            Assert.DoesNotContain(DataAccess.DataSourceFactory.PhoneBookXmlData.GetPosts(), p => p.Name == "Bertil Job7");
        }

        [Fact]
        public void Job08_AGroupIsAddedWithAMemberEditedAndDeleted()
        {
            PhoneBookPostObject member = SmsUtility.SaveContact("Cecilia Job8", "+46701110801");
            // AddGroup creates a group and makes it SelectedGroup. Members are chosen by setting a
            // number's selection flag before SaveContactGroup, and the stored group refers to the
            // member by PhoneBookPostID.
            SmsUtility.Execute(mModel.Groups, "AddGroup");
            ContactGroupObject group = mModel.Groups.SelectedGroup;
            group.Name = "Job 8 group";
            member.MobileNumberIsSelected = true;
            SmsUtility.Execute(group, "SaveContactGroup");
            Assert.Equal(member.ID, DataAccess.ContactGroupsDataSource.GetGroupsOnDisk().Single(g => g.Name == "Job 8 group").Contacts.Single().PhoneBookPostID);

            // EditContactGroup restores the selection flags from the saved group. Clearing the
            // flag and saving again must leave the stored group with no contacts.
            SmsUtility.Execute(group, "EditContactGroup");
            Assert.True(member.MobileNumberIsSelected);
            member.MobileNumberIsSelected = false;
            SmsUtility.Execute(group, "SaveContactGroup");
            Assert.Empty(DataAccess.ContactGroupsDataSource.GetGroupsOnDisk().Single(g => g.Name == "Job 8 group").Contacts);

            // Removal is confirmed with Yes and must take the group out of memory and off disk.
            TestEnvironment.UserMessage.ShowReturnValue = MbmDialogResult.Yes;
            SmsUtility.Execute(group, "RemoveContactGroup");
            Assert.DoesNotContain(group, mModel.Groups.Groups);
            Assert.DoesNotContain(DataAccess.ContactGroupsDataSource.GetGroupsOnDisk(), g => g.Name == "Job 8 group");
        }

        [Fact]
        public void Job09_SearchFindsAMessageAndAContactThatOpenAndDelete()
        {
            SMSObject sms = SmsUtility.Receive("+46709990901", "Job 9: zebracrossing");
            PhoneBookPostObject post = SmsUtility.SaveContact("Zebra Job9", "+46701110901");

            // Opening a message result makes that message SMSToShow. Opening a contact result
            // switches to the Contacts tab and selects that post.
            mModel.SearchManager.SearchString = "zebra";
            Assert.True(mModel.SearchManager.HasResult);

            mModel.SearchManager.OpenSearchListItem(SmsUtility.SearchResult(sms));
            Assert.Same(sms, mModel.UserState.SMSToShow);
            mModel.SearchManager.OpenSearchListItem(SmsUtility.SearchResult(post));
            Assert.Equal((int)SMSGuiTabs.Contacts, mModel.UserState.SelectedTab);
            Assert.Same(post, mModel.PhoneBook.SelectedPhoneBookPost);

            // Deletion from the search list runs with the Search tab selected and the prompt
            // answered Yes. A deleted message goes to the trash.
            mModel.UserState.SelectedTab = (int)SMSGuiTabs.Search;
            TestEnvironment.UserMessage.ShowReturnValue = MbmDialogResult.Yes;
            mModel.SearchManager.DeleteSROFromList(new[] { SmsUtility.SearchResult(sms) });
            Assert.Equal(SMSGuiStatus.Trash, sms.Status);
        }

        [Fact]
        public void Job10_SettingsAreAppliedToTheModemSetToDefaultAndRejected()
        {
            // UseSIMServiceCenterNumber is cleared before a custom ServiceCenter is set.
            // ApplyNumber and ApplyConfig then write the number and the validity period, and
            // GetSMSConfig reads both back.
            mModel.Configuration.UseSIMServiceCenterNumber = false;
            mModel.Configuration.ServiceCenter = "+46701999999";
            mModel.Configuration.ValidityPeriod = SMSValidityPeriod.SMS_VALIDITY_PERIOD_1_DAY;
            SmsUtility.Execute(mModel.Configuration, "ApplyNumber");
            SmsUtility.Execute(mModel.Configuration, "ApplyConfig");
            int error = 0;
            SMSConfig config = MBM.Device.StandIn.GetSMSConfig(ref error);
            Assert.Equal("+46701999999", config.serviceCenter);
            Assert.Equal(SMSValidityPeriod.SMS_VALIDITY_PERIOD_1_DAY, config.validityPeriod);

            // After the two default commands, GetSMSConfig must return the service center and
            // validity period values checked below.
            SmsUtility.Execute(mModel.Configuration, "SetDefaultNumber");
            SmsUtility.Execute(mModel.Configuration, "SetDefaultConfig");
            config = MBM.Device.StandIn.GetSMSConfig(ref error);
            Assert.Equal("+46701000000", config.serviceCenter);
            Assert.Equal(SMSValidityPeriod.SMS_VALIDITY_PERIOD_1_WEEK, config.validityPeriod);

            // RejectPopUpChanges must drop a change that was never applied, so RequestReply
            // returns to false.
            mModel.Configuration.RequestReply = true;
            mModel.Configuration.RejectPopUpChanges();
            Assert.False(mModel.Configuration.RequestReply);

            // The settings are read again (as when the SIM is unlocked) while a new SMS is being written.
            int maxConcatenated = mModel.Configuration.MaxConcatenated;
            mModel.SendMessage.NewSMS.Text = "Job 10: being written";
            mModel.Configuration.SyncNoteBookWithModule();
            // Reading the settings again must not change MaxConcatenated. The message being
            // written is then cleared so the model is left with an empty new SMS.
            Assert.Equal(maxConcatenated, mModel.Configuration.MaxConcatenated);
            SmsUtility.Execute(mModel.SendMessage, "ClearNewSms");
        }

        [Fact]
        public void Job11_HelpOpensThePageOfTheCurrentTab()
        {
            // Help is looked up under the application path, in a folder named after the current
            // language. A placeholder index is written there and is deleted in finally even if an
            // assert fails.
            string language = ((Message.Message)MbmPresentation.MbmMessage.ModemMessage).GetCurrentLanguageName();
            string index = MbmFramework.FileSystem.ApplicationPath + language + "\\index.html";
            System.IO.File.WriteAllText(index, "help");
            try
            {
                mModel.UserState.SelectedTab = (int)SMSGuiTabs.NewMessage;

                // For the NewMessage tab, the help request must name that index with the tab's
                // page in the query string.
                SmsUtility.Execute(mModel.MbmSystem, "ShowHelp_SmsManager");

                Assert.Equal(index + "?page=D003203", TestEnvironment.UserMessage.HelpFile);
            }
            finally
            {
                System.IO.File.Delete(index);
            }
        }
    }
}
