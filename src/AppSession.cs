/*
 * Holds the changeable state of one named session: its search inputs, page and scroll counters,
 * flags, settings object, and lists of targets, results, logs and ids. The constructor gives every
 * field a starting value and records LastUpdate in UTC. SetData later swaps in new result and log
 * lists and records the time again.
 */
using Obsalin.Utils;
using System;
using System.Collections.Generic;

namespace Obsalin
{
    public class AppSession
    {

        #region Properties
        public string Code { get; set; }

        public string Name { get; set; }

        public string LastProcess { get; set; }

        public string SearchKeyword { get; set; }
        public string City { get; set; }
        public string Url { get; set; }
        public string Phone { get; set; }
        public string Phone2 { get; set; }
        public string Category { get; set; }
        /// <summary>
        /// The constructor assigns these same values again, so a new session starts with
        /// TargetLimit 10, Page 1, ScrollKe 1, every flag false and every count 0.
        /// </summary>
        public int TargetLimit { get; set; } = 10;

        public bool IsDebug { get; set; } = false;
        public bool IsLoadImage { get; set; } = false;
        public int Page { get; set; } = 1;
        public int ScrollKe { get; set; } = 1;
        public bool IsProcessing { get; set; } = false;
        public bool IsStopScroll { get; set; } = false;
        public AppSettings Cfg { get; set; }
        public List<LeadTarget> Targets { get; set; }
        public List<Lead> Results { get; set; }
        public List<Log> Logs { get; set; }
        public List<string> ListIds { get; set; }
        public List<string> ListIdsStr { get; set; }
        public int JmlInsert { get; set; } = 0;
        public int JmlUpdate { get; set; } = 0;
        public int JmlIgnored { get; set; } = 0;
        /// <summary>
        /// Always UTC, because both writers use DateTime.UtcNow.
        /// </summary>
        public DateTime LastUpdate { get; set; }
        #endregion Properties

        /// <summary>
        /// City, Url, Phone and Phone2 are not assigned here, so they stay null. The other strings
        /// start as empty, and every list starts empty rather than null.
        /// </summary>
        public AppSession(string code, string name, AppSettings cfg)
        {
            Code        = code;
            Name        = name;
            LastProcess = "";
            SearchKeyword = "";
            Category = "";
            TargetLimit = 10;
            IsDebug     = false;
            IsLoadImage = false;
            Page        = 1;
            ScrollKe    = 1;
            IsProcessing = false;
            IsStopScroll = false;
            Cfg = cfg;
            Targets     = new List<LeadTarget>();
            Results     = new List<Lead>();
            Logs        = new List<Log>();
            ListIds     = new List<string>();
            ListIdsStr  = new List<string>();

            JmlInsert   = 0;
            JmlUpdate   = 0;
            JmlIgnored  = 0;
            LastUpdate  = DateTime.UtcNow;
        }

        /// <summary>
        /// Stores the caller's list references as given, so later changes to those lists show up in
        /// the session. Null arguments are kept as null. Counts and id lists are left unchanged.
        /// </summary>
        public void SetData(List<Lead> results, List<Log> logs)
        {
            Results     = results;
            Logs        = logs;
            LastUpdate  = DateTime.UtcNow;
        }
    }
}
