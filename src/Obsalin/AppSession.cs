/*
 * Holds the mutable state of one run as plain properties over private fields, with no validation
 * or locking. The constructor fills every member with a starting value: empty strings, a target
 * limit of 60, page and scroll counters at 1, processing on, scrolling allowed, empty lists and
 * zero counters. SetData then swaps the result and log lists in one call and restamps LastUpdate.
 * The counters, ID lists and targets change only through their own setters.
 */
using System;

namespace Obsalin
{
    public class AppSession
    {
        /// <summary>
        /// The Never state hides each backing field from the debugger's variable windows, so every
        /// value appears there once, under its property.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _code;
        public string Code { get => _code; set => _code = value; }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _name;
        public string Name { get => _name; set => _name = value; }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _lastProcess;
        public string LastProcess { get => _lastProcess; set => _lastProcess = value; }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _searchKeyword;
        public string SearchKeyword { get => _searchKeyword; set => _searchKeyword = value; }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _category;
        public string Category { get => _category; set => _category = value; }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private int _targetLimit;
        /// <summary>
        /// The constructor sets this to 60. No code here compares it with the count of Targets or
        /// Results.
        /// </summary>
        public int TargetLimit { get => _targetLimit; set => _targetLimit = value; }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool _isDebug;
        public bool IsDebug { get => _isDebug; set => _isDebug = value; }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool _isLoadImage;
        public bool IsLoadImage { get => _isLoadImage; set => _isLoadImage = value; }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private int _page;
        /// <summary>
        /// Starts at 1, so the first page is page 1 and not 0.
        /// </summary>
        public int Page { get => _page; set => _page = value; }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private int _scrollKe;
        /// <summary>
        /// Starts at 1 like Page. Nothing here resets it when Page changes, so that is up to the
        /// code that moves between pages.
        /// </summary>
        public int ScrollKe { get => _scrollKe; set => _scrollKe = value; }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool _isProcessing;
        /// <summary>
        /// True from construction, so a new session already counts as processing before any work is
        /// done.
        /// </summary>
        public bool IsProcessing { get => _isProcessing; set => _isProcessing = value; }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool _isStopScroll;
        public bool IsStopScroll { get => _isStopScroll; set => _isStopScroll = value; }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private AppSettings _cfg;
        /// <summary>
        /// Stored as passed in the constructor. A null settings object is accepted without a check.
        /// </summary>
        public AppSettings Cfg { get => _cfg; set => _cfg = value; }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Collections.Generic.List<LeadTarget> _targets;
        public System.Collections.Generic.List<LeadTarget> Targets { get => _targets; set => _targets = value; }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Collections.Generic.List<Lead> _results;
        /// <summary>
        /// SetData assigns the caller's list reference to this property. Later changes to that list
        /// therefore show up here too.
        /// </summary>
        public System.Collections.Generic.List<Lead> Results { get => _results; set => _results = value; }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Collections.Generic.List<Log> _logs;
        /// <summary>
        /// Replaced together with Results by SetData, which also moves LastUpdate forward.
        /// </summary>
        public System.Collections.Generic.List<Log> Logs { get => _logs; set => _logs = value; }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Collections.Generic.List<string> _listIds;
        /// <summary>
        /// Both ID lists start empty and separate. No code here keeps their contents or lengths in
        /// step.
        /// </summary>
        public System.Collections.Generic.List<string> ListIds { get => _listIds; set => _listIds = value; }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Collections.Generic.List<string> _listIdsStr;
        public System.Collections.Generic.List<string> ListIdsStr { get => _listIdsStr; set => _listIdsStr = value; }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private int _jmlInsert;
        /// <summary>
        /// The insert, update and ignored counters start at 0. They have only plain setters, so
        /// callers must read, add and write back to count.
        /// </summary>
        public int JmlInsert { get => _jmlInsert; set => _jmlInsert = value; }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private int _jmlUpdate;
        public int JmlUpdate { get => _jmlUpdate; set => _jmlUpdate = value; }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private int _jmlIgnored;
        public int JmlIgnored { get => _jmlIgnored; set => _jmlIgnored = value; }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private DateTime _lastUpdate;
        /// <summary>
        /// Always a UTC time. It is set only in the constructor and in SetData, so changes made
        /// through other setters leave it unchanged.
        /// </summary>
        public DateTime LastUpdate { get => _lastUpdate; set => _lastUpdate = value; }
        public AppSession(string code, string name, AppSettings cfg)
        {
            Code = code;
            Name = name;
            LastProcess = "";
            SearchKeyword = "";
            Category = "";
            TargetLimit = 60;
            IsDebug = false;
            IsLoadImage = true;
            Page = 1;
            ScrollKe = 1;
            IsProcessing = true;
            IsStopScroll = false;
            Cfg = cfg;
            Targets = new System.Collections.Generic.List<LeadTarget>();
            Results = new System.Collections.Generic.List<Lead>();
            Logs = new System.Collections.Generic.List<Log>();
            ListIds = new System.Collections.Generic.List<string>();
            // Every list is created here, so a new session never exposes a null collection unless
            // a setter is later given null.
            ListIdsStr = new System.Collections.Generic.List<string>();
            JmlInsert = 0;
            JmlUpdate = 0;
            JmlIgnored = 0;
            // UTC is used here, so comparisons stay correct across local clock or time zone
            // changes.
            LastUpdate = DateTime.UtcNow;
        }
        /// <summary>
        /// Replaces both lists at once and marks the session as updated. Passing null for either
        /// list stores null without a check.
        /// </summary>
        public void SetData(System.Collections.Generic.List<Lead> results, System.Collections.Generic.List<Log> logs)
        {
            Results = results;
            Logs = logs;
            LastUpdate = DateTime.UtcNow;
        }
    }
}
