/*
 * Supplies the localized user-interface texts for the SMS screens, with one read-only property per
 * text. Each property looks up its own name as a key in an embedded .resources stream. Instance
 * creates a single shared object on its first call, and the constructor picks a reader for the
 * resource named after the current culture, or the English reader when no such resource is
 * embedded. getMessage reads each value raw from that reader, tries the English reader if that
 * fails, and returns a numbered No Message placeholder as a last resort. UpdateLanguage repeats
 * the reader choice, so later property reads follow the new culture, while the English reader
 * stays cached throughout.
 */
using System;
using System.Reflection;
using System.Resources;
using System.Text;
using System.IO;

using Calvalin.Mbm.Enums;

namespace Calvalin.Mbm.Message
{
    /// <summary>
    /// None of the text properties stores its result. Each read calls getMessage again, so the
    /// value always comes from whichever reader the latest UpdateResourceReader call selected. The
    /// key passed is the property's own name exactly as written, including spellings such as
    /// TabHeaderRecieving and GroupCollegues. Resource entries must carry that same name, and
    /// renaming a property without also changing its key string keeps the old lookup.
    /// </summary>
    public class SmsMessage : Message
    {
        /// <summary>
        /// Goes through a switch rather than a direct lookup, but the switch has no case other than
        /// default.
        /// </summary>
        public string ApplicationTitle
        {
            get
            {
                // Every value of m_customisation falls to the default branch, so all
                // customisations get the same ApplicationTitle entry; a per-customisation title
                // would be a new case placed above default that returns a different key.
                switch (m_customisation)
                {
                    default:
                        return getMessage("ApplicationTitle");
                }
            }
        }
        /// <summary>
        /// Like every simple property below, this returns the entry whose key equals the property
        /// name. When neither the culture reader nor the English reader has that key, the caller
        /// gets a placeholder such as No Message 3 instead of an exception.
        /// </summary>
        public string Send { get { return getMessage("Send"); } }
        public string Receive { get { return getMessage("Receive"); } }
        /// <summary>
        /// A key separate from Receive, so each resource file can word the two texts differently.
        /// </summary>
        public string CotopaxiReceive { get { return getMessage("CotopaxiReceive"); } }
        public string Reply { get { return getMessage("Reply"); } }
        public string Forward { get { return getMessage("Forward"); } }
        public string To { get { return getMessage("To"); } }
        public string From { get { return getMessage("From"); } }
        public string Number { get { return getMessage("Number"); } }
        public string MobileNumber { get { return getMessage("MobileNumber"); } }
        public string HomeNumber { get { return getMessage("HomeNumber"); } }
        public string WorkNumber { get { return getMessage("WorkNumber"); } }
        public string OtherNumber { get { return getMessage("OtherNumber"); } }
        public string Name { get { return getMessage("Name"); } }
        public string Text { get { return getMessage("Text"); } }
        /// <summary>
        /// Looks up the entry named Message; the string is only a resource key here, even though it
        /// matches the base class name.
        /// </summary>
        public string Message { get { return getMessage("Message"); } }
        public string Contacts { get { return getMessage("Contacts"); } }
        public string Trash { get { return getMessage("Trash"); } }
        public string AddressBook { get { return getMessage("AddressBook"); } }
        public string Groups { get { return getMessage("Groups"); } }
        public string AddGroup { get { return getMessage("AddGroup"); } }
        public string EditGroup { get { return getMessage("EditGroup"); } }
        public string DeleteGroup { get { return getMessage("DeleteGroup"); } }
        public string GroupFamily { get { return getMessage("GroupFamily"); } }
        public string GroupCollegues { get { return getMessage("GroupCollegues"); } }
        public string GroupFriends { get { return getMessage("GroupFriends"); } }
        public string GroupOthers { get { return getMessage("GroupOthers"); } }
        public string GroupName { get { return getMessage("GroupName"); } }
        public string Import { get { return getMessage("Import"); } }
        public string Export { get { return getMessage("Export"); } }
        public string PhoneBookManageContacts { get { return getMessage("PhoneBookManageContacts"); } }
        public string PhoneBookImportFromFile { get { return getMessage("PhoneBookImportFromFile"); } }
        public string PhoneBookExportToFile { get { return getMessage("PhoneBookExportToFile"); } }

        /// <summary>
        /// The phonebook block continues here with its own keys; each one is an independent entry,
        /// so a language file missing one of them falls back for that text alone.
        /// </summary>
        public string AddPost { get { return getMessage("AddPost"); } }
        /// <summary>
        /// The key is spelled SynchWithSIM with capital SIM, and the lookup is by exact name, so
        /// the resource entry must match that casing.
        /// </summary>
        public string SynchWithSIM { get { return getMessage("SynchWithSIM"); } }
        public string Search { get { return getMessage("Search"); } }
        public string SortOrder { get { return getMessage("SortOrder"); } }
        public string TypeToStartSearching { get { return getMessage("TypeToStartSearching"); } }
        public string SearchIn { get { return getMessage("SearchIn"); } }
        public string ChooseWhereToSearch { get { return getMessage("ChooseWhereToSearch"); } }
        public string Memory { get { return getMessage("Memory"); } }
        /// <summary>
        /// The TabHeader, GroupBoxHeader and MainMenu properties differ only by key prefix. The
        /// prefix is part of the entry name, so each resource file needs the full prefixed name for
        /// every entry.
        /// </summary>
        public string TabHeaderSMS { get { return getMessage("TabHeaderSMS"); } }
        public string TabHeaderOther { get { return getMessage("TabHeaderOther"); } }
        public string TabHeaderSending { get { return getMessage("TabHeaderSending"); } }
        public string TabHeaderRecieving { get { return getMessage("TabHeaderRecieving"); } }
        public string TabHeaderConfiguration { get { return getMessage("TabHeaderConfiguration"); } }
        public string TabHeaderStatus { get { return getMessage("TabHeaderStatus"); } }
        public string GroupBoxHeaderSending { get { return getMessage("GroupBoxHeaderSending"); } }
        public string GroupBoxHeaderSettings { get { return getMessage("GroupBoxHeaderSettings"); } }
        public string GroupBoxHeaderNotification { get { return getMessage("GroupBoxHeaderNotification"); } }
        /// <summary>
        /// Menu captions for the main navigation; each caption is fetched on demand, so a menu
        /// built before a language change keeps the old text until it is read again.
        /// </summary>
        public string MainMenuNew { get { return getMessage("MainMenuNew"); } }
        public string MainMenuMessage { get { return getMessage("MainMenuMessage"); } }
        public string MainMenuInbox { get { return getMessage("MainMenuInbox"); } }
        public string MainMenuDraft { get { return getMessage("MainMenuDraft"); } }
        public string MainMenuOutbox { get { return getMessage("MainMenuOutbox"); } }
        public string MainMenuSent { get { return getMessage("MainMenuSent"); } }
        public string MainMenuConversation { get { return getMessage("MainMenuConversation"); } }
        public string MainMenuPhonebook { get { return getMessage("MainMenuPhonebook"); } }
        public string MainMenuConfiguration { get { return getMessage("MainMenuConfiguration"); } }
        /// <summary>
        /// Labels for configuration fields under the Conf prefix. Each property returns only the
        /// label text and holds no setting value.
        /// </summary>
        public string ConfServiceCenter { get { return getMessage("ConfServiceCenter"); } }
        public string ConfDefaultServiceCenter { get { return getMessage("ConfDefaultServiceCenter"); } }
        public string ConfPhoneNumber { get { return getMessage("ConfPhoneNumber"); } }
        public string ConfValidityPeriod { get { return getMessage("ConfValidityPeriod"); } }
        public string ConfDeliveryReport { get { return getMessage("ConfDeliveryReport"); } }
        public string ConfStatusReport { get { return getMessage("ConfStatusReport"); } }
        public string ConfSmsMemoryLeft { get { return getMessage("ConfSmsMemoryLeft"); } }
        public string ConfPhonebookMemoryLeft { get { return getMessage("ConfPhonebookMemoryLeft"); } }
        public string ConfRequestReply { get { return getMessage("ConfRequestReply"); } }
        public string ConfConnectionType { get { return getMessage("ConfConnectionType"); } }
        public string ConfAutoRetrySending { get { return getMessage("ConfAutoRetrySending"); } }
        public string ConfShowClassZeroSms { get { return getMessage("ConfShowClassZeroSms"); } }
        public string ConfIncludeMessagesBodyInReply { get { return getMessage("ConfIncludeMessagesBodyInReply"); } }
        public string ConfPlaySoundOnNewSms { get { return getMessage("ConfPlaySoundOnNewSms"); } }
        public string ConfShowAnimationOnNewSms { get { return getMessage("ConfShowAnimationOnNewSms"); } }
        public string ConfConcatenatedRange { get { return getMessage("ConfConcatenatedRange"); } }
        /// <summary>
        /// Display texts for period choices in a combo box. Nothing here links them to a numeric
        /// duration; they are plain strings.
        /// </summary>
        public string ComboBoxValPerOneHour { get { return getMessage("ComboBoxValPerOneHour"); } }
        public string ComboBoxValPerTwelveHours { get { return getMessage("ComboBoxValPerTwelveHours"); } }
        public string ComboBoxValPerOneDay { get { return getMessage("ComboBoxValPerOneDay"); } }
        public string ComboBoxValPerOneWeek { get { return getMessage("ComboBoxValPerOneWeek"); } }
        public string ComboBoxValPerNetworkMax { get { return getMessage("ComboBoxValPerNetworkMax"); } }
        public string ComboBoxConnectionTypePSAuto { get { return getMessage("ComboBoxConnectionTypePSAuto"); } }
        public string ComboBoxConnectionTypeCSAuto { get { return getMessage("ComboBoxConnectionTypeCSAuto"); } }
        public string ComboBoxConnectionTypePS { get { return getMessage("ComboBoxConnectionTypePS"); } }
        public string ComboBoxConnectionTypeCS { get { return getMessage("ComboBoxConnectionTypeCS"); } }
        /// <summary>
        /// Separate keys from the plain ComboBoxConnectionType entries, so each resource file can
        /// give these their own wording.
        /// </summary>
        public string CotopaxiComboBoxConnectionTypePSAuto { get { return getMessage("CotopaxiComboBoxConnectionTypePSAuto"); } }
        public string CotopaxiComboBoxConnectionTypeCSAuto { get { return getMessage("CotopaxiComboBoxConnectionTypeCSAuto"); } }
        /// <summary>
        /// Tooltip texts for phonebook buttons. A tooltip whose key is missing in both readers
        /// shows the numbered placeholder rather than staying empty.
        /// </summary>
        public string ToolTipPhoneBookDeletePost { get { return getMessage("ToolTipPhoneBookDeletePost"); } }
        public string ToolTipPhoneBookEditPost { get { return getMessage("ToolTipPhoneBookEditPost"); } }
        public string ToolTipPhoneBookSavePost { get { return getMessage("ToolTipPhoneBookSavePost"); } }
        public string ToolTipPhoneBookCancel { get { return getMessage("ToolTipPhoneBookCancel"); } }
        public string ToolTipPhoneBookImportPost { get { return getMessage("ToolTipPhoneBookImportPost"); } }
        public string ToolTipPhoneBookExportPost { get { return getMessage("ToolTipPhoneBookExportPost"); } }
        public string ToolTipPhoneBookAddPost { get { return getMessage("ToolTipPhoneBookAddPost"); } }
        public string ToolTipPhoneBookButton { get { return getMessage("ToolTipPhoneBookButton"); } }
        public string ToolTipSynchWithSIM { get { return getMessage("ToolTipSynchWithSIM"); } }
        public string ToolTipNewSMSCancelButton { get { return getMessage("ToolTipNewSMSCancelButton"); } }
        public string ToolTipNewSMSSaveButton { get { return getMessage("ToolTipNewSMSSaveButton"); } }
        public string ToolTipNewSMSSendButton { get { return getMessage("ToolTipNewSMSSendButton"); } }
        public string ToolTipSMSEditButton { get { return getMessage("ToolTipSMSEditButton"); } }
        public string ToolTipSMSResendButton { get { return getMessage("ToolTipSMSResendButton"); } }
        public string ToolTipSMSReplyButton { get { return getMessage("ToolTipSMSReplyButton"); } }
        public string ToolTipSMSForwardButton { get { return getMessage("ToolTipSMSForwardButton"); } }
        public string ToolTipSMSSendButton { get { return getMessage("ToolTipSMSSendButton"); } }
        public string ToolTipSMSDeleteButton { get { return getMessage("ToolTipSMSDeleteButton"); } }
        public string ToolTipSMSSaveOnSimButton { get { return getMessage("ToolTipSMSSaveOnSimButton"); } }
        public string ToolTipSMSDeleteFromSimButton { get { return getMessage("ToolTipSMSDeleteFromSimButton"); } }
        public string ToolTipSMSSavedOnSIM { get { return getMessage("ToolTipSMSSavedOnSIM"); } }
        public string ToolTipContactSavedOnSIM { get { return getMessage("ToolTipContactSavedOnSIM"); } }
        public string ToolTipRecievedSMSClose { get { return getMessage("ToolTipRecievedSMSClose"); } }
        public string ToolTipRecievedSMSSaveNumber { get { return getMessage("ToolTipRecievedSMSSaveNumber"); } }
        public string ToolTipClearNewMessage { get { return getMessage("ToolTipClearNewMessage"); } }
        /// <summary>
        /// Prompt text for composing a message. Like the other entries, it is decoded from the raw
        /// resource bytes, so it must be stored as a string resource.
        /// </summary>
        public string WriteMessage { get { return getMessage("WriteMessage"); } }
        public string SortDateAsc { get { return getMessage("SortDateAsc"); } }
        public string SortDateDesc { get { return getMessage("SortDateDesc"); } }
        public string SortNameAsc { get { return getMessage("SortNameAsc"); } }
        public string SortNameDesc { get { return getMessage("SortNameDesc"); } }
        public string Resend { get { return getMessage("Resend"); } }
        public string DeleteFromSIM { get { return getMessage("DeleteFromSIM"); } }
        public string SaveToSIM { get { return getMessage("SaveToSIM"); } }
        public string Delivered { get { return getMessage("Delivered"); } }
        public string SMS { get { return getMessage("SMS"); } }
        public string Of { get { return getMessage("Of"); } }
        public string Letters { get { return getMessage("Letters"); } }
        /// <summary>
        /// Status and error texts about the SIM and sending. These are display strings only and
        /// carry no error codes.
        /// </summary>
        public string SimSmsStorageIsFull { get { return getMessage("SimSmsStorageIsFull"); } }
        public string ErrorMessageNoReciever { get { return getMessage("ErrorMessageNoReciever"); } }
        public string ErrorMessageNumberNotAllowed { get { return getMessage("ErrorMessageNumberNotAllowed"); } }
        public string ErrorMessageNoService { get { return getMessage("ErrorMessageNoService"); } }
        public string VCardContact { get { return getMessage("VCardContact"); } }
        public string VCardSaveContact { get { return getMessage("VCardSaveContact"); } }
        /// <summary>
        /// Dialog heading and body texts come in pairs such as Heading and Text, but each is looked
        /// up on its own. One half can fall back to English or to a placeholder while its partner
        /// is translated.
        /// </summary>
        public string MessageBoxDotNetText { get { return getMessage("MessageBoxDotNetText"); } }
        public string MessageBoxReplyRequestHeading { get { return getMessage("MessageBoxReplyRequestHeading"); } }
        public string MessageBoxReplyRequestReplyText { get { return getMessage("MessageBoxReplyRequestReplyText"); } }
        public string MessageBoxReplyRequestDeleteSeveralText { get { return getMessage("MessageBoxReplyRequestDeleteSeveralText"); } }
        public string MessageBoxReplyRequestDeleteText { get { return getMessage("MessageBoxReplyRequestDeleteText"); } }
        public string MessageBoxReplyRequestMoveText { get { return getMessage("MessageBoxReplyRequestMoveText"); } }
        public string MessageBoxReplyRequestMoveSeveralText { get { return getMessage("MessageBoxReplyRequestMoveSeveralText"); } }
        public string MessageBoxMessageTooLongText { get { return getMessage("MessageBoxMessageTooLongText"); } }
        public string MessageBoxChangeMessageLengthText { get { return getMessage("MessageBoxChangeMessageLengthText"); } }
        public string MessageBoxMessageTooLongSettingsDisabledText { get { return getMessage("MessageBoxMessageTooLongSettingsDisabledText"); } }
        public string MessageBoxUtilityAlreadyInUseText { get { return getMessage("MessageBoxUtilityAlreadyInUseText"); } }
        public string MessageBoxUtilityAlreadyInUseHeading { get { return getMessage("MessageBoxUtilityAlreadyInUseHeading"); } }
        public string MessageBoxSaveToSimNameHeader { get { return getMessage("MessageBoxSaveToSimNameHeader"); } }
        public string MessageBoxSaveToSimNameText { get { return getMessage("MessageBoxSaveToSimNameText"); } }
        public string MessageBoxErrorMessageNotValidDirectoryHeader { get { return getMessage("MessageBoxErrorMessageNotValidDirectoryHeader"); } }
        public string MessageBoxOutOfMemoryHeader { get { return getMessage("MessageBoxOutOfMemoryHeader"); } }
        public string MessageBoxOutOfMemoryText { get { return getMessage("MessageBoxOutOfMemoryText"); } }
        public string MessageBoxMessageExceedsLimitHeader { get { return getMessage("MessageBoxMessageExceedsLimitHeader"); } }
        public string MessageBoxMessageEditingNewMessageHeader { get { return getMessage("MessageBoxMessageEditingNewMessageHeader"); } }
        public string MessageBoxSavedLocallyText { get { return getMessage("MessageBoxSavedLocallyText"); } }
        public string MessageBoxSavedLocallyHeading { get { return getMessage("MessageBoxSavedLocallyHeading"); } }
        public string MessageBoxVCardAddedText { get { return getMessage("MessageBoxVCardAddedText"); } }
        public string MessageBoxVCardAddedHeader { get { return getMessage("MessageBoxVCardAddedHeader"); } }
        /// <summary>
        /// The State keys name the search or sort modes by field combination; the returned text is
        /// only the label.
        /// </summary>
        public string StateName { get { return getMessage("StateName"); } }
        public string StateGroupName { get { return getMessage("StateGroupName"); } }
        public string StateNameAndNumber { get { return getMessage("StateNameAndNumber"); } }
        public string StateNumber { get { return getMessage("StateNumber"); } }
        public string EraseContact { get { return getMessage("EraseContact"); } }
        public string Information { get { return getMessage("Information"); } }
        public string UnsavedContactsFound { get { return getMessage("UnsavedContactsFound"); } }
        public string ThereAreContactsOnTheSim { get { return getMessage("ThereAreContactsOnTheSim"); } }
        public string DoYouWantToCopyThem { get { return getMessage("DoYouWantToCopyThem"); } }
        /// <summary>
        /// Delete prompts exist in single, multiple and all forms as distinct keys, so each form
        /// can be phrased separately per language.
        /// </summary>
        public string DeleteSROQuestion { get { return getMessage("DeleteSROQuestion"); } }
        public string DeleteMultipleSROQuestion { get { return getMessage("DeleteMultipleSROQuestion"); } }
        public string DeleteAllSROQuestion { get { return getMessage("DeleteAllSROQuestion"); } }
        public string DeleteContact { get { return getMessage("DeleteContact"); } }
        public string DeleteContacts { get { return getMessage("DeleteContacts"); } }
        public string DeleteAllContacts { get { return getMessage("DeleteAllContacts"); } }
        public string DeleteContactQuestion { get { return getMessage("DeleteContactQuestion"); } }
        public string DeleteContactsQuestion { get { return getMessage("DeleteContactsQuestion"); } }
        public string DeleteAllContactsQuestion { get { return getMessage("DeleteAllContactsQuestion"); } }
        public string DeleteGroups { get { return getMessage("DeleteGroups"); } }
        public string DeleteAllGroups { get { return getMessage("DeleteAllGroups"); } }
        public string DeleteGroupQuestion { get { return getMessage("DeleteGroupQuestion"); } }
        public string DeleteSeveralGroupsQuestion { get { return getMessage("DeleteSeveralGroupsQuestion"); } }
        public string DeleteAllGroupsQuestion { get { return getMessage("DeleteAllGroupsQuestion"); } }
        /// <summary>
        /// A separate entry, so the resource file rather than the code decides which character ends
        /// the question texts.
        /// </summary>
        public string QuestionMark { get { return getMessage("QuestionMark"); } }
        public string DeleteSelected { get { return getMessage("DeleteSelected"); } }
        public string DeleteMultipleSmsQuestion { get { return getMessage("DeleteMultipleSmsQuestion"); } }
        public string DeleteAllSmsQuestion { get { return getMessage("DeleteAllSmsQuestion"); } }
        public string DeleteSmsQuestion { get { return getMessage("DeleteSmsQuestion"); } }
        public string DeleteMessage { get { return getMessage("DeleteMessage"); } }
        public string DeleteMessages { get { return getMessage("DeleteMessages"); } }
        public string DeleteAllMessages { get { return getMessage("DeleteAllMessages"); } }
        public string Recover { get { return getMessage("Recover"); } }
        public string RecoverAll { get { return getMessage("RecoverAll"); } }
        /// <summary>
        /// Two related keys, EmptyContactListMessage and EmptyContactList, each looked up
        /// separately.
        /// </summary>
        public string EmptyContactListMessage { get { return getMessage("EmptyContactListMessage"); } }
        public string EmptyContactList { get { return getMessage("EmptyContactList"); } }
        /// <summary>
        /// Short number-type labels, separate from the MobileNumber, HomeNumber, WorkNumber and
        /// OtherNumber keys above, so the two sets can differ in wording.
        /// </summary>
        public string Mobile { get { return getMessage("Mobile"); } }
        public string Work { get { return getMessage("Work"); } }
        public string Other { get { return getMessage("Other"); } }
        public string Home { get { return getMessage("Home"); } }
        public string EmailAddress { get { return getMessage("EmailAddress"); } }
        public string ContactNotSavedOnSim { get { return getMessage("ContactNotSavedOnSim"); } }
        public string CouldNotSaveContactOnSim { get { return getMessage("CouldNotSaveContactOnSim"); } }
        public string SIMMemory { get { return getMessage("SIMMemory"); } }
        /// <summary>
        /// Settings labels for the custom sound and data path options; Browse and the directory
        /// error text below belong to the same group of entries.
        /// </summary>
        public string UseCustomSMSSound { get { return getMessage("UseCustomSMSSound"); } }
        public string UseCustomDataPath { get { return getMessage("UseCustomDataPath"); } }
        public string Browse { get { return getMessage("Browse"); } }
        public string ErrorMessageNotValidDirectory { get { return getMessage("ErrorMessageNotValidDirectory"); } }
        public string MemberOf { get { return getMessage("MemberOf"); } }
        public string DeleteAll { get { return getMessage("DeleteAll"); } }

        // Dummy content
        public string DummyContactName1 { get { return getMessage("DummyContactName1"); } }
        /// <summary>
        /// Sample contact names and numbers are ordinary resource entries, so each language file
        /// supplies its own. Numbers come back as text with no format check.
        /// </summary>
        public string DummyContactNumber1a { get { return getMessage("DummyContactNumber1a"); } }
        public string DummyContactNumber1b { get { return getMessage("DummyContactNumber1b"); } }
        public string DummyContactNumber1c { get { return getMessage("DummyContactNumber1c"); } }
        public string DummyContactNumber1d { get { return getMessage("DummyContactNumber1d"); } }
        public string DummyContactName2 { get { return getMessage("DummyContactName2"); } }
        public string DummyContactNumber2a { get { return getMessage("DummyContactNumber2a"); } }
        public string DummyContactNumber2b { get { return getMessage("DummyContactNumber2b"); } }
        public string DummyContactNumber2c { get { return getMessage("DummyContactNumber2c"); } }
        public string DummyContactNumber2d { get { return getMessage("DummyContactNumber2d"); } }
        public string DummyContactName3 { get { return getMessage("DummyContactName3"); } }
        public string DummyContactNumber3a { get { return getMessage("DummyContactNumber3a"); } }
        public string DummyContactNumber3b { get { return getMessage("DummyContactNumber3b"); } }
        public string DummyContactNumber3c { get { return getMessage("DummyContactNumber3c"); } }
        public string DummyContactName4 { get { return getMessage("DummyContactName4"); } }
        public string DummyContactNumber4a { get { return getMessage("DummyContactNumber4a"); } }
        public string DummyContactNumber4b { get { return getMessage("DummyContactNumber4b"); } }
        public string DummyContactNumber4c { get { return getMessage("DummyContactNumber4c"); } }
        public string DummyContactName5 { get { return getMessage("DummyContactName5"); } }
        public string DummyContactNumber5a { get { return getMessage("DummyContactNumber5a"); } }
        public string DummyContactNumber5b { get { return getMessage("DummyContactNumber5b"); } }
        public string DummyContactNumber5c { get { return getMessage("DummyContactNumber5c"); } }
        public string DummyContactName6 { get { return getMessage("DummyContactName6"); } }
        public string DummyContactNumber6a { get { return getMessage("DummyContactNumber6a"); } }
        public string DummyContactNumber6b { get { return getMessage("DummyContactNumber6b"); } }
        public string DummyContactNumber6c { get { return getMessage("DummyContactNumber6c"); } }
        /// <summary>
        /// Inbox samples run from 1 to 4 and sent samples from 1 to 3. Each sample is its own key,
        /// so adding another needs both a new property and a new resource entry.
        /// </summary>
        public string DummySMSInbox1 { get { return getMessage("DummySMSInbox1"); } }
        public string DummySMSInbox2 { get { return getMessage("DummySMSInbox2"); } }
        public string DummySMSInbox3 { get { return getMessage("DummySMSInbox3"); } }
        public string DummySMSInbox4 { get { return getMessage("DummySMSInbox4"); } }
        public string DummySMSSent1 { get { return getMessage("DummySMSSent1"); } }
        public string DummySMSSent2 { get { return getMessage("DummySMSSent2"); } }
        public string DummySMSSent3 { get { return getMessage("DummySMSSent3"); } }

        //Strings used in .cs
        public string ReplyEllipsis { get { return getMessage("ReplyEllipsis"); } }

        /// <summary>
        /// The Ellipsis variants are keys distinct from Reply, Forward, AddGroup and AddPost. Any
        /// trailing dots come from the resource text, not from characters added in code.
        /// </summary>
        public string ForwardEllipsis { get { return getMessage("ForwardEllipsis"); } }

        public string AddGroupEllipsis { get { return getMessage("AddGroupEllipsis"); } }

        public string AddPostEllipsis { get { return getMessage("AddPostEllipsis"); } }

        // --------------------------------------------------------------
        // Class members.
        #region Class members

        /// <summary>
        /// !!! MUST ONLY BE USED INTERNALLY !!!
        /// </summary>
        protected SmsMessage(Customizations customization) : base(customization)
        {
            // Runs after base(customization), following C# constructor order, and reads
            // m_cultureInfo, so that value must already be set by then. Because the reader is
            // chosen here, mAppReader is assigned before any property can be read.
            UpdateResourceReader();
        }

        /// <summary>
        /// Gets the singelton instance of this class.
        /// </summary>
        internal static SmsMessage Instance()
        {
            // The first call builds the object with Customizations.DEFAULT and stores it in
            // m_instance, and every later call returns that same object. A customisation cannot be
            // chosen through this method.
            if (m_instance == null)
            {
                // first time
                m_instance = new SmsMessage(Customizations.DEFAULT);
            }
            return m_instance;
        }

        /// <summary>
        /// Reader for the current culture's resource, or the very same object as mAppFallbackReader
        /// when that culture has no embedded resource.
        /// </summary>
        private ResourceReader mAppReader;
        /// <summary>
        /// English reader, created the first time GetFallbackReader needs it and then kept, so
        /// language switches do not reopen it.
        /// </summary>
        private ResourceReader mAppFallbackReader;
        /// <summary>
        /// The single object handed out by Instance; it is null until the first call.
        /// </summary>
        private static SmsMessage m_instance;

        private void UpdateResourceReader()
        {
            // The resource name comes from the culture name. For example, with m_cultureInfo.Name
            // equal to sv-SE the lookup is
            // Calvalin.Mbm.Message.LanguageSMS.SMSLangsv-SE.resources, and with en-US it is
            // SMSLangen-US, which is a different resource from the English SMSLangen fallback.
            string appResourceName = "Calvalin.Mbm.Message.LanguageSMS.SMSLang" + m_cultureInfo.Name + ".resources";
            // Resources are taken from the assembly that contains this code, so the language files
            // must be embedded in that same assembly.
            Assembly asm = Assembly.GetExecutingAssembly();
            

            // GetManifestResourceStream returns null when no embedded resource has this name,
            // which is the case for any culture without its own file.
            Stream stream = asm.GetManifestResourceStream(appResourceName);
            if (stream != null)
            {
                mAppReader = new ResourceReader(stream);
            }
            else
            {
                // When the culture has no resource of its own, the shared English reader is used
                // instead, so mAppReader is still set.
                mAppReader = GetFallbackReader();
            }
        }

        /// <summary>
        /// Gets the fallback reader. Just to avoid reloading resource stream for each language change
        /// </summary>
        private ResourceReader GetFallbackReader()
        {
            // Built only once; every later call, including calls after language changes, returns
            // the cached reader.
            if (mAppFallbackReader == null)
            {
                // The name is fixed to the en resource file, independent of m_cultureInfo.
                string appResourceName = "Calvalin.Mbm.Message.LanguageSMS.SMSLangen.resources";
                Assembly asm = Assembly.GetExecutingAssembly();
                Stream stream = asm.GetManifestResourceStream(appResourceName);
                mAppFallbackReader = new ResourceReader(stream);
            }
            return mAppFallbackReader;
        }

        /// <summary>
        /// Retreives text associated with the parameter key from the current resource file.
        /// </summary>
        private string getMessage(string name)
        {
            string resType;
            byte[] resData; //Only supports resource file that conatins string resource, non binary.
            String returnVal;
            // A one-character string holding char 1; the decoded text has every occurrence of it
            // removed below.
            String firstString = (char)1 + String.Empty;
            try
            {
                // GetResourceData throws when the name is not in this reader; the catch below then
                // tries the English reader.
                mAppReader.GetResourceData(name, out resType, out resData);
                // Skips the first byte of resData, decodes the remaining bytes as UTF-8, then
                // removes each char 1. For example, bytes 5, 72, 101, 108, 108, 111 decode to
                // Hello. It works on the raw entry bytes, so it depends on entries being strings,
                // as the comment on resData says.
                returnVal = (Encoding.UTF8.GetString(resData, 1, resData.Length - 1).Replace(firstString,""));
            }
            catch
            {
                try
                {
                    // Second attempt, using the English reader. When mAppReader already is that
                    // reader, this repeats the same lookup and fails in the same way.
                    GetFallbackReader().GetResourceData(name, out resType, out resData);
                    returnVal = (Encoding.UTF8.GetString(resData, 1, resData.Length - 1).Replace(firstString, ""));
                }
                catch
                {
                    // Last resort: returns a numbered placeholder and post-increments
                    // mNoMessageCounter. With the counter at 0, two missing lookups give No
                    // Message 0 and then No Message 1, and every later read of the same missing
                    // key gets a new number.
                    return ("No Message " + (mNoMessageCounter++));
                }
            }

            // Reached only when one of the two readers produced text; placeholder results return
            // directly from the inner catch.
            return returnVal;
        }

        /// <summary>
        /// Updates the language, if the resources changed.
        /// </summary>
        protected override void UpdateLanguage()
        {
            // Chooses mAppReader again from the current m_cultureInfo, while mAppFallbackReader
            // stays as it was. Properties read after this call return the new language's text.
            UpdateResourceReader();

        }
        #endregion
    }
}
