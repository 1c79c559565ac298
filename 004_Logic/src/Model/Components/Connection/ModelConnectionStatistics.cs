/*
 * Declares connection usage figures. Each session figure is a raw ulong paired with a ...Text
 * string for display, while month, week and history figures appear only as text. Three reset
 * methods cover the session, the history and the accumulated totals. StartStopPollingStatistics
 * takes true to start polling and false to stop it.
 */
using System.Windows;
using Calvalin.Mbm.Framework;
using Calvalin.Mbm.Modem;

namespace Calvalin.Mbm.ModelComponent
{
    internal interface IConnectionStatistics : IModelComponent
    {
        bool HistoryFileUpdated { get; set; }
       
        string HistoryDownloadText { get; set; }
        string HistoryResetTimeText { get; set; }
        string HistoryTimeText { get; set; }
        string HistoryUploadText { get; set; }
        string MonthDownloadText { get; set; }
        string MonthTimeText { get; set; }
        string MonthUploadText { get; set; }

        ulong SessionDownload { get; set; }
        ulong SessionDownloadRate { get; set; }
        string SessionDownloadRateText { get; set; }
        string SessionDownloadText { get; set; }
        ulong SessionTime { get; set; }
        string SessionTimeText { get; set; }
        ulong SessionUpload { get; set; }
        ulong SessionUploadRate { get; set; }
        string SessionUploadRateText { get; set; }
        string SessionUploadText { get; set; }

        string WeekDownloadText { get; set; }
        string WeekTimeText { get; set; }
        string WeekUploadText { get; set; }

        void ResetAccumulateStatistics();
        void ResetHistory();
        void ResetSession();
        void StartStopPollingStatistics(bool start);
        /// <summary>
        /// Uses the WPF Visibility type directly, so this model member can bind straight to an
        /// element's visibility.
        /// </summary>
        Visibility ShowDataRates { get; set; }
    }
}
