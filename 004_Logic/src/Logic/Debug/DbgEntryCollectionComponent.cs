/*
 * Keeps every debug event received in a live session in a full list and mirrors the subset that
 * passes the current view filter into an observable collection for display. Writers add events
 * from any thread under a lock on the full list, while the observable collection is only changed
 * inside ExecuteOnMainThread callbacks. Each new event is tested against the filter as it arrives,
 * and any model event from the filter component triggers a full rebuild of the filtered view. The
 * filter combines per-severity and per-block switches with a thread-ID prefix, a function-name
 * substring and a small text query language of '&' and '|' terms with '!' negation.
 */
namespace Calvalin.Mbm.ModelComponent.Debug
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Threading;
    using System.Windows;
    using System.Windows.Threading;

    using Calvalin.Mbm.Debug;
    using Calvalin.Mbm.Message;
    using Calvalin.Mbm.Model;
    using Calvalin.Mbm.Presentation;
    using Calvalin.Mbm.Utility;


    public class DbgEntryCollectionComponent : ModelComponentBase
    {
        #region Singelton
        /// <summary>Debug Entry Collection Component instance</summary>
        private static DbgEntryCollectionComponent mInstance;

        /// <summary>Gets the singleton instance</summary>
        public static DbgEntryCollectionComponent Instance
        {
            get
            {
                if (null == mInstance)
                {
                    mInstance = new DbgEntryCollectionComponent();
                }
                return mInstance;
            }
        }
        #endregion

        TimeSpan mTimeDiff;
        
        /// <summary>Gets the time difference between a start time and a stop time</summary>
        public TimeSpan TimeDiff
        {
            get { return mTimeDiff; }
            set
            {
                // The setter raises the change notification on every assignment, even when the
                // value is unchanged.
                mTimeDiff = value;
                this.FirePropertyChanged(MbmFramework.Text.String.GetName(() => TimeDiff));
            }
        }

        /// <summary>Gets the number of rows in the logg</summary>
        public int NbrOfRows
        {
            get
            {
                // Counts the full log, not the filtered view.
                return Logg.Count;
            }
        }

        /// <summary>Gets the debug view handler</summary>
        public DbgFilterComponent ViewFilter { get { return ModelComponentFactory.GetInstance<DbgFilterComponent>(); } }

        /// <summary>Gets or sets the selected post</summary>
        public DbgEvent SelectedPost { get; set; }

        /// <summary>Gets or sets the entrie collection</summary>
        List<DbgEvent> Logg { get; set; }

        ObservableCollection<DbgEvent> mFilteredLog;
        /// <summary>Gets or sets the filtered entrie collection</summary>
        public ObservableCollection<DbgEvent> FilterLogg { get { return mFilteredLog; } }

        /// <summary>Default constructor</summary>
        private DbgEntryCollectionComponent()
        {
            // The full log is created immediately; the filtered collection is created on the main
            // thread and stays null until that callback has run.
            Logg = new List<DbgEvent>();

            // Send priority asks the dispatcher to run the creation ahead of other queued work,
            // and the change notification lets bindings pick up the new collection.
            Calvalin.Mbm.MbmFramework.Thread.ExecuteOnMainThread(DispatcherPriority.Send, () =>
            {
                mFilteredLog = new ObservableCollection<DbgEvent>();
                this.FirePropertyChanged(MbmFramework.Text.String.GetName(() => FilterLogg));
            });
        }

        /// <summary>Initialzie the model component</summary>
        public override void InitializeComponent()
        {
            // ViewHandler
            ViewFilter.InitializeComponent();
            ViewFilter.ModelEvent += OnModelEvent;
        }

        /// <summary>Process model event</summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The ModelEventArgs</param>
        private void OnModelEvent(object sender, ModelEventArgs e)
        {
            UpdateFilter();
        }

        /// <summary>Adds an row to the collection</summary>
        /// <param name="row">TableRow</param>
        internal void Add(DbgEvent row)
        {
            // The lock covers only the append; the filter test and the dispatch below run outside
            // it.
            lock (Logg) Logg.Add(row);
            FirePropertyChanged("NbrOfRows");

            // The filter is evaluated on the calling thread, but the insert into the bound
            // collection is queued to the main thread.
            if (this.IsInFilter(row))
            {
                Calvalin.Mbm.MbmFramework.Thread.ExecuteOnMainThread(() =>
                {
                    this.FilterLogg.Add(row);
                });
            }
        }

        /// <summary>Adds an range to the collection</summary>
        /// <param name="rows">TableRows</param>
        internal void AddRange(IEnumerable<DbgEvent> rows)
        {
            lock (Logg) Logg.AddRange(rows);
            FirePropertyChanged("NbrOfRows");

            // rows is enumerated once for AddRange and again here, so the filter is checked
            // against the same sequence that was stored.
            var rowsInFilter = rows.Where(d => this.IsInFilter(d));

            // Materialized before dispatch so the main-thread callback works on a fixed list
            // rather than re-running the query.
            var inFilter = rowsInFilter.ToList();

            // An empty match skips the dispatch entirely.
            if (inFilter.Count > 0)
            {
                // One dispatch adds all matching rows, keeping their input order.
                Calvalin.Mbm.MbmFramework.Thread.ExecuteOnMainThread(System.Windows.Threading.DispatcherPriority.Send, () =>
                {
                    inFilter.ForEach(item => { FilterLogg.Add(item); });
                });
            }
        }

        /// <summary>Clears the collection</summary>
        internal void Clear()
        {
            lock (Logg) Logg.Clear();
            FirePropertyChanged("NbrOfRows");
            // Rebuilding from the now-empty log clears the filtered view on the main thread and
            // raises "FilterUpdated".
            UpdateFilter();
        }

        /// <summary>
        /// Measures the time from the first to the last event in selection, relying on the order
        /// the caller passes them.
        /// </summary>
        internal void UpdateTimeDiff(List<DbgEvent> selection)
        {
            try
            {
                // A null selection or one with fewer than two events yields zero.
                if (null == selection || 2 > selection.Count)
                {
                    TimeDiff = TimeSpan.FromDays(0.0);
                    return;
                }

                // Timestamps are strings parsed with DateTime.Parse; any parse failure falls
                // through to the catch and yields zero. For stamps "10:00:00" and "10:00:05" the
                // result is five seconds.
                DateTime start = DateTime.Parse(selection[0].TimeStamp);
                DateTime stop = DateTime.Parse(selection[selection.Count - 1].TimeStamp);

                // If the last event is earlier than the first, the difference is negative.
                TimeDiff = stop - start;
            }
            catch 
            {
                TimeDiff = TimeSpan.FromDays(0.0);
            }
        }

        /// <summary>
        /// Returns the internal list itself rather than a copy, so later additions and clears show
        /// through to the caller.
        /// </summary>
        internal List<DbgEvent> GetLogg()
        {
            return Logg;
        }

        /// <summary>Is an event in the filter</summary>
        /// <param name="e">DebugEvent</param>
        /// <returns>True if it is in the filter</returns>
        bool IsInFilter(DbgEvent e)
        {
            // Severity values not listed in this switch fall through and are not filtered out.
            switch (e.Severity)
            {
                case Severity.AT:
                    if (!this.ViewFilter.FilterAT)
                        return false;
                    break;
                case Severity.Critical:
                    if (!this.ViewFilter.FilterCritical)
                        return false;
                    break;
                case Severity.Error:
                    if (!this.ViewFilter.FilterError)
                        return false;
                    break;
                case Severity.Info:
                    if (!this.ViewFilter.FilterInfo)
                        return false;
                    break;
                case Severity.Memory:
                    if (!this.ViewFilter.FilterMemory)
                        return false;
                    break;
                case Severity.Verbose:
                    if (!this.ViewFilter.FilterVerbose)
                        return false;
                    break;
                case Severity.Warning:
                    if (!this.ViewFilter.FilterWarning)
                        return false;
                    break;
            }

            // Each block has its own switch on the filter component; a block value not listed here
            // passes.
            switch (e.Block)
            {
                case Block.Global:
                    if (!this.ViewFilter.FilterGlobal)
                        return false;
                    break;
                case Block.Transport:
                    if (!this.ViewFilter.FilterTransport)
                        return false;
                    break;
                case Block.Core:
                if (!this.ViewFilter.FilterCore)
                    return false;
                break;
                case Block.CoreApp:
                    if (!this.ViewFilter.FilterCoreApp)
                        return false;
                    break;
                case Block.CoreCmd:
                    if (!this.ViewFilter.FilterCoreCmd)
                        return false;
                    break;
                case Block.CoreAddon:
                    if (!this.ViewFilter.FilterCoreAddon)
                        return false;
                    break;
                case Block.API:
                    if (!this.ViewFilter.FilterAPI)
                        return false;
                    break;
                case Block.Logic:
                    if (!this.ViewFilter.FilterLogic)
                        return false;
                    break;
                case Block.GUI:
                    if (!this.ViewFilter.FilterGUI)
                        return false;
                    break;
                case Block.FW_Updater:
                    if (!this.ViewFilter.FilterFwUpdater)
                        return false;
                    break;
                case Block.FW_Acc:
                    if (!this.ViewFilter.FilterFwAcc)
                        return false;
                    break;
                case Block.FW_App:
                    if (!this.ViewFilter.FilterFwApp)
                        return false;
                    break;
                case Block.Custom:
                    if (!this.ViewFilter.FilterCustom)
                        return false;
                    break;
                case Block.NAT_API:
                    if (!this.ViewFilter.FilterCppApi)
                        return false;
                    break;
                case Block.C_SHARP_DEVICE:
                    if (!this.ViewFilter.FilterDotNetDevice)
                        return false;
                    break;
                case Block.C_SHARP_FRAMEWORK:
                    if (!this.ViewFilter.FilterDotNetFramework)
                        return false;
                    break;
                case Block.C_SHARP_LOGIC:
                    if (!this.ViewFilter.FilterDotNetLogic)
                        return false;
                    break;
                case Block.C_SHARP_PRESENTATION:
                    if (!this.ViewFilter.FilterDotNetPresentation)
                        return false;
                    break;
            }

            // An empty or null thread filter disables this check; otherwise the thread ID must
            // start with it, case-sensitively.
            if (ViewFilter.FilterThread != null
                && !ViewFilter.FilterThread.Equals(string.Empty)
                && !e.ThreadID.StartsWith(ViewFilter.FilterThread))
            {
                return false;
            }

            // An empty or null function filter disables this check; otherwise the function name
            // must contain it, case-sensitively.
            if (ViewFilter.FilterFunction != null
                && !ViewFilter.FilterFunction.Equals(string.Empty)
                && !e.Function.Contains(ViewFilter.FilterFunction))
            {
                return false;
            }

                       
            // With no text query the event passes once severity, block, thread and function checks
            // have passed.
            if(ViewFilter.FilterText == null || ViewFilter.FilterText.Equals(string.Empty))
            {
                return true;
            }

            
            // '&' separates groups that must all match, and '|' separates alternatives within a
            // group of which at least one must match. With "error | warn & !timeout" the text must
            // contain "error" or "warn" and must not contain "timeout".
            string[] ands = ViewFilter.FilterText.Split('&');
            bool filter = true;
            foreach(string and in ands)
            {
                bool inFilterOr = false;

                string[] ors = and.Split('|');
                foreach(string or in ors)
                {
                    // Terms are trimmed, so spaces around the operators are ignored.
                    string minasString = or.Trim();

                    // A leading '!' negates the term: it matches when the rest of the term does
                    // not occur in the text.
                    if(minasString.StartsWith("!"))
                    {
                        // Comparison ignores case under the current culture. A lone "!" leaves an
                        // empty term, which IndexOf finds at position 0, so it never matches.
                        if(0 > e.Text.IndexOf(minasString.Substring(1, minasString.Length - 1), StringComparison.CurrentCultureIgnoreCase))
                        {
                            inFilterOr = true;
                        }
                    }
                    else
                    {
                        // An empty term, as in "a||b", is found at position 0 and so matches every
                        // text.
                        if (0 <= e.Text.IndexOf(minasString, StringComparison.CurrentCultureIgnoreCase))
                        {
                            inFilterOr = true;
                        }
                    }
                }

                // The first group with no matching alternative rejects the event without checking
                // the remaining groups.
                if(!inFilterOr)
                {
                    filter = false;
                    break;
                }
            }

            return filter;
        }

        #region Print Function

        /// <summary>Handles a execute comment pointed to me</summary>
        /// <param name="message">Comment</param>
        protected override void HandleCommandExecute(string message)
        {
            // Only ClearLiveSession is handled; any other command is ignored.
            switch (message)
            {
                case Comment.ClearLiveSession:
                    Clear();
                    break;
            }
        }

        /// <summary>Returns true if this instance can execute a given comment</summary>
        protected override bool mCanExecute { get { return true; } }
        #endregion

        /// <summary>Updates the filter</summary>
        public void UpdateFilter()
        {
            // Where is lazy, so IsInFilter runs only when ToList enumerates inside the lock,
            // giving a consistent snapshot of the full log.
            var filteredLog = Logg.Where(e => this.IsInFilter(e));
            List<DbgEvent> inFilter;
            lock (Logg) inFilter = filteredLog.ToList();

            // The main-thread callback replaces the whole filtered view with the snapshot.
            Calvalin.Mbm.MbmFramework.Thread.ExecuteOnMainThread(() =>
                {
                    FilterLogg.Clear();
                    inFilter.ForEach(d => { this.FilterLogg.Add(d); });                    
                });
            
            // "FilterUpdated" is raised right after the rebuild is handed to ExecuteOnMainThread.
            FireModelEvent("FilterUpdated");
        }

        /// <summary>Dispose the compoent component for save shutdown (memory etc)</summary>
        public override void Dispose()
        {
            // Only the filter component is disposed; the stored events are left as they are.
            ViewFilter.Dispose();
        }
    }
}
