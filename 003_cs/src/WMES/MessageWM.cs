/*
 * Supplies the program's user-facing texts as read-only string properties of WMMessage. Each
 * property passes one fixed resource key to getMessage and returns the result. Nothing is cached,
 * so each read does a fresh lookup, and after UpdateLanguage swaps the reader the next read yields
 * the new language. A key missing from the current language falls back to the English table, and a
 * key missing from both gives a numbered No Message text instead of an exception. Apart from two
 * getters noted below, every key equals its property name.
 */
using System.Reflection;
using System.Resources;
using System.Windows.Controls;
using Calvalin.Mbm.Enums;

namespace Calvalin.Mbm.Message
{
    public partial class WMMessage
    {
        /// <summary>
        /// MobileBroadbandModule
        /// </summary>
        public string MobileBroadbandModule
        {
            // Looked up on every read, so a language switch shows here at once.
            get { return getMessage("MobileBroadbandModule"); }
        }

        /// <summary>
        /// SMS
        /// </summary>
        public string WMMenuSMS
        {
            // If WMMenuSMS is absent from the current table, the English text is returned.
            get
            {
                return getMessage("WMMenuSMS");
            }
        }

        /// <summary>
        /// GPS
        /// </summary>
        public string WMMenuGPS
        {
            // The key must match the resource entry name exactly, or a placeholder appears.
            get
            {
                return getMessage("WMMenuGPS");
            }
        }

        /// <summary>
        /// About
        /// </summary>
        public string WMMenuAbout
        {
            // There is no setter, so the looked-up text cannot be overridden by callers.
            get
            {
                return getMessage("WMMenuAbout");
            }
        }

        /// <summary>
        /// Exit
        /// </summary>
        public string WMMenuExit
        {
            // A miss in both tables yields No Message followed by the counter value.
            get
            {
                return getMessage("WMMenuExit");
            }
        }

        /// <summary>
        /// Open
        /// </summary>
        public string ContextMenuOpenWM
        {
            // Renaming this key requires the same rename in every language resource file.
            get
            {
                return getMessage("ContextMenuOpenWM");
            }
        }

        /// <summary>
        /// Turn on
        /// </summary>
        public string ContextMenuTurnOnRadio
        {
            // The returned text has its first stored byte dropped and every char 1 removed.
            get
            {
                return getMessage("ContextMenuTurnOnRadio");
            }
        }


        /// <summary>
        /// Turn off 
        /// </summary>
        public string ContextMenuTurnOffRadio
        {
            // getMessage swallows lookup errors, so this getter never throws for a missing entry.
            get
            {
                return getMessage("ContextMenuTurnOffRadio");
            }
        }

        /// <summary>
        /// Exit
        /// </summary>
        public string ContextMenuExitWM
        {
            // Each language file must carry ContextMenuExitWM for a translated result here.
            get
            {
                return getMessage("ContextMenuExitWM");
            }
        }


        /// <summary>
        /// Statistics
        /// </summary>
        public string Statistics
        {
            // For example, under culture fr with no Statistics entry there, the English value is
            // returned.
            get
            {
                return getMessage("Statistics");
            }
        }

        /// <summary>
        /// Connection no service
        /// </summary>
        public string ConnectionNoService
        {
            // Evaluated afresh on each access, with no copy kept in this class.
            get
            {
                return getMessage("ConnectionNoService");
            }
        }

        /// <summary>
        /// Connection no data service
        /// </summary>
        public string ConnectionNoDataService
        {
            // A failure in the current-culture reader moves the search to the English resources.
            get
            {
                return getMessage("ConnectionNoDataService");
            }
        }

        /// <summary>
        /// Connection radio off
        /// </summary>
        public string ConnectionRadioOff
        {
            // While the key is absent everywhere, two reads give two different No Message numbers.
            get
            {
                return getMessage("ConnectionRadioOff");
            }
        }

        /// <summary>
        /// Status radio off
        /// </summary>
        public string ConnectionStatusRadioOff
        {
            // The property name and key match; keep them in step when renaming either one.
            get
            {
                return getMessage("ConnectionStatusRadioOff");
            }
        }

        /// <summary>
        /// Connection no profile
        /// </summary>
        public string ConnectionNoProfile
        {
            // To add a text like this one, add a resource entry and a property.
            get
            {
                return getMessage("ConnectionNoProfile");
            }
        }

        /// <summary>
        /// Connection searching
        /// </summary>
        public string ConnectionSearching
        {
            // The result follows the reader chosen from the culture name at the last
            // UpdateLanguage call.
            get
            {
                return getMessage("ConnectionSearching");
            }
        }

        /// <summary>
        /// Module info device not found
        /// </summary>
        public string ModuleInfoDeviceNotFound
        {
            // If the stored data is empty, decoding throws and the English table is tried.
            get
            {
                return getMessage("ModuleInfoDeviceNotFound");
            }
        }

        /// <summary>
        /// Module info device found
        /// </summary>
        public string ModuleInfoDeviceFound
        {
            // Read-only: the value comes solely from the embedded resource tables.
            get
            {
                return getMessage("ModuleInfoDeviceFound");
            }
        }

        /// <summary>
        /// Module info WM core not responding
        /// </summary>
        public string ModuleInfoWMCoreNotResponding
        {
            // A missing ModuleInfoWMCoreNotResponding entry in both tables yields a placeholder,
            // not an error.
            get
            {
                return getMessage("ModuleInfoWMCoreNotResponding");
            }
        }

        /// <summary>
        /// Module info device not responding
        /// </summary>
        public string ModuleInfoDeviceNotResponding
        {
            // Any char 1 inside the stored text is stripped before it is returned.
            get
            {
                return getMessage("ModuleInfoDeviceNotResponding");
            }
        }

        /// <summary>
        /// Module info disabled
        /// </summary>
        public string ModuleInfoWDisabled
        {
            // The key keeps the odd spelling ModuleInfoWDisabled; resource files must use it too.
            get
            {
                return getMessage("ModuleInfoWDisabled");
            }
        }

        /// <summary>
        /// Module info initialization
        /// </summary>
        public string ModuleInfoInitialization
        {
            // Looked up anew on every get, so repeated reads cost one resource lookup each.
            get
            {
                return getMessage("ModuleInfoInitialization");
            }
        }

        /// <summary>
        /// Module info sim found
        /// </summary>
        public string ModuleInfoSimFound
        {
            // Falls back to the English table when the active language lacks this key.
            get
            {
                return getMessage("ModuleInfoSimFound");
            }
        }

        /// <summary>
        /// Window title usage statistics
        /// </summary>
        public string WindowTitleUsageStatistics
        {
            // Returns whatever string is stored under WindowTitleUsageStatistics, minus its first
            // byte.
            get
            {
                return getMessage("WindowTitleUsageStatistics");
            }
        }

        /// <summary>
        /// Connection status Connecting
        /// </summary>
        public string ConnectionStatusConnecting
        {
            // The key string must equal the entry name, or No Message text appears.
            get
            {
                return getMessage("ConnectionStatusConnecting");
            }
        }

        /// <summary>
        /// Connection status Connected
        /// </summary>
        public string ConnectionStatusConnected
        {
            // Because nothing is cached, a language change shows on the next read.
            get
            {
                return getMessage("ConnectionStatusConnected");
            }
        }

        /// <summary>
        /// Connection status Aquiring IP
        /// </summary>
        public string ConnectionStatusAquiringIP
        {
            // The key keeps the spelling Aquiring; the resource entry must be spelled the same.
            get
            {
                return getMessage("ConnectionStatusAquiringIP");
            }
        }

        /// <summary>
        /// Connection status Disconnected
        /// </summary>
        public string ConnectionStatusDisconnected
        {
            // Missing from both tables gives a No Message text with the next counter number.
            get
            {
                return getMessage("ConnectionStatusDisconnected");
            }
        }

        /// <summary>
        /// Connection status Disconnecting
        /// </summary>
        public string ConnectionStatusDisconnecting
        {
            // The current reader is tried first, then the shared English reader.
            get
            {
                return getMessage("ConnectionStatusDisconnecting");
            }
        }

        /// <summary>
        /// Connection status Activating
        /// </summary>
        public string ConnectionStatusActivating
        {
            // A translated file lacking ConnectionStatusActivating silently shows English here.
            get
            {
                return getMessage("ConnectionStatusActivating");
            }
        }

        /// <summary>
        /// Connection button Connect
        /// </summary>
        public string ConnectionButtonTextConnect
        {
            // No exception reaches the caller, whatever the resource lookup does.
            get
            {
                return getMessage("ConnectionButtonTextConnect");
            }
        }

        /// <summary>
        /// Connection button Disconnect
        /// </summary>
        public string ConnectionButtonTextDisconnect
        {
            // The result depends on the reader set from the current culture name.
            get
            {
                return getMessage("ConnectionButtonTextDisconnect");
            }
        }

        /// <summary>
        /// Connection Connect WMCore error
        /// </summary>
        public string ConnectionConnectWMCoreError
        {
            // Each call decodes the stored bytes as UTF-8 after skipping the first one.
            get
            {
                return getMessage("ConnectionConnectWMCoreError");
            }
        }

        /// <summary>
        /// Connection Disconnect WMCore error
        /// </summary>
        public string ConnectionDisconnectWMCoreError
        {
            // Keep this key identical across all language resource files.
            get
            {
                return getMessage("ConnectionDisconnectWMCoreError");
            }
        }

        /// <summary>
        /// Connection Disconnected WMCore error
        /// </summary>
        public string ConnectionDisconnectedWMCoreError
        {
            // Like its neighbours, this getter adds no logic beyond the keyed lookup.
            get
            {
                return getMessage("ConnectionDisconnectedWMCoreError");
            }
        }

        /// <summary>
        /// Connection Searching operator
        /// </summary>
        public string ConnectionSearchingOperator
        {
            // For example, a missing key in culture de still yields the English wording.
            get
            {
                return getMessage("ConnectionSearchingOperator");
            }
        }

        /// <summary>
        /// Connection Sent data
        /// </summary>
        public string ConnectionSentDataText
        {
            // A rename of ConnectionSentDataText must be mirrored in every resource table.
            get
            {
                return getMessage("ConnectionSentDataText");
            }
        }

        /// <summary>
        /// Connection Received data
        /// </summary>
        public string ConnectionReceivedDataText
        {
            // Read on demand; the instance stores none of these strings itself.
            get
            {
                return getMessage("ConnectionReceivedDataText");
            }
        }

        /// <summary>
        /// Connection Data transfer week
        /// </summary>
        public string ConnectionDataTransferWeek
        {
            // The English table is opened once and reused whenever this key falls back.
            get
            {
                return getMessage("ConnectionDataTransferWeek");
            }
        }

        /// <summary>
        /// Connection Data transfer month
        /// </summary>
        public string ConnectionDataTransferMonth
        {
            // If both tables lack the key, the returned text starts with No Message.
            get
            {
                return getMessage("ConnectionDataTransferMonth");
            }
        }

        /// <summary>
        /// Session
        /// </summary>
        public string Session
        {
            // The key is the bare word Session, matched exactly against entry names.
            get
            {
                return getMessage("Session");
            }
        }

        /// <summary>
        /// History
        /// </summary>
        public string History
        {
            // The key is History; the text comes from the active table or English.
            get
            {
                return getMessage("History");
            }
        }

        /// <summary>
        /// UsageHeaderDataAmount
        /// </summary>
        public string UsageHeaderDataAmount
        {
            // Each read repeats the lookup, so results track UpdateLanguage calls.
            get
            {
                return getMessage("UsageHeaderDataAmount");
            }
        }

        /// <summary>
        /// UsageHeaderTransferRate
        /// </summary>
        public string UsageHeaderTransferRate
        {
            // A lookup failure here cannot throw; getMessage catches every exception.
            get
            {
                return getMessage("UsageHeaderTransferRate");
            }
        }

        /// <summary>
        /// ConnectionStatisticsDurationText
        /// </summary>
        public string ConnectionStatisticsDurationText
        {
            // The returned string has every char 1 removed after UTF-8 decoding.
            get
            {
                return getMessage("ConnectionStatisticsDurationText");
            }
        }

        /// <summary>
        /// ConnectionStatisticsRecievedText
        /// </summary>
        public string ConnectionStatisticsRecievedText
        {
            // The key keeps the spelling Recieved; the resource files must match it.
            get
            {
                return getMessage("ConnectionStatisticsRecievedText");
            }
        }

        /// <summary>
        /// ConnectionStatisticsSentText
        /// </summary>
        public string ConnectionStatisticsSentText
        {
            // Falls back to English when the culture file lacks ConnectionStatisticsSentText.
            get
            {
                return getMessage("ConnectionStatisticsSentText");
            }
        }

        /// <summary>
        /// ConnectionStatisticsTimeText
        /// </summary>
        public string ConnectionStatisticsTimeText
        {
            // No caching, so two reads around a language change may differ.
            get
            {
                return getMessage("ConnectionStatisticsTimeText");
            }
        }

        /// <summary>
        /// ConnectionStatisticsResetDateText
        /// </summary>
        public string ConnectionStatisticsResetDateText
        {
            // Empty stored data makes decoding throw, which moves the lookup to English.
            get
            {
                return getMessage("ConnectionStatisticsResetDateText");
            }
        }
        
        /// <summary>
        /// CotopaxiConnectionStatisticsTotalTimeText
        /// </summary>
        public string CotopaxiConnectionStatisticsTotalTimeText
        {
            // Read-only property whose key equals its name, as for nearly all others.
            get
            {
                return getMessage("CotopaxiConnectionStatisticsTotalTimeText");
            }
        }

        
        /// <summary>
        /// ConnectionStatisticsZeroBitsPerSecond
        /// </summary>
        public string ConnectionStatisticsZeroBitsPerSecond
        {
            // A value missing in both tables produces a numbered placeholder string.
            get
            {
                return getMessage("ConnectionStatisticsZeroBitsPerSecond");
            }
        }

        /// <summary>
        /// ConnectionStatisticsBitsPerSecond
        /// </summary>
        public string ConnectionStatisticsBitsPerSecond
        {
            // The lookup goes to the current culture table first, then English.
            get
            {
                return getMessage("ConnectionStatisticsBitsPerSecond");
            }
        }

        /// <summary>
        /// ConnectionStatisticsKiloBitsPerSecond
        /// </summary>
        public string ConnectionStatisticsKiloBitsPerSecond
        {
            // Every language file should hold this key to avoid the English fallback.
            get
            {
                return getMessage("ConnectionStatisticsKiloBitsPerSecond");
            }
        }

        /// <summary>
        /// ConnectionStatisticsMegaBitsPerSecond
        /// </summary>
        public string ConnectionStatisticsMegaBitsPerSecond
        {
            // Renaming this property without its key still works; renaming the key alone does not.
            get
            {
                return getMessage("ConnectionStatisticsMegaBitsPerSecond");
            }
        }

        /// <summary>
        /// ConnectionStatisticsZeroBytes
        /// </summary>
        public string ConnectionStatisticsZeroBytes
        {
            // Result comes from the resource entry named ConnectionStatisticsZeroBytes.
            get
            {
                return getMessage("ConnectionStatisticsZeroBytes");
            }
        }

        /// <summary>
        /// ConnectionStatisticsBytes
        /// </summary>
        public string ConnectionStatisticsBytes
        {
            // Any char 1 stored in this entry is removed from the returned text.
            get
            {
                return getMessage("ConnectionStatisticsBytes");
            }
        }

        /// <summary>
        /// ConnectionStatisticsKiloBytes
        /// </summary>
        public string ConnectionStatisticsKiloBytes
        {
            // Lookup errors are swallowed, so callers always get some string back.
            get
            {
                return getMessage("ConnectionStatisticsKiloBytes");
            }
        }

        /// <summary>
        /// ConnectionStatisticsMegaBytes
        /// </summary>
        public string ConnectionStatisticsMegaBytes
        {
            // For example, with culture sv and no such entry, English text is shown.
            get
            {
                return getMessage("ConnectionStatisticsMegaBytes");
            }
        }

        /// <summary>
        /// ConnectionStatisticsGigaBytes
        /// </summary>
        public string ConnectionStatisticsGigaBytes
        {
            // Recomputed on each get, with no field holding the last result.
            get
            {
                return getMessage("ConnectionStatisticsGigaBytes");
            }
        }

        /// <summary>
        /// ConnectionStatisticsMoreButton
        /// </summary>
        public string ConnectionStatisticsMoreButton
        {
            // The key must exist in the English table to avoid a No Message result.
            get
            {
                return getMessage("ConnectionStatisticsMoreButton");
            }
        }
        
        /// <summary>
        /// SettingsRadioAlwaysOnText
        /// </summary>
        public string SettingsRadioAlwaysOnText
        {
            // The current reader decides the language, as set by the last UpdateLanguage call.
            get
            {
                return getMessage("SettingsRadioAlwaysOnText");
            }
        }
        
        /// <summary>
        /// SettingsHeaderAlwaysOn
        /// </summary>
        public string SettingsHeaderAlwaysOn
        {
            // This key gets the same fallback chain as every other entry.
            get
            {
                return getMessage("SettingsHeaderAlwaysOn");
            }
        }

        /// <summary>
        /// SettingsHeaderAutoStart
        /// </summary>
        public string SettingsHeaderAutoStart
        {
            // Missing from both tables, this returns No Message plus the counter.
            get
            {
                return getMessage("SettingsHeaderAutoStart");
            }
        }

        /// <summary>
        /// SettingsAutoStartText1
        /// </summary>
        public string SettingsAutoStartText1
        {
            // The digit suffix is part of the key, so SettingsAutoStartText2 is a separate entry.
            get
            {
                return getMessage("SettingsAutoStartText1");
            }
        }

        /// <summary>
        /// SettingsAutoStartText2
        /// </summary>
        public string SettingsAutoStartText2
        {
            // A separate entry from SettingsAutoStartText1; each needs its own translation.
            get
            {
                return getMessage("SettingsAutoStartText2");
            }
        }

        /// <summary>
        /// CotopaxiSettingsRadioAutoConnectOnStartUp
        /// </summary>
        public string CotopaxiSettingsRadioAutoConnectOnStartUp
        {
            // The key equals the property name and must appear in each language file.
            get
            {
                return getMessage("CotopaxiSettingsRadioAutoConnectOnStartUp");
            }
        }

        /// <summary>
        /// CotopaxiSettingsRadioAlwaysOnText
        /// </summary>
        public string CotopaxiSettingsRadioAlwaysOnText
        {
            // A key missing from the culture table shows the English wording.
            get
            {
                return getMessage("CotopaxiSettingsRadioAlwaysOnText");
            }
        }

        /// <summary>
        /// SettingsKeepRadioStateDuringShutdown
        /// </summary>
        public string SettingsKeepRadioStateDuringShutdown
        {
            // Each read decodes the stored bytes afresh, skipping the first byte.
            get
            {
                return getMessage("SettingsKeepRadioStateDuringShutdown");
            }
        }

        /// <summary>
        /// SettingsHeaderRadio
        /// </summary>
        public string SettingsHeaderRadio
        {
            // Lookup failures never propagate; the fallback chain always yields a string.
            get
            {
                return getMessage("SettingsHeaderRadio");
            }
        }

        /// <summary>
        /// SettingsHeaderNetwork
        /// </summary>
        public string SettingsHeaderNetwork
        {
            // The result follows the culture chosen at construction or at the last language
            // update.
            get
            {
                return getMessage("SettingsHeaderNetwork");
            }
        }

        /// <summary>
        /// SettingsHeaderPin
        /// </summary>
        public string SettingsHeaderPin
        {
            // Renaming this key needs matching edits in every embedded resource file.
            get
            {
                return getMessage("SettingsHeaderPin");
            }
        }

        /// <summary>
        /// SettingsHeaderProfiles
        /// </summary>
        public string SettingsHeaderProfiles
        {
            // Looked up on each read; nothing is kept between calls.
            get
            {
                return getMessage("SettingsHeaderProfiles");
            }
        }

        /// <summary>
        /// SettingsHeaderVersion
        /// </summary>
        public string SettingsHeaderVersion
        {
            // With no entry anywhere, the text becomes No Message and a number.
            get
            {
                return getMessage("SettingsHeaderVersion");
            }
        }

        /// <summary>
        /// SettingsHeaderSimPin
        /// </summary>
        public string SettingsHeaderSimPin
        {
            // The English table answers when the current one lacks SettingsHeaderSimPin.
            get
            {
                return getMessage("SettingsHeaderSimPin");
            }
        }

        /// <summary>
        /// SettingsSimState
        /// </summary>
        public string SettingsSimState
        {
            // Any char 1 found in the stored text is dropped before returning.
            get
            {
                return getMessage("SettingsSimState");
            }
        }

        /// <summary>
        /// SettingsSimInsertedText
        /// </summary>
        public string SettingsSimInsertedText
        {
            // The key and the resource entry name must match character for character.
            get
            {
                return getMessage("SettingsSimInsertedText");
            }
        }

        /// <summary>
        /// SettingsSimUnlockedText
        /// </summary>
        public string SettingsSimUnlockedText
        {
            // Read-only; only the resource tables decide this text.
            get
            {
                return getMessage("SettingsSimUnlockedText");
            }
        }

        /// <summary>
        /// ChangePinCode
        /// </summary>
        public string ChangePinCode
        {
            // For example, if culture it lacks ChangePinCode, the English entry is returned.
            get
            {
                return getMessage("ChangePinCode");
            }
        }

        /// <summary>
        /// SettingsHeaderPinLockSettings
        /// </summary>
        public string SettingsHeaderPinLockSettings
        {
            // No caching, so a language switch changes this text on the next read.
            get
            {
                return getMessage("SettingsHeaderPinLockSettings");
            }
        }

        /// <summary>
        /// SettingsPinLockText
        /// </summary>
        public string SettingsPinLockText
        {
            // Exceptions from the lookup are caught and lead to the English attempt.
            get
            {
                return getMessage("SettingsPinLockText");
            }
        }

        /// <summary>
        /// SettingsChangePinLockText
        /// </summary>
        public string SettingsChangePinLockText
        {
            // A separate key from SettingsPinLockText, so each needs its own entry.
            get
            {
                return getMessage("SettingsChangePinLockText");
            }
        }

        /// <summary>
        /// SettingsPinText
        /// </summary>
        public string SettingsPinText
        {
            // If both tables miss this key, a numbered No Message string comes back.
            get
            {
                return getMessage("SettingsPinText");
            }
        }

        /// <summary>
        /// SettingsPinChangeButtonText
        /// </summary>
        public string SettingsPinChangeButtonText
        {
            // The value comes from the current reader unless that lookup fails.
            get
            {
                return getMessage("SettingsPinChangeButtonText");
            }
        }

        /// <summary>
        /// SettingsPinCurrentPinText
        /// </summary>
        public string SettingsPinCurrentPinText
        {
            // Keep the key spelled as here in every language resource file.
            get
            {
                return getMessage("SettingsPinCurrentPinText");
            }
        }

        /// <summary>
        /// SettingsPinNewText
        /// </summary>
        public string SettingsPinNewText
        {
            // Each get decodes UTF-8 from the stored bytes after the first byte.
            get
            {
                return getMessage("SettingsPinNewText");
            }
        }

        /// <summary>
        /// SettingsPinConfirmPinText
        /// </summary>
        public string SettingsPinConfirmPinText
        {
            // When the key is absent in the current language, English is used.
            get
            {
                return getMessage("SettingsPinConfirmPinText");
            }
        }

        /// <summary>
        /// SettingsConfirmPinLockText
        /// </summary>
        public string SettingsConfirmPinLockText
        {
            // Nothing here caches the result; each read costs one lookup.
            get
            {
                return getMessage("SettingsConfirmPinLockText");
            }
        }

        /// <summary>
        /// Confirm
        /// </summary>
        public string Confirm
        {
            // The key is the single word Confirm, matched exactly.
            get
            {
                return getMessage("Confirm");
            }
        }

        /// <summary>
        /// CotopaxiSettingsPinLockText
        /// </summary>
        public string CotopaxiSettingsPinLockText
        {
            // The key equals the property name; its entry must exist in each table.
            get
            {
                return getMessage("CotopaxiSettingsPinLockText");
            }
        }

        /// <summary>
        /// SettingsHeaderRadioConnection
        /// </summary>
        public string SettingsHeaderRadioConnection
        {
            // Missing everywhere, this returns a No Message text with a fresh number.
            get
            {
                return getMessage("SettingsHeaderRadioConnection");
            }
        }
        
        /// <summary>
        /// SettingsHeaderRadioSwitch
        /// </summary>
        public string SettingsHeaderRadioSwitch
        {
            // Lookup order is current culture first, then the shared English reader.
            get
            {
                return getMessage("SettingsHeaderRadioSwitch");
            }
        }

        /// <summary>
        /// SettingsHeaderRadioManageRadio
        /// </summary>
        public string SettingsHeaderRadioManageRadio
        {
            // Every char 1 in the stored text is removed from the result.
            get
            {
                return getMessage("SettingsHeaderRadioManageRadio");
            }
        }


        /// <summary>
        /// SettingsHeaderMBR
        /// </summary>
        public string SettingsHeaderMBR
        {
            // The key is SettingsHeaderMBR as written; do not alter its letters.
            get
            {
                return getMessage("SettingsHeaderMBR");
            }
        }


        /// <summary>
        /// SettingsHeaderMBT
        /// </summary>
        public string SettingsHeaderMBT
        {
            // The key is SettingsHeaderMBT as written, with its own resource entry.
            get
            {
                return getMessage("SettingsHeaderMBT");
            }
        }
       

        /// <summary>
        /// SettingsHeaderConnectionSettings
        /// </summary>
        public string SettingsHeaderConnectionSettings
        {
            // Read on demand, so the language follows the last reader update.
            get
            {
                return getMessage("SettingsHeaderConnectionSettings");
            }
        }

        /// <summary>
        /// SettingsHeaderFrequencyBand
        /// </summary>
        public string SettingsHeaderFrequencyBand
        {
            // A failed or empty lookup here falls through to the English table.
            get
            {
                return getMessage("SettingsHeaderFrequencyBand");
            }
        }
        
        /// <summary>
        /// SettingsRadioOnText
        /// </summary>
        public string SettingsRadioOnText
        {
            // The getter cannot throw for a missing key; the catch blocks absorb it.
            get
            {
                return getMessage("SettingsRadioOnText");
            }
        }

        /// <summary>
        /// SettingsRadioRegisteredText
        /// </summary>
        public string SettingsRadioRegisteredText
        {
            // Each language file should define SettingsRadioRegisteredText to avoid English text.
            get
            {
                return getMessage("SettingsRadioRegisteredText");
            }
        }

        /// <summary>
        /// SettingsRadioAttachedText
        /// </summary>
        public string SettingsRadioAttachedText
        {
            // For example, culture nl lacking this entry yields the English wording.
            get
            {
                return getMessage("SettingsRadioAttachedText");
            }
        }

        /// <summary>
        /// SettingRadioAutoOnText
        /// </summary>
        public string SettingRadioAutoOnText
        {
            // The key reads SettingRadioAutoOnText, without an s after Setting; files must match.
            get
            {
                return getMessage("SettingRadioAutoOnText");
            }
        }

        /// <summary>
        /// SettingsMobileNetwork
        /// </summary>
        public string SettingsMobileNetwork
        {
            // The result is recomputed on every get; no state is kept.
            get
            {
                return getMessage("SettingsMobileNetwork");
            }
        }      

        /// <summary>
        /// SettingsRadioChooseRAT
        /// </summary>
        public string SettingsRadioChooseRAT
        {
            // Missing from both tables gives a No Message placeholder.
            get
            {
                return getMessage("SettingsRadioChooseRAT");
            }
        }

        /// <summary>
        /// SettingsRadioRATSelection
        /// </summary>
        public string SettingsRadioRATSelection
        {
            // A different key from SettingsRadioChooseRAT, so each is stored separately.
            get
            {
                return getMessage("SettingsRadioRATSelection");
            }
        }
        
        /// <summary>
        /// SettingsRadioButtonEnabled
        /// </summary>
        public string SettingsRadioButtonEnabled
        {
            // The current reader is consulted first, then the English one.
            get
            {
                return getMessage("SettingsRadioButtonEnabled");
            }
        }

        /// <summary>
        /// SettingsRadioButtonDisabled
        /// </summary>
        public string SettingsRadioButtonDisabled
        {
            // Each read strips the first stored byte and any char 1.
            get
            {
                return getMessage("SettingsRadioButtonDisabled");
            }
        }

        /// <summary>
        /// SettingsRadioAutoConnectOnStartUp
        /// </summary>
        public string SettingsRadioAutoConnectOnStartUp
        {
            // Distinct from the similarly named key that carries another prefix.
            get
            {
                return getMessage("SettingsRadioAutoConnectOnStartUp");
            }
        }

        /// <summary>
        /// SettingsRadioFrequencyBand
        /// </summary>
        public string SettingsRadioFrequencyBand
        {
            // Rename this key in all resource files together or lookups fall back.
            get
            {
                return getMessage("SettingsRadioFrequencyBand");
            }
        }

        /// <summary>
        /// SettingsFrequencyBandSelectionText
        /// </summary>
        public string SettingsFrequencyBandSelectionText
        {
            // Nothing cached; a language update shows at the next read.
            get
            {
                return getMessage("SettingsFrequencyBandSelectionText");
            }
        }

        /// <summary>
        /// SettingsFrequencyBandErrorText
        /// </summary>
        public string SettingsFrequencyBandErrorText
        {
            // If the entry is empty, decoding fails and English is tried next.
            get
            {
                return getMessage("SettingsFrequencyBandErrorText");
            }
        }
        
        /// <summary>
        /// SettingsRadioFrequencyBandEllipsis
        /// </summary>
        public string SettingsRadioFrequencyBandEllipsis
        {
            // Its own key, separate from SettingsRadioFrequencyBand.
            get
            {
                return getMessage("SettingsRadioFrequencyBandEllipsis");
            }
        }
     
        /// <summary>
        /// SettingsHeaderNetworkPlural
        /// </summary>
        public string SettingsHeaderNetworkPlural
        {
            // Read-only text looked up under SettingsHeaderNetworkPlural.
            get
            {
                return getMessage("SettingsHeaderNetworkPlural");
            }
        }


        /// <summary>
        /// SettingsRadioState
        /// </summary>
        public string SettingsRadioState
        {
            // Falls back to English when the culture file lacks this entry.
            get
            {
                return getMessage("SettingsRadioState");
            }
        }

        /// <summary>
        /// ProfilesCustomProfilesListText
        /// </summary>
        public string ProfilesCustomProfilesListText
        {
            // Returns an empty string without any resource lookup, so translations of this key
            // have no effect and it never yields a No Message text.
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// ProfilesHeaderProfileSelection
        /// </summary>
        public string ProfilesHeaderProfileSelection
        {
            // Missing in both tables, this returns No Message with the next number.
            get
            {
                return getMessage("ProfilesHeaderProfileSelection");
            }
        }

        /// <summary>
        /// ProfilesProfileNameText
        /// </summary>
        public string ProfilesProfileNameText
        {
            // Each access performs its own lookup; nothing is cached.
            get
            {
                return getMessage("ProfilesProfileNameText");
            }
        }

        /// <summary>
        /// ProfilesHeaderProfile
        /// </summary>
        public string ProfilesHeaderProfile
        {
            // The key must match the entry name exactly in each language file.
            get
            {
                return getMessage("ProfilesHeaderProfile");
            }
        }

        /// <summary>
        /// ProfilesHeaderManageProfiles
        /// </summary>
        public string ProfilesHeaderManageProfiles
        {
            // Lookup exceptions are swallowed, and the English table is tried next.
            get
            {
                return getMessage("ProfilesHeaderManageProfiles");
            }
        }

        /// <summary>
        /// ProfilesChooseProfileText
        /// </summary>
        public string ProfilesChooseProfileText
        {
            // For example, culture es without this key returns the English wording.
            get
            {
                return getMessage("ProfilesChooseProfileText");
            }
        }

        /// <summary>
        /// ProfilesActiveProfileText
        /// </summary>
        public string ProfilesActiveProfileText
        {
            // Every char 1 in the stored value is removed before returning.
            get
            {
                return getMessage("ProfilesActiveProfileText");
            }
        }

        /// <summary>
        /// ProfilesUserNameText
        /// </summary>
        public string ProfilesUserNameText
        {
            // Read-only; the resource tables alone supply this label.
            get
            {
                return getMessage("ProfilesUserNameText");
            }
        }

        /// <summary>
        /// ProfilesPasswordText
        /// </summary>
        public string ProfilesPasswordText
        {
            // The text follows the culture set at the last UpdateLanguage call.
            get
            {
                return getMessage("ProfilesPasswordText");
            }
        }

        /// <summary>
        /// ProfilesButtonSaveText
        /// </summary>
        public string ProfilesButtonSaveText
        {
            // Falls back to the English table when this entry is missing.
            get
            {
                return getMessage("ProfilesButtonSaveText");
            }
        }

        /// <summary>
        /// ProfilesButtonEditText
        /// </summary>
        public string ProfilesButtonEditText
        {
            // A miss in both tables gives a numbered No Message string.
            get
            {
                return getMessage("ProfilesButtonEditText");
            }
        }

        /// <summary>
        /// ProfilesButtonCancelText
        /// </summary>
        public string ProfilesButtonCancelText
        {
            // Keep this key identical in every embedded resource file.
            get
            {
                return getMessage("ProfilesButtonCancelText");
            }
        }

        /// <summary>
        /// ProfilesButtonDeleteText
        /// </summary>
        public string ProfilesButtonDeleteText
        {
            // The first stored byte is skipped before UTF-8 decoding.
            get
            {
                return getMessage("ProfilesButtonDeleteText");
            }
        }

        /// <summary>
        /// ProfilesButtonNewProfileText
        /// </summary>
        public string ProfilesButtonNewProfileText
        {
            // Looked up each time, so language changes appear on the next read.
            get
            {
                return getMessage("ProfilesButtonNewProfileText");
            }
        }

        /// <summary>
        /// ProfilesButtonEditProfileText
        /// </summary>
        public string ProfilesButtonEditProfileText
        {
            // A separate entry from ProfilesButtonEditText; each is translated separately.
            get
            {
                return getMessage("ProfilesButtonEditProfileText");
            }
        }

        /// <summary>
        /// ProfilesRadioButtonAutoSelectText
        /// </summary>
        public string ProfilesRadioButtonAutoSelectText
        {
            // The getter never throws for a missing key; getMessage catches everything.
            get
            {
                return getMessage("ProfilesRadioButtonAutoSelectText");
            }
        }

        /// <summary>
        /// ProfilesRadioButtonUseText
        /// </summary>
        public string ProfilesRadioButtonUseText
        {
            // The current culture table answers first, then English.
            get
            {
                return getMessage("ProfilesRadioButtonUseText");
            }
        }

        /// <summary>
        /// ProfilesCopyExisting
        /// </summary>
        public string ProfilesCopyExisting
        {
            // A rename of ProfilesCopyExisting must be mirrored in every language file.
            get
            {
                return getMessage("ProfilesCopyExisting");
            }
        }

        /// <summary>
        /// ProfilesAdvancedHeaderDNS
        /// </summary>
        public string ProfilesAdvancedHeaderDNS
        {
            // No state is kept here; each read repeats the resource lookup.
            get
            {
                return getMessage("ProfilesAdvancedHeaderDNS");
            }
        }

        /// <summary>
        /// ProfilesAdvancedHeaderProtocols
        /// </summary>
        public string ProfilesAdvancedHeaderProtocols
        {
            // Missing from both tables, this returns No Message and a number.
            get
            {
                return getMessage("ProfilesAdvancedHeaderProtocols");
            }
        }

        /// <summary>
        /// ProfilesAdvancedDNS1
        /// </summary>
        public string ProfilesAdvancedDNS1
        {
            // The digit is part of the key; ProfilesAdvancedDNS2 is a separate entry.
            get
            {
                return getMessage("ProfilesAdvancedDNS1");
            }
        }

        /// <summary>
        /// ProfilesAdvancedDNS2
        /// </summary>
        public string ProfilesAdvancedDNS2
        {
            // A separate entry from ProfilesAdvancedDNS1 with its own translations.
            get
            {
                return getMessage("ProfilesAdvancedDNS2");
            }
        }

        /// <summary>
        /// ProfilesAdvancedHeaderIP
        /// </summary>
        public string ProfilesAdvancedHeaderIP
        {
            // English text appears when the culture table lacks this key.
            get
            {
                return getMessage("ProfilesAdvancedHeaderIP");
            }
        }

        /// <summary>
        /// ProfilesAdvancedDynamicIP
        /// </summary>
        public string ProfilesAdvancedDynamicIP
        {
            // Each read strips any char 1 from the decoded text.
            get
            {
                return getMessage("ProfilesAdvancedDynamicIP");
            }
        }

        /// <summary>
        /// ProfilesAdvancedChooseIP
        /// </summary>
        public string ProfilesAdvancedChooseIP
        {
            // The key must equal the resource entry name exactly.
            get
            {
                return getMessage("ProfilesAdvancedChooseIP");
            }
        }

        /// <summary>
        /// ProfilesAdvancedStaticIP
        /// </summary>
        public string ProfilesAdvancedStaticIP
        {
            // For example, culture pl without this entry returns the English value.
            get
            {
                return getMessage("ProfilesAdvancedStaticIP");
            }
        }

        /// <summary>
        /// ProfilesAdvancedDynamicDNS
        /// </summary>
        public string ProfilesAdvancedDynamicDNS
        {
            // Read-only; no setter exists to replace the looked-up text.
            get
            {
                return getMessage("ProfilesAdvancedDynamicDNS");
            }
        }

        /// <summary>
        /// ProfilesAdvancedChooseDNS
        /// </summary>
        public string ProfilesAdvancedChooseDNS
        {
            // An empty stored value makes decoding throw, so English is tried.
            get
            {
                return getMessage("ProfilesAdvancedChooseDNS");
            }
        }

        /// <summary>
        /// ProfilesMessageCantDeleteSelected
        /// </summary>
        public string ProfilesMessageCantDeleteSelected
        {
            // Missing everywhere, this yields a numbered No Message placeholder.
            get
            {
                return getMessage("ProfilesMessageCantDeleteSelected");
            }
        }

        /// <summary>
        /// ProfilesMessageDeleteSelected
        /// </summary>
        public string ProfilesMessageDeleteSelected
        {
            // Looked up afresh on each get, following the current reader.
            get
            {
                return getMessage("ProfilesMessageDeleteSelected");
            }
        }

        /// <summary>
        /// ProfilesMessageDeleteSelectedHeader
        /// </summary>
        public string ProfilesMessageDeleteSelectedHeader
        {
            // A separate entry from ProfilesMessageDeleteSelected, with its own translations.
            get
            {
                return getMessage("ProfilesMessageDeleteSelectedHeader");
            }
        }

        /// <summary>
        /// ProfilesCreateNewProfileText
        /// </summary>
        public string ProfilesCreateNewProfileText
        {
            // Lookup errors never reach the caller; the fallback chain handles them.
            get
            {
                return getMessage("ProfilesCreateNewProfileText");
            }
        }

        /// <summary>
        /// MultipleProfilesButtonText
        /// </summary>
        public string MultipleProfilesButtonText
        {
            // Every language file should define this key to avoid English text.
            get
            {
                return getMessage("MultipleProfilesButtonText");
            }
        }

        /// <summary>
        /// MultipleProfilesInfoText
        /// </summary>
        public string MultipleProfilesInfoText
        {
            // The result changes with the reader chosen at the last language update.
            get
            {
                return getMessage("MultipleProfilesInfoText");
            }
        }

        /// <summary>
        /// MultipleProfilesWindowHeader
        /// </summary>
        public string MultipleProfilesWindowHeader
        {
            // The first stored byte is dropped before decoding as UTF-8.
            get
            {
                return getMessage("MultipleProfilesWindowHeader");
            }
        }

        /// <summary>
        /// ProfileDisconnectInfoText
        /// </summary>
        public string ProfileDisconnectInfoText
        {
            // Falls back to English when the active table lacks this key.
            get
            {
                return getMessage("ProfileDisconnectInfoText");
            }
        }

        /// <summary>
        /// SettingsConnectionProfileText
        /// </summary>
        public string SettingsConnectionProfileText
        {
            // If both tables lack the key, the text begins with No Message.
            get
            {
                return getMessage("SettingsConnectionProfileText");
            }
        }

        /// <summary>
        /// ProfilesButtonCopyProfileTextEllipsis
        /// </summary>
        public string ProfilesButtonCopyProfileTextEllipsis
        {
            // Its own key, separate from the non-ellipsis copy entries.
            get
            {
                return getMessage("ProfilesButtonCopyProfileTextEllipsis");
            }
        }

        /// <summary>
        /// ProfileColumnHeader
        /// </summary>
        public string ProfileColumnHeader
        {
            // No caching; each read performs one resource lookup.
            get
            {
                return getMessage("ProfileColumnHeader");
            }
        }

        /// <summary>
        /// ProfileCountryListAll
        /// </summary>
        public string ProfileCountryListAll
        {
            // The key must match exactly in every resource table.
            get
            {
                return getMessage("ProfileCountryListAll");
            }
        }

        /// <summary>
        /// ProfileCountryListPredefined
        /// </summary>
        public string ProfileCountryListPredefined
        {
            // English text is used when the culture table misses this entry.
            get
            {
                return getMessage("ProfileCountryListPredefined");
            }
        }

        /// <summary>
        /// ProfileCountryListUserdefined
        /// </summary>
        public string ProfileCountryListUserdefined
        {
            // Read-only; the value comes only from the embedded resources.
            get
            {
                return getMessage("ProfileCountryListUserdefined");
            }
        }

        /// <summary>
        /// ProfileCountryListMultipleProfiles
        /// </summary>
        public string ProfileCountryListMultipleProfiles
        {
            // For example, culture fi without this key shows the English wording.
            get
            {
                return getMessage("ProfileCountryListMultipleProfiles");
            }
        }

        /// <summary>
        /// ProfileCopyIPAddress
        /// </summary>
        public string ProfileCopyIPAddress
        {
            // Any char 1 in the stored text is stripped before returning.
            get
            {
                return getMessage("ProfileCopyIPAddress");
            }
        }

        /// <summary>
        /// ProfilePasteIPAddress
        /// </summary>
        public string ProfilePasteIPAddress
        {
            // Looked up on each get, so language changes show immediately.
            get
            {
                return getMessage("ProfilePasteIPAddress");
            }
        }

        /// <summary>
        /// ProfileCopyToIPv6
        /// </summary>
        public string ProfileCopyToIPv6
        {
            // Missing in both tables yields a No Message text with a new number.
            get
            {
                return getMessage("ProfileCopyToIPv6");
            }
        }

        /// <summary>
        /// ProfileCopyToIPv4
        /// </summary>
        public string ProfileCopyToIPv4
        {
            // A separate key from ProfileCopyToIPv6, each needing its own entry.
            get
            {
                return getMessage("ProfileCopyToIPv4");
            }
        }

        /// <summary>
        /// CountryUnitedArabEmirates
        /// </summary>
        public string CountryUnitedArabEmirates
        {
            // The key equals the property name, like the other country entries that follow.
            get
            {
                return getMessage("CountryUnitedArabEmirates");
            }
        }

        /// <summary>
        /// CountryAlbania
        /// </summary>
        public string CountryAlbania
        {
            // Falls back to the English table when the culture table lacks it.
            get
            {
                return getMessage("CountryAlbania");
            }
        }

        /// <summary>
        /// CountryArmenia
        /// </summary>
        public string CountryArmenia
        {
            // Each read repeats the lookup; nothing is cached.
            get
            {
                return getMessage("CountryArmenia");
            }
        }

        /// <summary>
        /// CountryArgentina
        /// </summary>
        public string CountryArgentina
        {
            // A miss in both tables returns No Message plus a counter value.
            get
            {
                return getMessage("CountryArgentina");
            }
        }

        /// <summary>
        /// CountryAustria
        /// </summary>
        public string CountryAustria
        {
            // The key must appear with identical spelling in every language file.
            get
            {
                return getMessage("CountryAustria");
            }
        }

        /// <summary>
        /// CountryAustralia
        /// </summary>
        public string CountryAustralia
        {
            // Exceptions from the current reader lead to the English attempt.
            get
            {
                return getMessage("CountryAustralia");
            }
        }

        /// <summary>
        /// CountryAzerbaijan
        /// </summary>
        public string CountryAzerbaijan
        {
            // The first stored byte is skipped before the text is decoded.
            get
            {
                return getMessage("CountryAzerbaijan");
            }
        }

        /// <summary>
        /// CountryBelgium
        /// </summary>
        public string CountryBelgium
        {
            // Read-only; the resource tables alone supply the text.
            get
            {
                return getMessage("CountryBelgium");
            }
        }

        /// <summary>
        /// CountryBulgaria
        /// </summary>
        public string CountryBulgaria
        {
            // For example, culture ro lacking this entry yields the English text.
            get
            {
                return getMessage("CountryBulgaria");
            }
        }

        /// <summary>
        /// CountryBahrain
        /// </summary>
        public string CountryBahrain
        {
            // Every char 1 in the stored value is removed.
            get
            {
                return getMessage("CountryBahrain");
            }
        }

        /// <summary>
        /// CountryBrunei
        /// </summary>
        public string CountryBrunei
        {
            // The text follows the reader set at the last UpdateLanguage call.
            get
            {
                return getMessage("CountryBrunei");
            }
        }

        /// <summary>
        /// CountryBolivia
        /// </summary>
        public string CountryBolivia
        {
            // Missing from both tables, a numbered placeholder is returned.
            get
            {
                return getMessage("CountryBolivia");
            }
        }

        /// <summary>
        /// CountryBrazil
        /// </summary>
        public string CountryBrazil
        {
            // Looked up on every get, with no field holding the result.
            get
            {
                return getMessage("CountryBrazil");
            }
        }

        /// <summary>
        /// CountryBelarus
        /// </summary>
        public string CountryBelarus
        {
            // Falls back to English when the active language lacks this key.
            get
            {
                return getMessage("CountryBelarus");
            }
        }

        /// <summary>
        /// CountryBelize
        /// </summary>
        public string CountryBelize
        {
            // Lookup failures never throw out of this getter.
            get
            {
                return getMessage("CountryBelize");
            }
        }

        /// <summary>
        /// CountryCanada
        /// </summary>
        public string CountryCanada
        {
            // Keep the key spelled exactly as here across resource files.
            get
            {
                return getMessage("CountryCanada");
            }
        }

        /// <summary>
        /// CountryCaribbean
        /// </summary>
        public string CountryCaribbean
        {
            // An empty stored value causes a decode failure and the English fallback.
            get
            {
                return getMessage("CountryCaribbean");
            }
        }

        /// <summary>
        /// CountrySwitzerland
        /// </summary>
        public string CountrySwitzerland
        {
            // A miss in both tables gives a No Message string.
            get
            {
                return getMessage("CountrySwitzerland");
            }
        }

        /// <summary>
        /// CountryChile
        /// </summary>
        public string CountryChile
        {
            // Each access decodes UTF-8 from the stored bytes afresh.
            get
            {
                return getMessage("CountryChile");
            }
        }

        /// <summary>
        /// CountryChina
        /// </summary>
        public string CountryChina
        {
            // The current culture table is asked first, then English.
            get
            {
                return getMessage("CountryChina");
            }
        }

        /// <summary>
        /// CountryColombia
        /// </summary>
        public string CountryColombia
        {
            // Read-only; no setter can replace the looked-up value.
            get
            {
                return getMessage("CountryColombia");
            }
        }

        /// <summary>
        /// CountryCostaRica
        /// </summary>
        public string CountryCostaRica
        {
            // The key runs the words together as CostaRica, with no space.
            get
            {
                return getMessage("CountryCostaRica");
            }
        }

        /// <summary>
        /// CountryCzechRepublic
        /// </summary>
        public string CountryCzechRepublic
        {
            // The key runs the words together, and the resource entry must match.
            get
            {
                return getMessage("CountryCzechRepublic");
            }
        }

        /// <summary>
        /// CountryGermany
        /// </summary>
        public string CountryGermany
        {
            // For example, culture de lacking this entry returns the English value.
            get
            {
                return getMessage("CountryGermany");
            }
        }

        /// <summary>
        /// CountryDenmark
        /// </summary>
        public string CountryDenmark
        {
            // Nothing is cached, so language changes show on the next read.
            get
            {
                return getMessage("CountryDenmark");
            }
        }

        /// <summary>
        /// CountryDominicanRepublic
        /// </summary>
        public string CountryDominicanRepublic
        {
            // Missing everywhere, this yields No Message and the counter value.
            get
            {
                return getMessage("CountryDominicanRepublic");
            }
        }

        /// <summary>
        /// CountryAlgeria
        /// </summary>
        public string CountryAlgeria
        {
            // Any char 1 in the stored text is removed before returning.
            get
            {
                return getMessage("CountryAlgeria");
            }
        }

        /// <summary>
        /// CountryEcuador
        /// </summary>
        public string CountryEcuador
        {
            // Falls back to the English table when the culture lacks this key.
            get
            {
                return getMessage("CountryEcuador");
            }
        }

        /// <summary>
        /// CountryEstonia
        /// </summary>
        public string CountryEstonia
        {
            // Each read costs one lookup in one or both tables.
            get
            {
                return getMessage("CountryEstonia");
            }
        }

        /// <summary>
        /// CountryEgypt
        /// </summary>
        public string CountryEgypt
        {
            // The key must match the entry name exactly.
            get
            {
                return getMessage("CountryEgypt");
            }
        }

        /// <summary>
        /// CountrySpain
        /// </summary>
        public string CountrySpain
        {
            // Lookup errors are swallowed and lead to the English attempt.
            get
            {
                return getMessage("CountrySpain");
            }
        }

        /// <summary>
        /// CountryFinland
        /// </summary>
        public string CountryFinland
        {
            // Read-only text keyed by the property name.
            get
            {
                return getMessage("CountryFinland");
            }
        }

        /// <summary>
        /// CountryFaroeIslands
        /// </summary>
        public string CountryFaroeIslands
        {
            // The key runs two words together; resource entries must match it.
            get
            {
                return getMessage("CountryFaroeIslands");
            }
        }

        /// <summary>
        /// CountryFrance
        /// </summary>
        public string CountryFrance
        {
            // A miss in both tables returns a numbered placeholder.
            get
            {
                return getMessage("CountryFrance");
            }
        }

        /// <summary>
        /// CountryUnitedKingdom
        /// </summary>
        public string CountryUnitedKingdom
        {
            // The key runs the words together as UnitedKingdom.
            get
            {
                return getMessage("CountryUnitedKingdom");
            }
        }

        /// <summary>
        /// CountryGeorgia
        /// </summary>
        public string CountryGeorgia
        {
            // English wording appears when the culture table lacks this entry.
            get
            {
                return getMessage("CountryGeorgia");
            }
        }

        /// <summary>
        /// CountryGreece
        /// </summary>
        public string CountryGreece
        {
            // Each get skips the first stored byte and decodes the rest.
            get
            {
                return getMessage("CountryGreece");
            }
        }

        /// <summary>
        /// CountryGuatemala
        /// </summary>
        public string CountryGuatemala
        {
            // Looked up on every access; no result is stored.
            get
            {
                return getMessage("CountryGuatemala");
            }
        }

        /// <summary>
        /// CountryHongKongSAR
        /// </summary>
        public string CountryHongKongSAR
        {
            // The SAR suffix is part of the key, separate from the PRC entry.
            get
            {
                return getMessage("CountryHongKongSAR");
            }
        }

        /// <summary>
        /// CountryHonduras
        /// </summary>
        public string CountryHonduras
        {
            // Missing in both tables gives No Message with a fresh number.
            get
            {
                return getMessage("CountryHonduras");
            }
        }

        /// <summary>
        /// CountryCroatia
        /// </summary>
        public string CountryCroatia
        {
            // The current reader is tried first, then the English reader.
            get
            {
                return getMessage("CountryCroatia");
            }
        }

        /// <summary>
        /// CountryHungary
        /// </summary>
        public string CountryHungary
        {
            // Every char 1 in the stored text is stripped.
            get
            {
                return getMessage("CountryHungary");
            }
        }

        /// <summary>
        /// CountryIndonesia
        /// </summary>
        public string CountryIndonesia
        {
            // For example, culture id without this key shows the English text.
            get
            {
                return getMessage("CountryIndonesia");
            }
        }

        /// <summary>
        /// CountryIreland
        /// </summary>
        public string CountryIreland
        {
            // Read-only; the value comes solely from the resources.
            get
            {
                return getMessage("CountryIreland");
            }
        }

        /// <summary>
        /// CountryIsrael
        /// </summary>
        public string CountryIsrael
        {
            // The key must be spelled identically in each language file.
            get
            {
                return getMessage("CountryIsrael");
            }
        }

        /// <summary>
        /// CountryIndia
        /// </summary>
        public string CountryIndia
        {
            // Falls back to English when the active table lacks it.
            get
            {
                return getMessage("CountryIndia");
            }
        }

        /// <summary>
        /// CountryIraq
        /// </summary>
        public string CountryIraq
        {
            // Lookup failures are absorbed; this getter never throws.
            get
            {
                return getMessage("CountryIraq");
            }
        }

        /// <summary>
        /// CountryIran
        /// </summary>
        public string CountryIran
        {
            // Nothing is cached, so results follow the latest reader.
            get
            {
                return getMessage("CountryIran");
            }
        }

        /// <summary>
        /// CountryIceland
        /// </summary>
        public string CountryIceland
        {
            // A miss in both tables returns No Message with a counter.
            get
            {
                return getMessage("CountryIceland");
            }
        }

        /// <summary>
        /// CountryItaly
        /// </summary>
        public string CountryItaly
        {
            // Each read decodes the entry as UTF-8 after its first byte.
            get
            {
                return getMessage("CountryItaly");
            }
        }

        /// <summary>
        /// CountryJamaica
        /// </summary>
        public string CountryJamaica
        {
            // English text appears if the culture table lacks the key.
            get
            {
                return getMessage("CountryJamaica");
            }
        }

        /// <summary>
        /// CountryJordan
        /// </summary>
        public string CountryJordan
        {
            // The key and entry name must match exactly.
            get
            {
                return getMessage("CountryJordan");
            }
        }

        /// <summary>
        /// CountryJapan
        /// </summary>
        public string CountryJapan
        {
            // Looked up on each get; there is no stored copy.
            get
            {
                return getMessage("CountryJapan");
            }
        }

        /// <summary>
        /// CountryKenya
        /// </summary>
        public string CountryKenya
        {
            // Read-only; resource tables alone decide the text.
            get
            {
                return getMessage("CountryKenya");
            }
        }

        /// <summary>
        /// CountryKyrgyzstan
        /// </summary>
        public string CountryKyrgyzstan
        {
            // Missing from both tables, a No Message string is returned.
            get
            {
                return getMessage("CountryKyrgyzstan");
            }
        }

        /// <summary>
        /// CountryKorea
        /// </summary>
        public string CountryKorea
        {
            // Any char 1 in the stored value is removed before returning.
            get
            {
                return getMessage("CountryKorea");
            }
        }

        /// <summary>
        /// CountryKuwait
        /// </summary>
        public string CountryKuwait
        {
            // The current culture table is consulted before English.
            get
            {
                return getMessage("CountryKuwait");
            }
        }

        /// <summary>
        /// CountryKazakhstan
        /// </summary>
        public string CountryKazakhstan
        {
            // Empty stored data fails to decode, so the English table is tried.
            get
            {
                return getMessage("CountryKazakhstan");
            }
        }

        /// <summary>
        /// CountryLebanon
        /// </summary>
        public string CountryLebanon
        {
            // For example, culture tr lacking this key yields the English wording.
            get
            {
                return getMessage("CountryLebanon");
            }
        }

        /// <summary>
        /// CountryLesotho
        /// </summary>
        public string CountryLesotho
        {
            // Keep the key identical in all embedded resource files.
            get
            {
                return getMessage("CountryLesotho");
            }
        }

        /// <summary>
        /// CountryLiechtenstein
        /// </summary>
        public string CountryLiechtenstein
        {
            // Each read repeats the lookup rather than caching.
            get
            {
                return getMessage("CountryLiechtenstein");
            }
        }

        /// <summary>
        /// CountryLithuania
        /// </summary>
        public string CountryLithuania
        {
            // Falls back to English when the culture file lacks it.
            get
            {
                return getMessage("CountryLithuania");
            }
        }

        /// <summary>
        /// CountryLuxembourg
        /// </summary>
        public string CountryLuxembourg
        {
            // A miss in both tables gives a numbered placeholder.
            get
            {
                return getMessage("CountryLuxembourg");
            }
        }

        /// <summary>
        /// CountryLatvia
        /// </summary>
        public string CountryLatvia
        {
            // Lookup exceptions are caught inside getMessage.
            get
            {
                return getMessage("CountryLatvia");
            }
        }

        /// <summary>
        /// CountryLibya
        /// </summary>
        public string CountryLibya
        {
            // Read-only; the value comes from the embedded resources.
            get
            {
                return getMessage("CountryLibya");
            }
        }

        /// <summary>
        /// CountryMorocco
        /// </summary>
        public string CountryMorocco
        {
            // The key must match exactly, or the fallback chain runs to its end.
            get
            {
                return getMessage("CountryMorocco");
            }
        }

        /// <summary>
        /// CountryMonaco
        /// </summary>
        public string CountryMonaco
        {
            // Each access skips the first stored byte before decoding.
            get
            {
                return getMessage("CountryMonaco");
            }
        }

        /// <summary>
        /// CountryFYROM
        /// </summary>
        public string CountryFYROM
        {
            // The key is CountryFYROM as written, with a separate CountryMacedonia entry.
            get
            {
                return getMessage("CountryFYROM");
            }
        }

        /// <summary>
        /// CountryMongolia
        /// </summary>
        public string CountryMongolia
        {
            // English wording is returned when the culture lacks this key.
            get
            {
                return getMessage("CountryMongolia");
            }
        }

        /// <summary>
        /// CountryMacaoSAR
        /// </summary>
        public string CountryMacaoSAR
        {
            // The SAR suffix is part of the key, separate from CountryMacauPRC.
            get
            {
                return getMessage("CountryMacaoSAR");
            }
        }

        /// <summary>
        /// CountryMaldives
        /// </summary>
        public string CountryMaldives
        {
            // No caching; the text follows the current reader.
            get
            {
                return getMessage("CountryMaldives");
            }
        }

        /// <summary>
        /// CountryMexico
        /// </summary>
        public string CountryMexico
        {
            // Missing in both tables yields No Message plus a number.
            get
            {
                return getMessage("CountryMexico");
            }
        }

        /// <summary>
        /// CountryMalaysia
        /// </summary>
        public string CountryMalaysia
        {
            // Every char 1 in the stored text is removed.
            get
            {
                return getMessage("CountryMalaysia");
            }
        }

        /// <summary>
        /// CountryNicaragua
        /// </summary>
        public string CountryNicaragua
        {
            // The current table is tried first, then the English one.
            get
            {
                return getMessage("CountryNicaragua");
            }
        }

        /// <summary>
        /// CountryNetherlands
        /// </summary>
        public string CountryNetherlands
        {
            // Read-only; only the resource entry decides this text.
            get
            {
                return getMessage("CountryNetherlands");
            }
        }

        /// <summary>
        /// CountryNorway
        /// </summary>
        public string CountryNorway
        {
            // For example, culture nb lacking this entry returns the English text.
            get
            {
                return getMessage("CountryNorway");
            }
        }

        /// <summary>
        /// CountryNewZealand
        /// </summary>
        public string CountryNewZealand
        {
            // The key runs the words together as NewZealand.
            get
            {
                return getMessage("CountryNewZealand");
            }
        }

        /// <summary>
        /// CountryOman
        /// </summary>
        public string CountryOman
        {
            // Each read performs its own lookup.
            get
            {
                return getMessage("CountryOman");
            }
        }

        /// <summary>
        /// CountryPanama
        /// </summary>
        public string CountryPanama
        {
            // Falls back to English when the culture table misses it.
            get
            {
                return getMessage("CountryPanama");
            }
        }

        /// <summary>
        /// CountryPeru
        /// </summary>
        public string CountryPeru
        {
            // The getter never throws; lookup failures are absorbed.
            get
            {
                return getMessage("CountryPeru");
            }
        }

        /// <summary>
        /// CountryPhilippines
        /// </summary>
        public string CountryPhilippines
        {
            // A miss in both tables returns a numbered No Message string.
            get
            {
                return getMessage("CountryPhilippines");
            }
        }

        /// <summary>
        /// CountryPakistan
        /// </summary>
        public string CountryPakistan
        {
            // The key and entry name must be identical.
            get
            {
                return getMessage("CountryPakistan");
            }
        }

        /// <summary>
        /// CountryPoland
        /// </summary>
        public string CountryPoland
        {
            // Each get decodes the stored bytes after the first one.
            get
            {
                return getMessage("CountryPoland");
            }
        }

        /// <summary>
        /// CountryPuertoRico
        /// </summary>
        public string CountryPuertoRico
        {
            // The key runs the words together as PuertoRico.
            get
            {
                return getMessage("CountryPuertoRico");
            }
        }

        /// <summary>
        /// CountryPortugal
        /// </summary>
        public string CountryPortugal
        {
            // English text is used when the active table lacks the key.
            get
            {
                return getMessage("CountryPortugal");
            }
        }

        /// <summary>
        /// CountryParaguay
        /// </summary>
        public string CountryParaguay
        {
            // Looked up afresh on each access.
            get
            {
                return getMessage("CountryParaguay");
            }
        }

        /// <summary>
        /// CountryQatar
        /// </summary>
        public string CountryQatar
        {
            // Read-only; resource tables alone supply this value.
            get
            {
                return getMessage("CountryQatar");
            }
        }

        /// <summary>
        /// CountryRomania
        /// </summary>
        public string CountryRomania
        {
            // Missing everywhere, a No Message text is returned.
            get
            {
                return getMessage("CountryRomania");
            }
        }

        /// <summary>
        /// CountryRussia
        /// </summary>
        public string CountryRussia
        {
            // A separate key from CountryRussianFederation, each with its own entry.
            get
            {
                return getMessage("CountryRussia");
            }
        }

        /// <summary>
        /// CountrySaudiArabia
        /// </summary>
        public string CountrySaudiArabia
        {
            // The key runs the words together as SaudiArabia.
            get
            {
                return getMessage("CountrySaudiArabia");
            }
        }

        /// <summary>
        /// CountrySweden
        /// </summary>
        public string CountrySweden
        {
            // Any char 1 in the decoded text is stripped.
            get
            {
                return getMessage("CountrySweden");
            }
        }

        /// <summary>
        /// CountrySingapore
        /// </summary>
        public string CountrySingapore
        {
            // Current culture first, then English, then a placeholder.
            get
            {
                return getMessage("CountrySingapore");
            }
        }

        /// <summary>
        /// CountrySlovenia
        /// </summary>
        public string CountrySlovenia
        {
            // Each read repeats the lookup; nothing is cached.
            get
            {
                return getMessage("CountrySlovenia");
            }
        }

        /// <summary>
        /// CountrySlovakia
        /// </summary>
        public string CountrySlovakia
        {
            // For example, culture sk without this key shows English text.
            get
            {
                return getMessage("CountrySlovakia");
            }
        }

        /// <summary>
        /// CountrySerbiaRepublicof
        /// </summary>
        public string CountrySerbiaRepublicof
        {
            // The key keeps the form SerbiaRepublicof; resource files must match it.
            get
            {
                return getMessage("CountrySerbiaRepublicof");
            }
        }

        /// <summary>
        /// CountryElSalvador
        /// </summary>
        public string CountryElSalvador
        {
            // The key runs the words together as ElSalvador.
            get
            {
                return getMessage("CountryElSalvador");
            }
        }

        /// <summary>
        /// CountrySyria
        /// </summary>
        public string CountrySyria
        {
            // Falls back to English when the culture table lacks it.
            get
            {
                return getMessage("CountrySyria");
            }
        }

        /// <summary>
        /// CountryThailand
        /// </summary>
        public string CountryThailand
        {
            // A miss in both tables returns a numbered placeholder.
            get
            {
                return getMessage("CountryThailand");
            }
        }

        /// <summary>
        /// CountryTunisia
        /// </summary>
        public string CountryTunisia
        {
            // Lookup failures are caught and never propagate.
            get
            {
                return getMessage("CountryTunisia");
            }
        }

        /// <summary>
        /// CountryTurkey
        /// </summary>
        public string CountryTurkey
        {
            // Read-only; the value comes from the resource tables.
            get
            {
                return getMessage("CountryTurkey");
            }
        }

        /// <summary>
        /// CountryTrinidadandTobago
        /// </summary>
        public string CountryTrinidadandTobago
        {
            // The key keeps the form TrinidadandTobago exactly.
            get
            {
                return getMessage("CountryTrinidadandTobago");
            }
        }

        /// <summary>
        /// CountryTaiwan
        /// </summary>
        public string CountryTaiwan
        {
            // Each get skips the first stored byte before decoding.
            get
            {
                return getMessage("CountryTaiwan");
            }
        }

        /// <summary>
        /// CountryUkraine
        /// </summary>
        public string CountryUkraine
        {
            // English wording appears when the culture lacks the key.
            get
            {
                return getMessage("CountryUkraine");
            }
        }

        /// <summary>
        /// CountryUnitedStatesofAmerica
        /// </summary>
        public string CountryUnitedStatesofAmerica
        {
            // The key keeps the form UnitedStatesofAmerica exactly.
            get
            {
                return getMessage("CountryUnitedStatesofAmerica");
            }
        }

        /// <summary>
        /// CountryUruguay
        /// </summary>
        public string CountryUruguay
        {
            // Nothing is cached; results follow the current reader.
            get
            {
                return getMessage("CountryUruguay");
            }
        }

        /// <summary>
        /// CountryUzbekistan
        /// </summary>
        public string CountryUzbekistan
        {
            // Missing from both tables yields No Message and a number.
            get
            {
                return getMessage("CountryUzbekistan");
            }
        }

        /// <summary>
        /// CountryVenezuela
        /// </summary>
        public string CountryVenezuela
        {
            // Every char 1 in the stored text is removed.
            get
            {
                return getMessage("CountryVenezuela");
            }
        }

        /// <summary>
        /// CountryVietnam
        /// </summary>
        public string CountryVietnam
        {
            // The current reader is tried first, then English.
            get
            {
                return getMessage("CountryVietnam");
            }
        }

        /// <summary>
        /// CountryYemen
        /// </summary>
        public string CountryYemen
        {
            // Each read performs a fresh lookup.
            get
            {
                return getMessage("CountryYemen");
            }
        }

        /// <summary>
        /// CountrySouthAfrica
        /// </summary>
        public string CountrySouthAfrica
        {
            // The key runs the words together as SouthAfrica.
            get
            {
                return getMessage("CountrySouthAfrica");
            }
        }

        /// <summary>
        /// CountryZimbabwe
        /// </summary>
        public string CountryZimbabwe
        {
            // For example, culture pt without this key returns English text.
            get
            {
                return getMessage("CountryZimbabwe");
            }
        }

        /// <summary>
        /// CountryFiji
        /// </summary>
        public string CountryFiji
        {
            // Falls back to English when the culture table lacks it.
            get
            {
                return getMessage("CountryFiji");
            }
        }

        /// <summary>
        /// CountryRussianFederation
        /// </summary>
        public string CountryRussianFederation
        {
            // A separate key from CountryRussia, each with its own entry.
            get
            {
                return getMessage("CountryRussianFederation");
            }
        }

        /// <summary>
        /// CountrySudan
        /// </summary>
        public string CountrySudan
        {
            // Missing in both tables, a numbered placeholder is returned.
            get
            {
                return getMessage("CountrySudan");
            }
        }

        /// <summary>
        /// CountryGhana
        /// </summary>
        public string CountryGhana
        {
            // Read-only; no setter exists.
            get
            {
                return getMessage("CountryGhana");
            }
        }

        /// <summary>
        /// CountryTanzania
        /// </summary>
        public string CountryTanzania
        {
            // Lookup errors never leave the getter.
            get
            {
                return getMessage("CountryTanzania");
            }
        }

        /// <summary>
        /// CountryCongo
        /// </summary>
        public string CountryCongo
        {
            // The key must match the entry name exactly.
            get
            {
                return getMessage("CountryCongo");
            }
        }

        /// <summary>
        /// CountryMalta
        /// </summary>
        public string CountryMalta
        {
            // Each access decodes the stored bytes after the first.
            get
            {
                return getMessage("CountryMalta");
            }
        }

        /// <summary>
        /// CountryMacedonia
        /// </summary>
        public string CountryMacedonia
        {
            // A separate key from CountryFYROM with its own translations.
            get
            {
                return getMessage("CountryMacedonia");
            }
        }

        /// <summary>
        /// CountryBangladesh
        /// </summary>
        public string CountryBangladesh
        {
            // English text is used if the active table lacks the key.
            get
            {
                return getMessage("CountryBangladesh");
            }
        }

        /// <summary>
        /// CountryBosniaandHerzegovina
        /// </summary>
        public string CountryBosniaandHerzegovina
        {
            // The key keeps the form BosniaandHerzegovina exactly.
            get
            {
                return getMessage("CountryBosniaandHerzegovina");
            }
        }

        /// <summary>
        /// CountryBotswanaSAfrica
        /// </summary>
        public string CountryBotswanaSAfrica
        {
            // The key keeps the form BotswanaSAfrica; resource files must use it.
            get
            {
                return getMessage("CountryBotswanaSAfrica");
            }
        }

        /// <summary>
        /// CountryCameroon
        /// </summary>
        public string CountryCameroon
        {
            // A miss in both tables returns No Message plus a counter.
            get
            {
                return getMessage("CountryCameroon");
            }
        }

        /// <summary>
        /// CountryCyprus
        /// </summary>
        public string CountryCyprus
        {
            // Looked up on every get, with no caching.
            get
            {
                return getMessage("CountryCyprus");
            }
        }

        /// <summary>
        /// CountryDubai
        /// </summary>
        public string CountryDubai
        {
            // Separate from CountryUnitedArabEmirates; each key has its own entry.
            get
            {
                return getMessage("CountryDubai");
            }
        }

        /// <summary>
        /// CountryGuadeloupeFrance
        /// </summary>
        public string CountryGuadeloupeFrance
        {
            // The key keeps the form GuadeloupeFrance exactly.
            get
            {
                return getMessage("CountryGuadeloupeFrance");
            }
        }

        /// <summary>
        /// CountryHongKongPRC
        /// </summary>
        public string CountryHongKongPRC
        {
            // Separate from CountryHongKongSAR; each key resolves independently.
            get
            {
                return getMessage("CountryHongKongPRC");
            }
        }

        /// <summary>
        /// CountryMacauPRC
        /// </summary>
        public string CountryMacauPRC
        {
            // Separate from CountryMacaoSAR, and spelled with a u here.
            get
            {
                return getMessage("CountryMacauPRC");
            }
        }

        /// <summary>
        /// CountryMoldova
        /// </summary>
        public string CountryMoldova
        {
            // Falls back to English when the culture table lacks this key.
            get
            {
                return getMessage("CountryMoldova");
            }
        }

        /// <summary>
        /// CountryMontenegro
        /// </summary>
        public string CountryMontenegro
        {
            // Every char 1 in the stored value is removed.
            get
            {
                return getMessage("CountryMontenegro");
            }
        }

        /// <summary>
        /// CountryMozambique
        /// </summary>
        public string CountryMozambique
        {
            // Missing from both tables yields a No Message string.
            get
            {
                return getMessage("CountryMozambique");
            }
        }

        /// <summary>
        /// CountryNigeria
        /// </summary>
        public string CountryNigeria
        {
            // Read-only; resource tables alone decide the text.
            get
            {
                return getMessage("CountryNigeria");
            }
        }

        /// <summary>
        /// CountryPalestine
        /// </summary>
        public string CountryPalestine
        {
            // For example, culture ar lacking this entry returns the English text.
            get
            {
                return getMessage("CountryPalestine");
            }
        }

        /// <summary>
        /// CountryReunion
        /// </summary>
        public string CountryReunion
        {
            // The key has no accent: CountryReunion, matched exactly.
            get
            {
                return getMessage("CountryReunion");
            }
        }

        /// <summary>
        /// CountrySriLanka
        /// </summary>
        public string CountrySriLanka
        {
            // The key runs the words together as SriLanka, last of the country keys.
            get
            {
                return getMessage("CountrySriLanka");
            }
        }

        /// <summary>
        /// SettingsHeaderNetworkConnection
        /// </summary>
        public string SettingsHeaderNetworkConnection
        {
            // Looked up afresh on each read.
            get
            {
                return getMessage("SettingsHeaderNetworkConnection");
            }
        }

        /// <summary>
        /// SettingsPlmnText
        /// </summary>
        public string SettingsPlmnText
        {
            // Falls back to English when the culture lacks the key.
            get
            {
                return getMessage("SettingsPlmnText");
            }
        }

        /// <summary>
        /// PLMNAvabilityHome
        /// </summary>
        public string PLMNAvabilityHome
        {
            // The key keeps the spelling Avability; resource entries must match.
            get
            {
                return getMessage("PLMNAvabilityHome");
            }
        }

        /// <summary>
        /// PLMNAvabilityForbidden
        /// </summary>
        public string PLMNAvabilityForbidden
        {
            // Same Avability spelling as its neighbours; keep it in every file.
            get
            {
                return getMessage("PLMNAvabilityForbidden");
            }
        }

        /// <summary>
        /// PLMNAvabilityAvailable
        /// </summary>
        public string PLMNAvabilityAvailable
        {
            // The Avability spelling is part of the key and must stay as is.
            get
            {
                return getMessage("PLMNAvabilityAvailable");
            }
        }

        /// <summary>
        /// PlmnUpdateListWMCoreError
        /// </summary>
        public string PlmnUpdateListWMCoreError
        {
            // A miss in both tables returns a numbered placeholder.
            get
            {
                return getMessage("PlmnUpdateListWMCoreError");
            }
        }

        /// <summary>
        /// PlmnSetAutomaticWMCoreError
        /// </summary>
        public string PlmnSetAutomaticWMCoreError
        {
            // Lookup failures are caught; this getter never throws.
            get
            {
                return getMessage("PlmnSetAutomaticWMCoreError");
            }
        }

        /// <summary>
        /// PlmnSetManualWMCoreError
        /// </summary>
        public string PlmnSetManualWMCoreError
        {
            // A separate key from PlmnSetAutomaticWMCoreError with its own entry.
            get
            {
                return getMessage("PlmnSetManualWMCoreError");
            }
        }

        /// <summary>
        /// PlmnSelectionModeText
        /// </summary>
        public string PlmnSelectionModeText
        {
            // Each get skips the first stored byte before decoding.
            get
            {
                return getMessage("PlmnSelectionModeText");
            }
        }

        /// <summary>
        /// PlmnAutomaticSelectionText
        /// </summary>
        public string PlmnAutomaticSelectionText
        {
            // Current culture table first, then English.
            get
            {
                return getMessage("PlmnAutomaticSelectionText");
            }
        }

        /// <summary>
        /// PlmnManualSelectionText
        /// </summary>
        public string PlmnManualSelectionText
        {
            // A separate key from PlmnAutomaticSelectionText.
            get
            {
                return getMessage("PlmnManualSelectionText");
            }
        }

        /// <summary>
        /// PlmnDisconnectButtonText
        /// </summary>
        public string PlmnDisconnectButtonText
        {
            // No caching; text follows the reader after a language update.
            get
            {
                return getMessage("PlmnDisconnectButtonText");
            }
        }

        /// <summary>
        /// PlmnUpdateListButtonText
        /// </summary>
        public string PlmnUpdateListButtonText
        {
            // Missing in both tables yields No Message with a number.
            get
            {
                return getMessage("PlmnUpdateListButtonText");
            }
        }

        /// <summary>
        /// PlmnAvailability
        /// </summary>
        public string PlmnAvailability
        {
            // Every char 1 in the stored text is removed.
            get
            {
                return getMessage("PlmnAvailability");
            }
        }

        /// <summary>
        /// PlmnName
        /// </summary>
        public string PlmnName
        {
            // The key is PlmnName, matched exactly.
            get
            {
                return getMessage("PlmnName");
            }
        }

        /// <summary>
        /// PlmnCode
        /// </summary>
        public string PlmnCode
        {
            // The key is PlmnCode, matched exactly.
            get
            {
                return getMessage("PlmnCode");
            }
        }

        /// <summary>
        /// PlmnRAT
        /// </summary>
        public string PlmnRAT
        {
            // The key is PlmnRAT, with RAT in capitals.
            get
            {
                return getMessage("PlmnRAT");
            }
        }

        /// <summary>
        /// NetworkDisconnectInfoText
        /// </summary>
        public string NetworkDisconnectInfoText
        {
            // English text appears when the culture table lacks the key.
            get
            {
                return getMessage("NetworkDisconnectInfoText");
            }
        }

        /// <summary>
        /// MessageBoxPLMNFailedToConnect
        /// </summary>
        public string MessageBoxPLMNFailedToConnect
        {
            // Read-only; resource tables alone supply this message.
            get
            {
                return getMessage("MessageBoxPLMNFailedToConnect");
            }
        }

        /// <summary>
        /// SettingsHeaderConnectionHandling
        /// </summary>
        public string SettingsHeaderConnectionHandling
        {
            // Each read performs its own lookup.
            get
            {
                return getMessage("SettingsHeaderConnectionHandling");
            }
        }

        /// <summary>
        /// SettingsConnectionStatusText
        /// </summary>
        public string SettingsConnectionStatusText
        {
            // For example, culture cs lacking this key returns English wording.
            get
            {
                return getMessage("SettingsConnectionStatusText");
            }
        }

        /// <summary>
        /// SettingsConnectionStateText
        /// </summary>
        public string SettingsConnectionStateText
        {
            // A separate key from SettingsConnectionStatusText.
            get
            {
                return getMessage("SettingsConnectionStateText");
            }
        }

        /// <summary>
        /// SettingsIpAddressText
        /// </summary>
        public string SettingsIpAddressText
        {
            // Falls back to English when the culture table lacks it.
            get
            {
                return getMessage("SettingsIpAddressText");
            }
        }

        /// <summary>
        /// SettingsDNSAddressText
        /// </summary>
        public string SettingsDNSAddressText
        {
            // A miss in both tables returns a No Message placeholder.
            get
            {
                return getMessage("SettingsDNSAddressText");
            }
        }

        /// <summary>
        /// SettingsAlwaysConnected
        /// </summary>
        public string SettingsAlwaysConnected
        {
            // Lookup errors are swallowed by getMessage.
            get
            {
                return getMessage("SettingsAlwaysConnected");
            }
        }

        /// <summary>
        /// SettingsAlwaysConnectedInfoText
        /// </summary>
        public string SettingsAlwaysConnectedInfoText
        {
            // A separate key from SettingsAlwaysConnected, each with its own entry.
            get
            {
                return getMessage("SettingsAlwaysConnectedInfoText");
            }
        }

        /// <summary>
        /// SettingsReconnectAfterSleep
        /// </summary>
        public string SettingsReconnectAfterSleep
        {
            // Each access decodes UTF-8 after the first stored byte.
            get
            {
                return getMessage("SettingsReconnectAfterSleep");
            }
        }

        /// <summary>
        /// SettingsAutoConnectInfoText
        /// </summary>
        public string SettingsAutoConnectInfoText
        {
            // The key must match the entry name exactly.
            get
            {
                return getMessage("SettingsAutoConnectInfoText");
            }
        }

        /// <summary>
        /// SettingsAutoConnectText
        /// </summary>
        public string SettingsAutoConnectText
        {
            // A separate key from SettingsAutoConnectInfoText.
            get
            {
                return getMessage("SettingsAutoConnectText");
            }
        }

        /// <summary>
        /// SettingsAlwaysConnectAutomaticallyText
        /// </summary>
        public string SettingsAlwaysConnectAutomaticallyText
        {
            // Nothing is cached; each get looks the text up again.
            get
            {
                return getMessage("SettingsAlwaysConnectAutomaticallyText");
            }
        }
             

        /// <summary>
        /// SettingsAutoConnectExceptWhenRoamingText
        /// </summary>
        public string SettingsAutoConnectExceptWhenRoamingText
        {
            // Missing everywhere, this returns No Message and a number.
            get
            {
                return getMessage("SettingsAutoConnectExceptWhenRoamingText");
            }
        }
        

        /// <summary>
        /// SettingsNeverConnectAutomaticallyText
        /// </summary>
        public string SettingsNeverConnectAutomaticallyText
        {
            // The current reader is consulted first, then the English reader.
            get
            {
                return getMessage("SettingsNeverConnectAutomaticallyText");
            }
        }
 
        
        /// <summary>
        /// CotopaxiSettingsAlwaysConnectedInfoText
        /// </summary>
        public string CotopaxiSettingsAlwaysConnectedInfoText
        {
            // Falls back to English when the culture table lacks the key.
            get
            {
                return getMessage("CotopaxiSettingsAlwaysConnectedInfoText");
            }
        }

        /// <summary>
        /// SettingsButtonSetDefaultText
        /// </summary>
        public string SettingsButtonSetDefaultText
        {
            // Every char 1 in the stored text is stripped.
            get
            {
                return getMessage("SettingsButtonSetDefaultText");
            }
        }

        /// <summary>
        /// SettingsButtonReloadText
        /// </summary>
        public string SettingsButtonReloadText
        {
            // Read-only; no setter can replace this text.
            get
            {
                return getMessage("SettingsButtonReloadText");
            }
        }

        /// <summary>
        /// SimNotRespondingInfoText
        /// </summary>
        public string SimNotRespondingInfoText
        {
            // For example, culture hu without this key yields English text.
            get
            {
                return getMessage("SimNotRespondingInfoText");
            }
        }

        /// <summary>
        /// SimErrorInfoText
        /// </summary>
        public string SimErrorInfoText
        {
            // A miss in both tables yields a numbered placeholder.
            get
            {
                return getMessage("SimErrorInfoText");
            }
        }

        /// <summary>
        /// SimPinLoginInfoText
        /// </summary>
        public string SimPinLoginInfoText
        {
            // Looked up on each get; no result is kept.
            get
            {
                return getMessage("SimPinLoginInfoText");
            }
        }

        /// <summary>
        /// SimPinLoginText
        /// </summary>
        public string SimPinLoginText
        {
            // A separate key from SimPinLoginInfoText.
            get
            {
                return getMessage("SimPinLoginText");
            }
        }

        /// <summary>
        /// SimPukAdminDenied
        /// </summary>
        public string SimPukAdminDenied
        {
            // Lookup failures never propagate out of this getter.
            get
            {
                return getMessage("SimPukAdminDenied");
            }
        }

        /// <summary>
        /// SimPukAdminRequired
        /// </summary>
        public string SimPukAdminRequired
        {
            // The key must be spelled identically in all language files.
            get
            {
                return getMessage("SimPukAdminRequired");
            }
        }


        /// <summary>
        /// SimPukLoginInfoText
        /// </summary>
        public string SimPukLoginInfoText
        {
            // English wording is used when the culture lacks this entry.
            get
            {
                return getMessage("SimPukLoginInfoText");
            }
        }

        /// <summary>
        /// SimPukLoginText
        /// </summary>
        public string SimPukLoginText
        {
            // A separate key from SimPukLoginInfoText.
            get
            {
                return getMessage("SimPukLoginText");
            }
        }      

        /// <summary>
        /// SimReadyInfoText
        /// </summary>
        public string SimReadyInfoText
        {
            // Each read skips the first stored byte before decoding.
            get
            {
                return getMessage("SimReadyInfoText");
            }
        }     

        /// <summary>
        /// SimPinCodesDontMatchInfoText
        /// </summary>
        public string SimPinCodesDontMatchInfoText
        {
            // Missing from both tables, a No Message string is returned.
            get
            {
                return getMessage("SimPinCodesDontMatchInfoText");
            }
        }

        /// <summary>
        /// SimSuccessText
        /// </summary>
        public string SimSuccessText
        {
            // Current culture first, then English, then a placeholder.
            get
            {
                return getMessage("SimSuccessText");
            }
        }

        /// <summary>
        /// SimPinCodeChanged
        /// </summary>
        public string SimPinCodeChanged
        {
            // No caching; the text follows the active reader.
            get
            {
                return getMessage("SimPinCodeChanged");
            }
        }

        /// <summary>
        /// SimPinLockChanged
        /// </summary>
        public string SimPinLockChanged
        {
            // A separate key from SimPinCodeChanged.
            get
            {
                return getMessage("SimPinLockChanged");
            }
        }

        /// <summary>
        /// SimVerifyAttemptLeft
        /// </summary>
        public string SimVerifyAttemptLeft
        {
            // The singular key; SimVerifyAttemptsLeft is a separate entry.
            get
            {
                return getMessage("SimVerifyAttemptLeft");
            }
        }

        /// <summary>
        /// SimVerifyAttemptsLeft
        /// </summary>
        public string SimVerifyAttemptsLeft
        {
            // The plural key; SimVerifyAttemptLeft is a separate entry.
            get
            {
                return getMessage("SimVerifyAttemptsLeft");
            }
        }

        /// <summary>
        /// SimNetworkLockTimer
        /// </summary>
        public string SimNetworkLockTimer
        {
            // Every char 1 in the stored text is removed.
            get
            {
                return getMessage("SimNetworkLockTimer");
            }
        }

        /// <summary>
        /// SimNetworkUnlockError
        /// </summary>
        public string SimNetworkUnlockError
        {
            // Falls back to English when the culture table lacks it.
            get
            {
                return getMessage("SimNetworkUnlockError");
            }
        }

        /// <summary>
        /// SimModuleBlockedError
        /// </summary>
        public string SimModuleBlockedError
        {
            // A separate key from SimModuleBlocked, with its own entry.
            get
            {
                return getMessage("SimModuleBlockedError");
            }
        }
     

        /// <summary>
        /// SimInfoTextPinTwo
        /// </summary>
        public string SimInfoTextPinTwo
        {
            // Read-only; only the resource entry decides this value.
            get
            {
                return getMessage("SimInfoTextPinTwo");
            }
        }


        /// <summary>
        /// SimInfoTextPukTwo
        /// </summary>
        public string SimInfoTextPukTwo
        {
            // A miss in both tables returns No Message with a number.
            get
            {
                return getMessage("SimInfoTextPukTwo");
            }
        }

        /// <summary>
        /// SimInfoTextPhone
        /// </summary>
        public string SimInfoTextPhone
        {
            // Each get performs a fresh resource lookup.
            get
            {
                return getMessage("SimInfoTextPhone");
            }
        }

        /// <summary>
        /// SimInfoTextNetwork
        /// </summary>
        public string SimInfoTextNetwork
        {
            // For example, culture el without this key returns English text.
            get
            {
                return getMessage("SimInfoTextNetwork");
            }
        }

        /// <summary>
        /// SimInfoTextNetworkSubset
        /// </summary>
        public string SimInfoTextNetworkSubset
        {
            // A separate key from SimInfoTextNetwork.
            get
            {
                return getMessage("SimInfoTextNetworkSubset");
            }
        }

        /// <summary>
        /// SimInfoTextServiceProvider
        /// </summary>
        public string SimInfoTextServiceProvider
        {
            // Lookup errors are caught and lead to the English attempt.
            get
            {
                return getMessage("SimInfoTextServiceProvider");
            }
        }

        /// <summary>
        /// SimInfoTextCorporate
        /// </summary>
        public string SimInfoTextCorporate
        {
            // The key must match the entry name exactly.
            get
            {
                return getMessage("SimInfoTextCorporate");
            }
        }

        /// <summary>
        /// SimInfoTextExtended
        /// </summary>
        public string SimInfoTextExtended
        {
            // Each read decodes the stored bytes after the first.
            get
            {
                return getMessage("SimInfoTextExtended");
            }
        }



        /// <summary>
        /// SimLockedInfoTextPinTwo
        /// </summary>
        public string SimLockedInfoTextPinTwo
        {
            // A separate key from SimInfoTextPinTwo; both need entries.
            get
            {
                return getMessage("SimLockedInfoTextPinTwo");
            }
        }


        /// <summary>
        /// SimLockedInfoTextPukTwo
        /// </summary>
        public string SimLockedInfoTextPukTwo
        {
            // A separate key from SimInfoTextPukTwo.
            get
            {
                return getMessage("SimLockedInfoTextPukTwo");
            }
        }

        /// <summary>
        /// SimLockedInfoTextPhone
        /// </summary>
        public string SimLockedInfoTextPhone
        {
            // Falls back to English when the culture table lacks it.
            get
            {
                return getMessage("SimLockedInfoTextPhone");
            }
        }

        /// <summary>
        /// SimLockedInfoTextNetwork
        /// </summary>
        public string SimLockedInfoTextNetwork
        {
            // Missing everywhere, a numbered placeholder is returned.
            get
            {
                return getMessage("SimLockedInfoTextNetwork");
            }
        }
       
        /// <summary>
        /// SimLockedInfoTextServiceProvider
        /// </summary>
        public string SimLockedInfoTextServiceProvider
        {
            // Looked up anew on each get.
            get
            {
                return getMessage("SimLockedInfoTextServiceProvider");
            }
        }

        /// <summary>
        /// SimLockedInfoTextNetworkSubset
        /// </summary>
        public string SimLockedInfoTextNetworkSubset
        {
            // Every char 1 in the stored text is stripped.
            get
            {
                return getMessage("SimLockedInfoTextNetworkSubset");
            }
        }

        /// <summary>
        /// SimLockedInfoTextCorporate
        /// </summary>
        public string SimLockedInfoTextCorporate
        {
            // Current culture first, then English.
            get
            {
                return getMessage("SimLockedInfoTextCorporate");
            }
        }

        /// <summary>
        /// SimLockedInfoTextExtended
        /// </summary>
        public string SimLockedInfoTextExtended
        {
            // Read-only; the resource tables alone supply the text.
            get
            {
                return getMessage("SimLockedInfoTextExtended");
            }
        }



        /// <summary>
        /// SimInfoTextBlocked
        /// </summary>
        public string SimInfoTextBlocked
        {
            // Lookup failures never throw out of this getter.
            get
            {
                return getMessage("SimInfoTextBlocked");
            }
        }

        /// <summary>
        /// SimInfoTextNoSim
        /// </summary>
        public string SimInfoTextNoSim
        {
            // A separate key from InformationNoSim and StatusWindowInfoTextNoSim.
            get
            {
                return getMessage("SimInfoTextNoSim");
            }
        }

        /// <summary>
        /// SimInfoTextOther
        /// </summary>
        public string SimInfoTextOther
        {
            // A miss in both tables gives a No Message string.
            get
            {
                return getMessage("SimInfoTextOther");
            }
        }

       
        /// <summary>
        /// SimWrongPinCode
        /// </summary>
        public string SimWrongPinCode
        {
            // English text appears when the culture lacks this key.
            get
            {
                return getMessage("SimWrongPinCode");
            }
        }

        /// <summary>
        /// SimWrongNetworkLockCode
        /// </summary>
        public string SimWrongNetworkLockCode
        {
            // Each get skips the first stored byte before decoding.
            get
            {
                return getMessage("SimWrongNetworkLockCode");
            }
        }

        /// <summary>
        /// SimNetworkLock
        /// </summary>
        public string SimNetworkLock
        {
            // A separate key from SimWrongNetworkLockCode.
            get
            {
                return getMessage("SimNetworkLock");
            }
        }

        /// <summary>
        /// SimWrongCorporateLockCode
        /// </summary>
        public string SimWrongCorporateLockCode
        {
            // Nothing is cached; the text follows the current reader.
            get
            {
                return getMessage("SimWrongCorporateLockCode");
            }
        }

        /// <summary>
        /// SimWrongNetworkSubsetLockCode
        /// </summary>
        public string SimWrongNetworkSubsetLockCode
        {
            // The key must match exactly in every language file.
            get
            {
                return getMessage("SimWrongNetworkSubsetLockCode");
            }
        }

        /// <summary>
        /// SimWrongPukCode
        /// </summary>
        public string SimWrongPukCode
        {
            // For example, culture da lacking this entry returns English wording.
            get
            {
                return getMessage("SimWrongPukCode");
            }
        }

       
        /// <summary>
        /// SimWrongServiceProviderLockCode
        /// </summary>
        public string SimWrongServiceProviderLockCode
        {
            // Missing from both tables yields No Message plus a number.
            get
            {
                return getMessage("SimWrongServiceProviderLockCode");
            }
        }

        /// <summary>
        /// SimModuleBlocked
        /// </summary>
        public string SimModuleBlocked
        {
            // A separate key from SimModuleBlockedError.
            get
            {
                return getMessage("SimModuleBlocked");
            }
        }

        /// <summary>
        /// Unknown
        /// </summary>
        public string Unknown
        {
            // The key is the bare word Unknown, separate from RegistrationTypeUnknown.
            get
            {
                return getMessage("Unknown");
            }
        }      

        /// <summary>
        /// InformationPin
        /// </summary>
        public string InformationPin
        {
            // Falls back to English when the culture table lacks it.
            get
            {
                return getMessage("InformationPin");
            }
        }     
        
        /// <summary>
        /// InformationPuk
        /// </summary>
        public string InformationPuk
        {
            // Each read performs its own lookup.
            get
            {
                return getMessage("InformationPuk");
            }
        }    

        /// <summary>
        /// InformationReady
        /// </summary>
        public string InformationReady
        {
            // Every char 1 in the stored text is removed.
            get
            {
                return getMessage("InformationReady");
            }
        }        

        /// <summary>
        /// InformationOther
        /// </summary>
        public string InformationOther
        {
            // A miss in both tables returns a numbered placeholder.
            get
            {
                return getMessage("InformationOther");
            }
        } 

        /// <summary>
        /// InformationNoSim
        /// </summary>
        public string InformationNoSim
        {
            // Read-only; no setter exists.
            get
            {
                return getMessage("InformationNoSim");
            }
        }  
   

        /// <summary>
        /// ServiceGprsText
        /// </summary>
        public string ServiceGprsText
        {
            // Lookup errors are swallowed by getMessage.
            get
            {
                return getMessage("ServiceGprsText");
            }
        }

        /// <summary>
        /// ServiceEdgeText
        /// </summary>
        public string ServiceEdgeText
        {
            // Current culture table first, then English.
            get
            {
                return getMessage("ServiceEdgeText");
            }
        }

        /// <summary>
        /// ServiceNoneText
        /// </summary>
        public string ServiceNoneText
        {
            // The key must be spelled identically in each resource file.
            get
            {
                return getMessage("ServiceNoneText");
            }
        }

        /// <summary>
        /// ServiceThreeGText
        /// </summary>
        public string ServiceThreeGText
        {
            // A separate key from ServiceUmtsText and Service3GUmtsText.
            get
            {
                return getMessage("ServiceThreeGText");
            }
        }

        /// <summary>
        /// ServiceUmtsText
        /// </summary>
        public string ServiceUmtsText
        {
            // Each get decodes UTF-8 after the first stored byte.
            get
            {
                return getMessage("ServiceUmtsText");
            }
        }

        /// <summary>
        /// Service3GUmtsText
        /// </summary>
        public string Service3GUmtsText
        {
            // The key starts with Service3G in digits, unlike ServiceThreeGText.
            get
            {
                return getMessage("Service3GUmtsText");
            }
        }

        /// <summary>
        /// ServiceHspaText
        /// </summary>
        public string ServiceHspaText
        {
            // Missing everywhere, a No Message text is returned.
            get
            {
                return getMessage("ServiceHspaText");
            }
        }

        /// <summary>
        /// ServiceHspa21Text
        /// </summary>
        public string ServiceHspa21Text
        {
            // A separate key from ServiceHspaText and ServiceHspaPlusText.
            get
            {
                return getMessage("ServiceHspa21Text");
            }
        }

        /// <summary>
        /// ServiceHspaPlusText
        /// </summary>
        public string ServiceHspaPlusText
        {
            // English wording appears when the culture lacks the key.
            get
            {
                return getMessage("ServiceHspaPlusText");
            }
        }

        /// <summary>
        /// ProfileAuthProtLabelText
        /// </summary>
        public string ProfileAuthProtLabelText
        {
            // Looked up on every get; nothing is cached.
            get
            {
                return getMessage("ProfileAuthProtLabelText");
            }
        }

        /// <summary>
        /// ProfileAuthProtNone
        /// </summary>
        public string ProfileAuthProtNone
        {
            // Falls back to English when the culture table lacks it.
            get
            {
                return getMessage("ProfileAuthProtNone");
            }
        }

        /// <summary>
        /// ProfileAuthProtPAP
        /// </summary>
        public string ProfileAuthProtPAP
        {
            // The key is ProfileAuthProtPAP, matched exactly.
            get
            {
                return getMessage("ProfileAuthProtPAP");
            }
        }

        /// <summary>
        /// ProfileAuthProtCHAP
        /// </summary>
        public string ProfileAuthProtCHAP
        {
            // A separate key from the MsCHAP entries.
            get
            {
                return getMessage("ProfileAuthProtCHAP");
            }
        }

        /// <summary>
        /// ProfileAuthProtMsCHAP
        /// </summary>
        public string ProfileAuthProtMsCHAP
        {
            // A separate key from ProfileAuthProtMsCHAPv2.
            get
            {
                return getMessage("ProfileAuthProtMsCHAP");
            }
        }

        /// <summary>
        /// ProfileAuthProtMsCHAPv2
        /// </summary>
        public string ProfileAuthProtMsCHAPv2
        {
            // The v2 suffix is part of the key.
            get
            {
                return getMessage("ProfileAuthProtMsCHAPv2");
            }
        }

        /// <summary>
        /// ProfileDeleteWMCoreError
        /// </summary>
        public string ProfileDeleteWMCoreError
        {
            // A miss in both tables yields a numbered placeholder.
            get
            {
                return getMessage("ProfileDeleteWMCoreError");
            }
        }

        /// <summary>
        /// ProfileColumnReadOnly
        /// </summary>
        public string ProfileColumnReadOnly
        {
            // Every char 1 in the stored text is stripped.
            get
            {
                return getMessage("ProfileColumnReadOnly");
            }
        }

        /// <summary>
        /// ProfileColumnProfileName
        /// </summary>
        public string ProfileColumnProfileName
        {
            // Read-only; resource tables alone decide this text.
            get
            {
                return getMessage("ProfileColumnProfileName");
            }
        }

        /// <summary>
        /// ToolTipProfileColumnReadOnly
        /// </summary>
        public string ToolTipProfileColumnReadOnly
        {
            // The key passed is TooltipProfileColumnReadOnly, with a lowercase t, unlike the
            // property name, so resource files must carry the key in that form.
            get
            {
                return getMessage("TooltipProfileColumnReadOnly");
            }
        }

        /// <summary>
        /// ToolTipProfileHeaderSortColumn
        /// </summary>
        public string ToolTipProfileHeaderSortColumn
        {
            // Here the key keeps the capital T of ToolTip, matching the property name.
            get
            {
                return getMessage("ToolTipProfileHeaderSortColumn");
            }
        }

        /// <summary>
        /// ProfileFilterLabel
        /// </summary>
        public string ProfileFilterLabel
        {
            // For example, culture lt without this key returns the English text.
            get
            {
                return getMessage("ProfileFilterLabel");
            }
        }

        /// <summary>
        /// Profile
        /// </summary>
        public string Profile
        {
            // The key is the bare word Profile, matched exactly.
            get
            {
                return getMessage("Profile");
            }
        }

        /// <summary>
        /// ProfileEditProfileHeader
        /// </summary>
        public string ProfileEditProfileHeader
        {
            // Lookup failures never propagate from this getter.
            get
            {
                return getMessage("ProfileEditProfileHeader");
            }
        }

        /// <summary>
        /// ProfileCopyProfileHeader
        /// </summary>
        public string ProfileCopyProfileHeader
        {
            // A separate key from ProfileEditProfileHeader.
            get
            {
                return getMessage("ProfileCopyProfileHeader");
            }
        }

        /// <summary>
        /// ProfileErrorNoProfile
        /// </summary>
        public string ProfileErrorNoProfile
        {
            // Missing from both tables, No Message plus a number is returned.
            get
            {
                return getMessage("ProfileErrorNoProfile");
            }
        }

        /// <summary>
        /// ProfileNewProfileDefaultName
        /// </summary>
        public string ProfileNewProfileDefaultName
        {
            // Falls back to English when the culture table lacks it.
            get
            {
                return getMessage("ProfileNewProfileDefaultName");
            }
        }

        /// <summary>
        /// ProfileErrorIdNotFound
        /// </summary>
        public string ProfileErrorIdNotFound
        {
            // Each read performs a fresh lookup.
            get
            {
                return getMessage("ProfileErrorIdNotFound");
            }
        }

        /// <summary>
        /// ProfileErrorNoProfileSelected
        /// </summary>
        public string ProfileErrorNoProfileSelected
        {
            // A separate key from ProfileErrorNoProfile.
            get
            {
                return getMessage("ProfileErrorNoProfileSelected");
            }
        }

        /// <summary>
        /// ProfileErrorWmCoreError
        /// </summary>
        public string ProfileErrorWmCoreError
        {
            // The key writes Wm in mixed case; entries must match it exactly.
            get
            {
                return getMessage("ProfileErrorWmCoreError");
            }
        }

        /// <summary>
        /// ProfileSaveWMCoreError
        /// </summary>
        public string ProfileSaveWMCoreError
        {
            // The key writes WMCore in capitals, unlike ProfileErrorWmCoreError.
            get
            {
                return getMessage("ProfileSaveWMCoreError");
            }
        }

        /// <summary>
        /// ProfileImportHeader
        /// </summary>
        public string ProfileImportHeader
        {
            // Current culture first, then English.
            get
            {
                return getMessage("ProfileImportHeader");
            }
        }

        /// <summary>
        /// ProfileImportText
        /// </summary>
        public string ProfileImportText
        {
            // Each get skips the first stored byte before decoding.
            get
            {
                return getMessage("ProfileImportText");
            }
        }

        /// <summary>
        /// ProfileNotImportedHeader
        /// </summary>
        public string ProfileNotImportedHeader
        {
            // A separate key from the plural ProfilesNotImportedHeader.
            get
            {
                return getMessage("ProfileNotImportedHeader");
            }
        }

        /// <summary>
        /// ProfileNotImportedText
        /// </summary>
        public string ProfileNotImportedText
        {
            // A separate key from the plural ProfilesNotImportedText.
            get
            {
                return getMessage("ProfileNotImportedText");
            }
        }

        /// <summary>
        /// ProfileOverwrittenText
        /// </summary>
        public string ProfileOverwrittenText
        {
            // A separate key from the plural ProfilesOverwrittenText.
            get
            {
                return getMessage("ProfileOverwrittenText");
            }
        }

        /// <summary>
        /// ProfilesNotImportedHeader
        /// </summary>
        public string ProfilesNotImportedHeader
        {
            // A separate key from the singular ProfileNotImportedHeader.
            get
            {
                return getMessage("ProfilesNotImportedHeader");
            }
        }

        /// <summary>
        /// ProfilesNotImportedText
        /// </summary>
        public string ProfilesNotImportedText
        {
            // A separate key from the singular ProfileNotImportedText.
            get
            {
                return getMessage("ProfilesNotImportedText");
            }
        }

        /// <summary>
        /// ProfilesOverwrittenText
        /// </summary>
        public string ProfilesOverwrittenText
        {
            // A separate key from the singular ProfileOverwrittenText.
            get
            {
                return getMessage("ProfilesOverwrittenText");
            }
        }

        /// <summary>
        /// WrongFileFormatHeader
        /// </summary>
        public string WrongFileFormatHeader
        {
            // A miss in both tables returns a No Message placeholder.
            get
            {
                return getMessage("WrongFileFormatHeader");
            }
        }

        /// <summary>
        /// WrongFileFormatText
        /// </summary>
        public string WrongFileFormatText
        {
            // Every char 1 in the stored text is removed.
            get
            {
                return getMessage("WrongFileFormatText");
            }
        }

        /// <summary>
        /// CorruptFileHeader
        /// </summary>
        public string CorruptFileHeader
        {
            // Read-only; no setter can override this text.
            get
            {
                return getMessage("CorruptFileHeader");
            }
        }

        /// <summary>
        /// CorruptFileText
        /// </summary>
        public string CorruptFileText
        {
            // English text appears when the culture table lacks the key.
            get
            {
                return getMessage("CorruptFileText");
            }
        }

        /// <summary>
        /// ConnectionConfigRatTwoG
        /// </summary>
        public string ConnectionConfigRatTwoG
        {
            // The key spells TwoG in words, not digits.
            get
            {
                return getMessage("ConnectionConfigRatTwoG");
            }
        }

        /// <summary>
        /// ConnectionConfigRatThreeGPrefered
        /// </summary>
        public string ConnectionConfigRatThreeGPrefered
        {
            // The key keeps the spelling Prefered; resource entries must match.
            get
            {
                return getMessage("ConnectionConfigRatThreeGPrefered");
            }
        }

        /// <summary>
        /// ConnectionConfigRatThreeG
        /// </summary>
        public string ConnectionConfigRatThreeG
        {
            // A separate key from ConnectionConfigRatThreeGPrefered.
            get
            {
                return getMessage("ConnectionConfigRatThreeG");
            }
        }

        /// <summary>
        /// ConnectionConfigRadioStateAlwaysOn
        /// </summary>
        public string ConnectionConfigRadioStateAlwaysOn
        {
            // Looked up afresh on every read.
            get
            {
                return getMessage("ConnectionConfigRadioStateAlwaysOn");
            }
        }

        /// <summary>
        /// ConnectionConfigWMCoreError
        /// </summary>
        public string ConnectionConfigWMCoreError
        {
            // Lookup errors are caught and never reach the caller.
            get
            {
                return getMessage("ConnectionConfigWMCoreError");
            }
        }

        /// <summary>
        /// RegistrationTypeNone
        /// </summary>
        public string RegistrationTypeNone
        {
            // A separate key from the other RegistrationType entries.
            get
            {
                return getMessage("RegistrationTypeNone");
            }
        }

        /// <summary>
        /// RegistrationTypeHome
        /// </summary>
        public string RegistrationTypeHome
        {
            // Falls back to English when the culture lacks this key.
            get
            {
                return getMessage("RegistrationTypeHome");
            }
        }

        /// <summary>
        /// RegistrationTypeSearching
        /// </summary>
        public string RegistrationTypeSearching
        {
            // Missing everywhere, a numbered placeholder is returned.
            get
            {
                return getMessage("RegistrationTypeSearching");
            }
        }

        /// <summary>
        /// RegistrationTypeDenied
        /// </summary>
        public string RegistrationTypeDenied
        {
            // Each get decodes the stored bytes after the first.
            get
            {
                return getMessage("RegistrationTypeDenied");
            }
        }

        /// <summary>
        /// RegistrationTypeUnknown
        /// </summary>
        public string RegistrationTypeUnknown
        {
            // A separate key from the bare Unknown entry.
            get
            {
                return getMessage("RegistrationTypeUnknown");
            }
        }

        /// <summary>
        /// RegistrationTypeRoaming
        /// </summary>
        public string RegistrationTypeRoaming
        {
            // For example, culture hr lacking this key returns English wording.
            get
            {
                return getMessage("RegistrationTypeRoaming");
            }
        }    
        
        /// <summary>
        /// CurrentLanguage
        /// </summary>
        public string CurrentLanguage
        {
            // Text follows the reader set at the last UpdateLanguage call.
            get
            {
                return getMessage("CurrentLanguage");
            }
        }

        /// <summary>
        /// SelectLanguage
        /// </summary>
        public string SelectLanguage
        {
            // A separate key from CurrentLanguage and Language.
            get
            {
                return getMessage("SelectLanguage");
            }
        }

        /// <summary>
        /// Language
        /// </summary>
        public string Language
        {
            // The key is the bare word Language, matched exactly.
            get
            {
                return getMessage("Language");
            }
        }

        /// <summary>
        /// OnlineService
        /// </summary>
        public string OnlineService
        {
            // Current culture table first, then English.
            get
            {
                return getMessage("OnlineService");
            }
        }

        /// <summary>
        /// PhoneManufacturer
        /// </summary>
        public string PhoneManufacturer
        {
            // A miss in both tables returns No Message plus a number.
            get
            {
                return getMessage("PhoneManufacturer");
            }
        }

        /// <summary>
        /// ServiceHotline
        /// </summary>
        public string ServiceHotline
        {
            // Every char 1 in the stored text is stripped.
            get
            {
                return getMessage("ServiceHotline");
            }
        }

        /// <summary>
        /// TopUpHotline
        /// </summary>
        public string TopUpHotline
        {
            // A separate key from ServiceHotline.
            get
            {
                return getMessage("TopUpHotline");
            }
        }      

        /// <summary>
        /// AboutButtonVersionText
        /// </summary>
        public string AboutButtonVersionText
        {
            // Read-only; resource tables alone supply this text.
            get
            {
                return getMessage("AboutButtonVersionText");
            }
        }

        /// <summary>
        /// AboutProgramVersionText
        /// </summary>
        public string AboutProgramVersionText
        {
            // A separate key from AboutButtonVersionText.
            get
            {
                return getMessage("AboutProgramVersionText");
            }
        }

        /// <summary>
        /// AboutBuildDateText
        /// </summary>
        public string AboutBuildDateText
        {
            // Looked up on each get; nothing is cached.
            get
            {
                return getMessage("AboutBuildDateText");
            }
        }

        /// <summary>
        /// Copyright
        /// </summary>
        public string Copyright
        {
            get
            {
                return getMessage("Copyright");
            }
        }

        /// <summary>
        /// SoftwareUpgradeText
        /// </summary>
        public string SoftwareUpgradeText
        {
            // Falls back to English when the culture table lacks it.
            get
            {
                return getMessage("SoftwareUpgradeText");
            }
        }      

        /// <summary>
        /// MessageBoxConnectionErrorAPN
        /// </summary>
        public string MessageBoxConnectionErrorAPN
        {
            // Lookup failures never throw out of this getter.
            get
            {
                return getMessage("MessageBoxConnectionErrorAPN");
            }
        }

        /// <summary>
        /// MessageBoxConnectionErrorUserAuthentication
        /// </summary>
        public string MessageBoxConnectionErrorUserAuthentication
        {
            // A separate key from MessageBoxConnectionErrorAPN.
            get
            {
                return getMessage("MessageBoxConnectionErrorUserAuthentication");
            }
        }


        /// <summary>
        /// MessageBoxConnectionErrorHeader
        /// </summary>
        public string MessageBoxConnectionErrorHeader
        {
            // Missing from both tables yields a No Message string.
            get
            {
                return getMessage("MessageBoxConnectionErrorHeader");
            }
        }
       

        /// <summary>
        /// MessageBoxDisconnectionErrorHeader
        /// </summary>
        public string MessageBoxDisconnectionErrorHeader
        {
            // A separate key from MessageBoxConnectionErrorHeader.
            get
            {
                return getMessage("MessageBoxDisconnectionErrorHeader");
            }
        }

        /// <summary>
        /// MessageBoxFrequencyBandErrorHeader
        /// </summary>
        public string MessageBoxFrequencyBandErrorHeader
        {
            // Each get skips the first stored byte before decoding.
            get
            {
                return getMessage("MessageBoxFrequencyBandErrorHeader");
            }
        }

        /// <summary>
        /// MessageBoxProfileErrorHeader
        /// </summary>
        public string MessageBoxProfileErrorHeader
        {
            // The key must match exactly in every language file.
            get
            {
                return getMessage("MessageBoxProfileErrorHeader");
            }
        }
       

        /// <summary>
        /// MessageBoxProfileSelectionHeader
        /// </summary>
        public string MessageBoxProfileSelectionHeader
        {
            // A separate key from MessageBoxProfileErrorHeader.
            get
            {
                return getMessage("MessageBoxProfileSelectionHeader");
            }
        }

        /// <summary>
        /// MessageBoxProfileNameMissingText
        /// </summary>
        public string MessageBoxProfileNameMissingText
        {
            // English text appears when the culture table lacks this key.
            get
            {
                return getMessage("MessageBoxProfileNameMissingText");
            }
        }

        /// <summary>
        /// MessageBoxProfileNameExistsText
        /// </summary>
        public string MessageBoxProfileNameExistsText
        {
            // A separate key from MessageBoxProfileNameMissingText.
            get
            {
                return getMessage("MessageBoxProfileNameExistsText");
            }
        }

        /// <summary>
        /// MessageBoxPinsDontMatchHeader
        /// </summary>
        public string MessageBoxPinsDontMatchHeader
        {
            // Every char 1 in the stored text is removed.
            get
            {
                return getMessage("MessageBoxPinsDontMatchHeader");
            }
        }        

        /// <summary>
        /// MessageBoxPinsDontMatchText
        /// </summary>
        public string MessageBoxPinsDontMatchText
        {
            // The Text entry here is separate from the Header entry above.
            get
            {
                return getMessage("MessageBoxPinsDontMatchText");
            }
        }

        /// <summary>
        /// MessageBoxPinChangedHeader
        /// </summary>
        public string MessageBoxPinChangedHeader
        {
            // A miss in both tables returns a numbered placeholder.
            get
            {
                return getMessage("MessageBoxPinChangedHeader");
            }
        }

        /// <summary>
        /// MessageBoxPinChangedText
        /// </summary>
        public string MessageBoxPinChangedText
        {
            // The Text entry here is separate from the Header entry above.
            get
            {
                return getMessage("MessageBoxPinChangedText");
            }
        }

        /// <summary>
        /// MessageBoxCloseWMHeader
        /// </summary>
        public string MessageBoxCloseWMHeader
        {
            // Looked up afresh on each read.
            get
            {
                return getMessage("MessageBoxCloseWMHeader");
            }
        }

        /// <summary>
        /// MessageBoxCloseWMText
        /// </summary>
        public string MessageBoxCloseWMText
        {
            // The Text entry here is separate from the Header entry above.
            get
            {
                return getMessage("MessageBoxCloseWMText");
            }
        }

        /// <summary>
        /// MessageBoxNWFallbackHeader
        /// </summary>
        public string MessageBoxNWFallbackHeader
        {
            // For example, culture sl without this key returns English text.
            get
            {
                return getMessage("MessageBoxNWFallbackHeader");
            }
        }

        /// <summary>
        /// MessageBoxCurrentPinWrongText
        /// </summary>
        public string MessageBoxCurrentPinWrongText
        {
            // Current culture first, then English.
            get
            {
                return getMessage("MessageBoxCurrentPinWrongText");
            }
        }

        /// <summary>
        /// MessageBoxAutoConnectAfterSleepOnWarningText
        /// </summary>
        public string MessageBoxAutoConnectAfterSleepOnWarningText
        {
            // The Text entry here is separate from the Header entry below.
            get
            {
                return getMessage("MessageBoxAutoConnectAfterSleepOnWarningText");
            }
        }

        /// <summary>
        /// MessageBoxAutoConnectAfterSleepOnWarningHeader
        /// </summary>
        public string MessageBoxAutoConnectAfterSleepOnWarningHeader
        {
            // The Header entry here is separate from the Text entry above.
            get
            {
                return getMessage("MessageBoxAutoConnectAfterSleepOnWarningHeader");
            }
        }

        /// <summary>
        /// MessageBoxAutoConnectOnStartupWarningHeader
        /// </summary>
        public string MessageBoxAutoConnectOnStartupWarningHeader
        {
            // Lookup errors are swallowed by getMessage.
            get
            {
                return getMessage("MessageBoxAutoConnectOnStartupWarningHeader");
            }
        }

        /// <summary>
        /// MessageBoxAutoConnectOnStartupWarningText
        /// </summary>
        public string MessageBoxAutoConnectOnStartupWarningText
        {
            // The Text entry here is separate from the Header entry above.
            get
            {
                return getMessage("MessageBoxAutoConnectOnStartupWarningText");
            }
        }
    
        /// <summary>
        /// MessageBoxAutoConnectWin7WarningText
        /// </summary>
        public string MessageBoxAutoConnectWin7WarningText
        {
            // The key contains Win7 as written; resource entries must match.
            get
            {
                return getMessage("MessageBoxAutoConnectWin7WarningText");
            }
        }

        /// <summary>
        /// MessageBoxDotNetText
        /// </summary>
        public string MessageBoxDotNetText
        {
            // Read-only; resource tables alone supply the message.
            get
            {
                return getMessage("MessageBoxDotNetText");
            }
        }

        /// <summary>
        /// MessageBoxChooseNetworkText
        /// </summary>
        public string MessageBoxChooseNetworkText
        {
            // Falls back to English when the culture table lacks it.
            get
            {
                return getMessage("MessageBoxChooseNetworkText");
            }
        }

        /// <summary>
        /// MessageBoxRadioAlwaysOnWarningHeader
        /// </summary>
        public string MessageBoxRadioAlwaysOnWarningHeader
        {
            // Missing everywhere, a No Message text is returned.
            get
            {
                return getMessage("MessageBoxRadioAlwaysOnWarningHeader");
            }
        }

        /// <summary>
        /// MessageBoxRadioAlwaysOnWarningText
        /// </summary>
        public string MessageBoxRadioAlwaysOnWarningText
        {
            // The Text entry here is separate from the Header entry above.
            get
            {
                return getMessage("MessageBoxRadioAlwaysOnWarningText");
            }
        }

        /// <summary>
        /// MessageBoxRadioStateShutdownWarningText
        /// </summary>
        public string MessageBoxRadioStateShutdownWarningText
        {
            // Each get decodes the stored bytes after the first.
            get
            {
                return getMessage("MessageBoxRadioStateShutdownWarningText");
            }
        }


        /// <summary>
        /// WMRoamingMessage
        /// </summary>
        public string WMRoamingMessage
        {
            // A separate key from WMRoamingMessageTitle.
            get
            {
                return getMessage("WMRoamingMessage");
            }
        }

        /// <summary>
        /// WMRoamingMessageTitle
        /// </summary>
        public string WMRoamingMessageTitle
        {
            // Every char 1 in the stored text is stripped.
            get
            {
                return getMessage("WMRoamingMessageTitle");
            }
        }

        /// <summary>
        /// VersionHeaderFirmware
        /// </summary>
        public string VersionHeaderFirmware
        {
            // Nothing is cached; each read looks the text up again.
            get
            {
                return getMessage("VersionHeaderFirmware");
            }
        }

        /// <summary>
        /// VersionHeaderDrivers
        /// </summary>
        public string VersionHeaderDrivers
        {
            // A miss in both tables yields No Message plus a number.
            get
            {
                return getMessage("VersionHeaderDrivers");
            }
        }

        /// <summary>
        /// VersionHeaderSubscriber
        /// </summary>
        public string VersionHeaderSubscriber
        {
            // English wording appears when the culture lacks this key.
            get
            {
                return getMessage("VersionHeaderSubscriber");
            }
        }

        /// <summary>
        /// VersionHeaderNumbers
        /// </summary>
        public string VersionHeaderNumbers
        {
            // Lookup failures never propagate from this getter.
            get
            {
                return getMessage("VersionHeaderNumbers");
            }
        }

        /// <summary>
        /// VersionFWVersion
        /// </summary>
        public string VersionFWVersion
        {
            // The key is VersionFWVersion with FW in capitals.
            get
            {
                return getMessage("VersionFWVersion");
            }
        }

        /// <summary>
        /// VersionFWBuidDate
        /// </summary>
        public string VersionFWBuidDate
        {
            // The key keeps the spelling Buid; resource entries must match.
            get
            {
                return getMessage("VersionFWBuidDate");
            }
        }

        /// <summary>
        /// VersionCoreVersion
        /// </summary>
        public string VersionCoreVersion
        {
            // Current culture first, then English.
            get
            {
                return getMessage("VersionCoreVersion");
            }
        }

        /// <summary>
        /// VersionGPSVersion
        /// </summary>
        public string VersionGPSVersion
        {
            // Read-only; no setter exists.
            get
            {
                return getMessage("VersionGPSVersion");
            }
        }

        /// <summary>
        /// VersionSmartCardVersion
        /// </summary>
        public string VersionSmartCardVersion
        {
            // For example, culture bg lacking this key returns English text.
            get
            {
                return getMessage("VersionSmartCardVersion");
            }
        }

        /// <summary>
        /// VersionDriverPackage
        /// </summary>
        public string VersionDriverPackage
        {
            // Looked up on every get.
            get
            {
                return getMessage("VersionDriverPackage");
            }
        }

        /// <summary>
        /// VersionModemModel
        /// </summary>
        public string VersionModemModel
        {
            // A separate key from VersionModemVersion.
            get
            {
                return getMessage("VersionModemModel");
            }
        }

        /// <summary>
        /// VersionModemVersion
        /// </summary>
        public string VersionModemVersion
        {
            // A separate key from VersionModemModel.
            get
            {
                return getMessage("VersionModemVersion");
            }
        }

        /// <summary>
        /// VersionIMEI
        /// </summary>
        public string VersionIMEI
        {
            // The key is VersionIMEI, matched exactly.
            get
            {
                return getMessage("VersionIMEI");
            }
        }

        /// <summary>
        /// VersionIMSI
        /// </summary>
        public string VersionIMSI
        {
            // The key is VersionIMSI, separate from VersionIMEI.
            get
            {
                return getMessage("VersionIMSI");
            }
        }

        /// <summary>
        /// VersionSmsSC
        /// </summary>
        public string VersionSmsSC
        {
            // The key is VersionSmsSC as written.
            get
            {
                return getMessage("VersionSmsSC");
            }
        }

        /// <summary>
        /// VersionICCID
        /// </summary>
        public string VersionICCID
        {
            // The key is VersionICCID, matched exactly.
            get
            {
                return getMessage("VersionICCID");
            }
        }

        /// <summary>
        /// VersionProductNumber
        /// </summary>
        public string VersionProductNumber
        {
            // Falls back to English when the culture table lacks it.
            get
            {
                return getMessage("VersionProductNumber");
            }
        }

        /// <summary>
        /// VersionSWProduct
        /// </summary>
        public string VersionSWProduct
        {
            // The key is VersionSWProduct, with SW in capitals.
            get
            {
                return getMessage("VersionSWProduct");
            }
        }

        /// <summary>
        /// VersionCustProduct
        /// </summary>
        public string VersionCustProduct
        {
            // A separate key from VersionCustVersion.
            get
            {
                return getMessage("VersionCustProduct");
            }
        }

        /// <summary>
        /// VersionCustVersion
        /// </summary>
        public string VersionCustVersion
        {
            // Missing from both tables, a numbered placeholder is returned.
            get
            {
                return getMessage("VersionCustVersion");
            }
        }

        /// <summary>
        /// VersionNetworkCustProduct
        /// </summary>
        public string VersionNetworkCustProduct
        {
            // A separate key from VersionCustProduct.
            get
            {
                return getMessage("VersionNetworkCustProduct");
            }
        }

        /// <summary>
        /// VersionNetworkCustVersion
        /// </summary>
        public string VersionNetworkCustVersion
        {
            // A separate key from VersionCustVersion.
            get
            {
                return getMessage("VersionNetworkCustVersion");
            }
        }

        /// <summary>
        /// VersionVoiceNumber
        /// </summary>
        public string VersionVoiceNumber
        {
            // Every char 1 in the stored text is removed.
            get
            {
                return getMessage("VersionVoiceNumber");
            }
        }  

        /// <summary>
        /// Program
        /// </summary>
        public string Program
        {
            // The key is the bare word Program, matched exactly.
            get
            {
                return getMessage("Program");
            }
        }     

        /// <summary>
        /// CopyToClipboard
        /// </summary>
        public string CopyToClipboard
        {
            // Each get skips the first stored byte before decoding.
            get
            {
                return getMessage("CopyToClipboard");
            }
        }

        /// <summary>
        /// ToolTipWMWindowSmsButton
        /// </summary>
        public string ToolTipWMWindowSmsButton
        {
            // Looked up afresh on each read, like the other tooltip keys.
            get
            {
                return getMessage("ToolTipWMWindowSmsButton");
            }
        }

        /// <summary>
        /// ToolTipWMWindowGpsButton
        /// </summary>
        public string ToolTipWMWindowGpsButton
        {
            // Falls back to English when the culture lacks this key.
            get
            {
                return getMessage("ToolTipWMWindowGpsButton");
            }
        }

        /// <summary>
        /// ToolTipWMWindowSettingsButton
        /// </summary>
        public string ToolTipWMWindowSettingsButton
        {
            // A miss in both tables returns No Message plus a number.
            get
            {
                return getMessage("ToolTipWMWindowSettingsButton");
            }
        }

        /// <summary>
        /// ToolTipWMWindowAboutButton
        /// </summary>
        public string ToolTipWMWindowAboutButton
        {
            // Read-only; the resource tables alone supply this text.
            get
            {
                return getMessage("ToolTipWMWindowAboutButton");
            }
        }

        /// <summary>
        /// ToolTipWMWindowExitButton
        /// </summary>
        public string ToolTipWMWindowExitButton
        {
            // Lookup errors are caught inside getMessage.
            get
            {
                return getMessage("ToolTipWMWindowExitButton");
            }
        }

        /// <summary>
        /// ToolTipWMWindowConnectButton
        /// </summary>
        public string ToolTipWMWindowConnectButton
        {
            // A separate key from ToolTipWMWindowDisconnectButton.
            get
            {
                return getMessage("ToolTipWMWindowConnectButton");
            }
        }

        /// <summary>
        /// ToolTipWMWindowDisconnectButton
        /// </summary>
        public string ToolTipWMWindowDisconnectButton
        {
            // A separate key from ToolTipWMWindowConnectButton.
            get
            {
                return getMessage("ToolTipWMWindowDisconnectButton");
            }
        }

        /// <summary>
        /// ToolTipWMWindowCancelButton
        /// </summary>
        public string ToolTipWMWindowCancelButton
        {
            // Current culture first, then English.
            get
            {
                return getMessage("ToolTipWMWindowCancelButton");
            }
        }

        /// <summary>
        /// ToolTipWMWindowOperator
        /// </summary>
        public string ToolTipWMWindowOperator
        {
            // The key must match exactly in each language file.
            get
            {
                return getMessage("ToolTipWMWindowOperator");
            }
        }

        /// <summary>
        /// ToolTipWMWindowTimeConnected
        /// </summary>
        public string ToolTipWMWindowTimeConnected
        {
            // For example, culture et without this key returns English wording.
            get
            {
                return getMessage("ToolTipWMWindowTimeConnected");
            }
        }

        /// <summary>
        /// ToolTipWMWindowSignalRAT
        /// </summary>
        public string ToolTipWMWindowSignalRAT
        {
            // The key ends in SignalRAT with RAT in capitals.
            get
            {
                return getMessage("ToolTipWMWindowSignalRAT");
            }
        }

        /// <summary>
        /// StatusWindowInfoTextSimFound
        /// </summary>
        public string StatusWindowInfoTextSimFound
        {
            // Missing everywhere, a No Message string is returned.
            get
            {
                return getMessage("StatusWindowInfoTextSimFound");
            }
        }

        /// <summary>
        /// StatusWindowInfoTextNotCommunicating
        /// </summary>
        public string StatusWindowInfoTextNotCommunicating
        {
            // Each get performs a fresh lookup.
            get
            {
                return getMessage("StatusWindowInfoTextNotCommunicating");
            }
        }

        /// <summary>
        /// StatusWindowInfoTextInitializing
        /// </summary>
        public string StatusWindowInfoTextInitializing
        {
            // Every char 1 in the stored text is stripped.
            get
            {
                return getMessage("StatusWindowInfoTextInitializing");
            }
        }

        /// <summary>
        /// StatusWindowInfoTextNotFound
        /// </summary>
        public string StatusWindowInfoTextNotFound
        {
            // A separate key from StatusWindowInfoTextNotResponding.
            get
            {
                return getMessage("StatusWindowInfoTextNotFound");
            }
        }

        /// <summary>
        /// StatusWindowInfoTextNotResponding
        /// </summary>
        public string StatusWindowInfoTextNotResponding
        {
            // A separate key from StatusWindowInfoTextNotFound.
            get
            {
                return getMessage("StatusWindowInfoTextNotResponding");
            }
        }

        /// <summary>
        /// StatusWindowInfoTextRadioOff
        /// </summary>
        public string StatusWindowInfoTextRadioOff
        {
            // Falls back to English when the culture table lacks it.
            get
            {
                return getMessage("StatusWindowInfoTextRadioOff");
            }
        }

        /// <summary>
        /// StatusWindowInfoTextSimNotResponding
        /// </summary>
        public string StatusWindowInfoTextSimNotResponding
        {
            // A separate key from SimNotRespondingInfoText.
            get
            {
                return getMessage("StatusWindowInfoTextSimNotResponding");
            }
        }

        /// <summary>
        /// StatusWindowInfoTextNoSim
        /// </summary>
        public string StatusWindowInfoTextNoSim
        {
            // A separate key from InformationNoSim and SimInfoTextNoSim.
            get
            {
                return getMessage("StatusWindowInfoTextNoSim");
            }
        }

        /// <summary>
        /// StatusWindowInfoTextSimError
        /// </summary>
        public string StatusWindowInfoTextSimError
        {
            // Read-only; no setter exists.
            get
            {
                return getMessage("StatusWindowInfoTextSimError");
            }
        }

        /// <summary>
        /// StatusWindowInfoTextSimBlocked
        /// </summary>
        public string StatusWindowInfoTextSimBlocked
        {
            // Each get decodes stored bytes after the first.
            get
            {
                return getMessage("StatusWindowInfoTextSimBlocked");
            }
        }

        /// <summary>
        /// StatusWindowInfoTextSimLocked
        /// </summary>
        public string StatusWindowInfoTextSimLocked
        {
            // A separate key from StatusWindowInfoTextSimBlocked.
            get
            {
                return getMessage("StatusWindowInfoTextSimLocked");
            }
        }

        /// <summary>
        /// StatusWindowInfoTextDeviceReady
        /// </summary>
        public string StatusWindowInfoTextDeviceReady
        {
            // A miss in both tables yields a numbered placeholder.
            get
            {
                return getMessage("StatusWindowInfoTextDeviceReady");
            }
        }

        /// <summary>
        /// StatusWindowInfoTextSearchingForNetwork
        /// </summary>
        public string StatusWindowInfoTextSearchingForNetwork
        {
            // Nothing is cached; text follows the active reader.
            get
            {
                return getMessage("StatusWindowInfoTextSearchingForNetwork");
            }
        }

        /// <summary>
        /// StatusWindowInfoTextSuccess
        /// </summary>
        public string StatusWindowInfoTextSuccess
        {
            // A separate key from SimSuccessText.
            get
            {
                return getMessage("StatusWindowInfoTextSuccess");
            }
        }

        /// <summary>
        /// StatusWindowInfoTextNoProfile
        /// </summary>
        public string StatusWindowInfoTextNoProfile
        {
            // English text appears when the culture lacks this key.
            get
            {
                return getMessage("StatusWindowInfoTextNoProfile");
            }
        }

        /// <summary>
        /// StatusWindowInfoTextNoService
        /// </summary>
        public string StatusWindowInfoTextNoService
        {
            // Lookup failures never throw out of this getter.
            get
            {
                return getMessage("StatusWindowInfoTextNoService");
            }
        }

        /// <summary>
        /// StatusWindowInfoTextNoDataConnection
        /// </summary>
        public string StatusWindowInfoTextNoDataConnection
        {
            // A separate key from StatusWindowInfoTextNoService.
            get
            {
                return getMessage("StatusWindowInfoTextNoDataConnection");
            }
        }

        /// <summary>
        /// StatusWindowInfoTextModuleLocked
        /// </summary>
        public string StatusWindowInfoTextModuleLocked
        {
            // Current culture first, then English.
            get
            {
                return getMessage("StatusWindowInfoTextModuleLocked");
            }
        }

        /// <summary>
        /// StatusWindowInfoTextActivatingIXNOTIASim
        /// </summary> 
        public string StatusWindowInfoTextActivatingIXNOTIASim
        {
            // The key must match the entry name exactly, letter case included.
            get
            {
                return getMessage("StatusWindowInfoTextActivatingIXNOTIASim");
            }
        }

        /// <summary>
        /// IconMissing
        /// </summary>
        public string IconMissing
        {
            // Missing from both tables yields No Message plus a number.
            get
            {
                return getMessage("IconMissing");
            }
        }

        /// <summary>
        /// Error
        /// </summary>
        public string Error
        {
            // The key is the bare word Error, matched exactly.
            get
            {
                return getMessage("Error");
            }
        }   

        /// <summary>
        /// ChooseProfile
        /// </summary>
        public string ChooseProfile
        {
            // A separate key from ProfilesChooseProfileText.
            get
            {
                return getMessage("ChooseProfile");
            }
        }

        /// <summary>
        /// NewSmsRecieved
        /// </summary>
        public string NewSmsRecieved
        {
            // The key keeps the spelling Recieved; resource files must match.
            get
            {
                return getMessage("NewSmsRecieved");
            }
        }

        /// <summary>
        /// NewSmsSender
        /// </summary>
        public string NewSmsSender
        {
            // A separate key from NewSmsRecieved.
            get
            {
                return getMessage("NewSmsSender");
            }
        }

        /// <summary>
        /// DummyMyProfile1
        /// </summary>
        public string DummyMyProfile1
        {
            // The digit is part of the key.
            get
            {
                return getMessage("DummyMyProfile1");
            }
        }

        /// <summary>
        /// DummyMyConnectionProfile
        /// </summary>
        public string DummyMyConnectionProfile
        {
            // Looked up afresh on each read.
            get
            {
                return getMessage("DummyMyConnectionProfile");
            }
        }

        /// <summary>
        /// DummyMyAPN
        /// </summary>
        public string DummyMyAPN
        {
            // Falls back to English when the culture table lacks it.
            get
            {
                return getMessage("DummyMyAPN");
            }
        }

        /// <summary>
        /// DummyMyIP
        /// </summary>
        public string DummyMyIP
        {
            // Every char 1 in the stored text is removed.
            get
            {
                return getMessage("DummyMyIP");
            }
        }

        /// <summary>
        /// DummyMyDNS
        /// </summary>
        public string DummyMyDNS
        {
            // A miss in both tables returns a numbered placeholder.
            get
            {
                return getMessage("DummyMyDNS");
            }
        }    
      
        /// <summary>
        /// DummyMyOperator1
        /// </summary>
        public string DummyMyOperator1
        {
            // The digit suffix makes this a separate key from operators 2 and 3.
            get
            {
                return getMessage("DummyMyOperator1");
            }
        }

        /// <summary>
        /// DummyMyOperator2
        /// </summary>
        public string DummyMyOperator2
        {
            // The digit suffix makes this a separate key from operators 1 and 3.
            get
            {
                return getMessage("DummyMyOperator2");
            }
        }

        /// <summary>
        /// DummyMyOperator3
        /// </summary>
        public string DummyMyOperator3
        {
            // The digit suffix makes this a separate key from operators 1 and 2.
            get
            {
                return getMessage("DummyMyOperator3");
            }
        }

        /// <summary>
        /// DummyNetworkCode
        /// </summary>
        public string DummyNetworkCode
        {
            // Read-only; the value comes from the resource entry.
            get
            {
                return getMessage("DummyNetworkCode");
            }
        }

        /// <summary>
        /// DummyPlmnName
        /// </summary>
        public string DummyPlmnName
        {
            // A separate key from the Plmn label entries above.
            get
            {
                return getMessage("DummyPlmnName");
            }
        }

        /// <summary>
        /// DummyMyIMEINumber
        /// </summary>
        public string DummyMyIMEINumber
        {
            // Each get skips the first stored byte before decoding.
            get
            {
                return getMessage("DummyMyIMEINumber");
            }
        }

        /// <summary>
        /// DummyMyModemModel
        /// </summary>
        public string DummyMyModemModel
        {
            // Lookup errors are swallowed by getMessage.
            get
            {
                return getMessage("DummyMyModemModel");
            }
        }

        /// <summary>
        /// DummyMyVersionNumber
        /// </summary>
        public string DummyMyVersionNumber
        {
            // Current culture first, then English.
            get
            {
                return getMessage("DummyMyVersionNumber");
            }
        }

        /// <summary>
        /// DummyMySerialNumber
        /// </summary>
        public string DummyMySerialNumber
        {
            // For example, culture lv lacking this key returns English text.
            get
            {
                return getMessage("DummyMySerialNumber");
            }
        }

        /// <summary>
        /// DummyMyFWVersion
        /// </summary>
        public string DummyMyFWVersion
        {
            // Missing everywhere, a No Message string is returned.
            get
            {
                return getMessage("DummyMyFWVersion");
            }
        }

        /// <summary>
        /// DummyMyDriverPackage
        /// </summary>
        public string DummyMyDriverPackage
        {
            // Nothing is cached; each get looks the text up again.
            get
            {
                return getMessage("DummyMyDriverPackage");
            }
        }

        /// <summary>
        /// DummyMySubscriberNumber
        /// </summary>
        public string DummyMySubscriberNumber
        {
            // Falls back to English when the culture lacks the key.
            get
            {
                return getMessage("DummyMySubscriberNumber");
            }
        }

        /// <summary>
        /// DummyMyICCID
        /// </summary>
        public string DummyMyICCID
        {
            // Every char 1 in the stored text is stripped.
            get
            {
                return getMessage("DummyMyICCID");
            }
        }      

        /// <summary>
        /// DummySMSServiceCenter
        /// </summary>
        public string DummySMSServiceCenter
        {
            // The key must be spelled identically in every resource file.
            get
            {
                return getMessage("DummySMSServiceCenter");
            }
        }

        /// <summary>
        /// DummyMyCustomizedProduct
        /// </summary>
        public string DummyMyCustomizedProduct
        {
            // A miss in both tables yields No Message plus a number.
            get
            {
                return getMessage("DummyMyCustomizedProduct");
            }
        }

        /// <summary>
        /// ActivationAgentInfoText1
        /// </summary>
        public string ActivationAgentInfoText1
        {
            // The digit is part of the key; ActivationAgentInfoText2 is separate.
            get
            {
                return getMessage("ActivationAgentInfoText1");
            }
        }

        /// <summary>
        /// ActivationAgentInfoText2
        /// </summary>
        public string ActivationAgentInfoText2
        {
            // The digit is part of the key; ActivationAgentInfoText1 is separate.
            get
            {
                return getMessage("ActivationAgentInfoText2");
            }
        }

        /// <summary>
        /// ActivationReminderTorritixWindowTitle
        /// </summary>
        public string ActivationReminderTorritixWindowTitle
        {
            // Read-only; the resource tables alone supply this title.
            get
            {
                return getMessage("ActivationReminderTorritixWindowTitle");
            }
        }

        /// <summary>
        /// ActivationReminderTorritixMakeSureText
        /// </summary>
        public string ActivationReminderTorritixMakeSureText
        {
            // Looked up on every get, following the active reader.
            get
            {
                return getMessage("ActivationReminderTorritixMakeSureText");
            }
        }

        /// <summary>
        /// ActivationReminderTorritixRemindMeText
        /// </summary>
        public string ActivationReminderTorritixRemindMeText
        {
            // Falls back to English when the culture table lacks it.
            get
            {
                return getMessage("ActivationReminderTorritixRemindMeText");
            }
        }

        /// <summary>
        /// ActivationReminderTorritixHeader
        /// </summary>
        public string ActivationReminderTorritixHeader
        {
            // Each get decodes stored bytes after the first.
            get
            {
                return getMessage("ActivationReminderTorritixHeader");
            }
        }

        /// <summary>
        /// ActivationReminderTorritixVisitWebText1
        /// </summary>
        public string ActivationReminderTorritixVisitWebText1
        {
            // The digit is part of the key; the Text2 entry is separate.
            get
            {
                return getMessage("ActivationReminderTorritixVisitWebText1");
            }
        }

        /// <summary>
        /// ActivationReminderTorritixVisitWebText2
        /// </summary>
        public string ActivationReminderTorritixVisitWebText2
        {
            // The digit is part of the key; the Text1 entry is separate.
            get
            {
                return getMessage("ActivationReminderTorritixVisitWebText2");
            }
        }

        /// <summary>
        /// ActivationReminderTorritixStayProductiveText
        /// </summary>
        public string ActivationReminderTorritixStayProductiveText
        {
            // Lookup failures never propagate from this getter.
            get
            {
                return getMessage("ActivationReminderTorritixStayProductiveText");
            }
        }

        /// <summary>
        /// ActivationReminderTorritixAccessEmailText
        /// </summary>
        public string ActivationReminderTorritixAccessEmailText
        {
            // A separate key from the other AccessEmailText entry below.
            get
            {
                return getMessage("ActivationReminderTorritixAccessEmailText");
            }
        }

        /// <summary>
        /// ActivationReminderGalrotroAccessEmailText
        /// </summary>
        public string ActivationReminderGalrotroAccessEmailText
        {
            // A separate key from the AccessEmailText entry above.
            get
            {
                return getMessage("ActivationReminderGalrotroAccessEmailText");
            }
        }

        /// <summary>
        /// ActivationReminderTorritixManageNetworkText
        /// </summary>
        public string ActivationReminderTorritixManageNetworkText
        {
            // Every char 1 in the stored text is removed.
            get
            {
                return getMessage("ActivationReminderTorritixManageNetworkText");
            }
        }

        /// <summary>
        /// ActivationReminderTorritixInsertSIMText
        /// </summary>
        public string ActivationReminderTorritixInsertSIMText
        {
            // Missing from both tables, a numbered placeholder is returned.
            get
            {
                return getMessage("ActivationReminderTorritixInsertSIMText");
            }
        }        

        /// <summary>
        /// ActivationReminderIXNOTIABroadbandText
        /// </summary>
        public string ActivationReminderIXNOTIABroadbandText
        {
            // Current culture first, then English.
            get
            {
                return getMessage("ActivationReminderIXNOTIABroadbandText");
            }
        }

        /// <summary>
        /// ActivationReminderIXNOTIABrowseText
        /// </summary>
        public string ActivationReminderIXNOTIABrowseText
        {
            // Nothing is cached; the text follows the current reader.
            get
            {
                return getMessage("ActivationReminderIXNOTIABrowseText");
            }
        }

        /// <summary>
        /// ActivationReminderIXNOTIAActivatePhoneText
        /// </summary>
        public string ActivationReminderIXNOTIAActivatePhoneText
        {
            // The key must match the entry name exactly.
            get
            {
                return getMessage("ActivationReminderIXNOTIAActivatePhoneText");
            }
        }

        /// <summary>
        /// ActivationReminderIXNOTIACallActivationText
        /// </summary>
        public string ActivationReminderIXNOTIACallActivationText
        {
            // For example, culture sr without this key returns English wording.
            get
            {
                return getMessage("ActivationReminderIXNOTIACallActivationText");
            }
        }       

        /// <summary>
        /// ActivationReminderIXNOTIAOpenHoursText
        /// </summary>
        public string ActivationReminderIXNOTIAOpenHoursText
        {
            // A miss in both tables returns No Message plus a number.
            get
            {
                return getMessage("ActivationReminderIXNOTIAOpenHoursText");
            }
        }       

        /// <summary>
        /// ActivationReminderATTMFText
        /// </summary>
        public string ActivationReminderATTMFText
        {
            // The key is kept exactly as written, capitals included.
            get
            {
                return getMessage("ActivationReminderATTMFText");
            }
        }

        /// <summary>
        /// ActivationReminderTorritixSystemInfoText
        /// </summary>
        public string ActivationReminderTorritixSystemInfoText
        {
            // Read-only; no setter exists.
            get
            {
                return getMessage("ActivationReminderTorritixSystemInfoText");
            }
        }

        /// <summary>
        /// ActivationReminderMessageBoxNoActivationHeader
        /// </summary>
        public string ActivationReminderMessageBoxNoActivationHeader
        {
            // The Header entry here is separate from the Text entry below.
            get
            {
                return getMessage("ActivationReminderMessageBoxNoActivationHeader");
            }
        }

        /// <summary>
        /// ActivationReminderMessageBoxNoActivationText
        /// </summary>
        public string ActivationReminderMessageBoxNoActivationText
        {
            // The Text entry here is separate from the Header entry above.
            get
            {
                return getMessage("ActivationReminderMessageBoxNoActivationText");
            }
        }        

        /// <summary>
        /// ActivatingIXNOTIASimInfoText
        /// </summary>
        public string ActivatingIXNOTIASimInfoText
        {
            // A separate key from the similarly named StatusWindowInfoText entry.
            get
            {
                return getMessage("ActivatingIXNOTIASimInfoText");
            }
        }

        /// <summary>
        /// NotPossibleToChangeMaxSmsLength
        /// </summary>
        public string NotPossibleToChangeMaxSmsLength
        {
            // Looked up afresh on each read, with the usual English and placeholder fallbacks.
            get
            {
                return getMessage("NotPossibleToChangeMaxSmsLength");
            }
        }
    }
}
