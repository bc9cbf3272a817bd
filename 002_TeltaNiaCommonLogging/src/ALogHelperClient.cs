using System;
using System.Threading;
using System.Web;
using System.Web.SessionState;

namespace TeltaNia.Common.Logging
{     
    /// <summary>
    /// Holds per-session log counters and names in the given HttpSessionState and mirrors each one
    /// into log4net thread context properties, so every log line carries them. With a null session,
    /// reads return defaults and setters only update the thread context.
    /// </summary>
    public class ALogHelperClient    
    {        
        // Put the mapping in a string        
        private const string Map = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";

        /// <summary>        
        /// Zerlegt einen Index in die Element eines Mapping-Strings        
        /// </summary>        
        /// <param name="_Index">Index, muss zwischen 0 und 35 liegen</param>        
        /// <returns>Mapping-String</returns>        
        public static string MapIndexToChar(int _Index)        
        {           
           // Any index outside 0..35 yields "#" instead of throwing. For example, 10 gives "A", 35
           // gives "Z", and 36 or -1 gives "#".
           string retval = "#";           
           if ((_Index >= 0) && (_Index < Map.Length))
            {             
               retval = Map.Substring(_Index, 1);          
           }           
           return retval;        
        }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private HttpSessionState zSession;

        /// <summary>
        /// A static logger, so the first use of this type triggers DalneNorConfigureLogger through
        /// ALogManager.GetLogger.
        /// </summary>
        private static readonly IALog Logger = ALogManager.GetLogger(
            typeof(ALogHelperClient));

        private const string LogReferenceRenewKey = "MustResetCountersPersistent";

        /// <summary>        
        /// Sets/gets the global log reference in the session.
        /// </summary>   
        public string ThreadNamePersistent
        {
            get
            {
                // Returns null when the session entry is missing or not a string, and empty only
                // without a session. Callers test with IsNullOrEmpty for that reason.
                string ThreadName = string.Empty;
                if (Session != null)
                {
                    ThreadName = Session["GlobalLogReference"] as string;
                }

                return ThreadName;
            }
            set
            {
                if (Session != null)
                {
                    Session["GlobalLogReference"] = value;
                }

                // The thread context is updated even without a session, so the current thread
                // still logs the value.
                log4net.ThreadContext.Properties["GlobalLogReference"] = value;
            }
        }

        internal const string BackendCallCountKey = "BackendCallCount";

        /// <summary>
        /// Sets/gets the trackname in the session. This is the web application job track.
        /// A web application job will be identified by the trackname and all its async
        /// calls identified by pagename and all calls to server via web services 
        /// as BackendCallCountPersistent.
        /// </summary>
        public string TrackNamePersistent
        {
            get
            {
                string trackName = "Undef";
                if (Session != null)
                {
                    // "Undef" covers both a missing key and a non-string value.
                    trackName = Session["TrackName"] as string ?? "Undef";
                }

                return trackName;
            }
            set
            {
                if (Session != null)
                {
                    Session["TrackName"] = value;
                    // A new track starts with an empty page name and flags the counters for reset
                    // on the next UpdateLogger call.
                    PageNamePersistent = "";
                    MustResetCountersPersistent = true;
                }

                log4net.ThreadContext.Properties["TrackName"] = value;
            }
        }

        /// <summary>
        /// Sets/gets the current pagename in the session.
        /// </summary>
        public string PageNamePersistent
        {
            get
            {
                string pageName = "Undef";
                if (Session != null)
                {
                    pageName = Session["PageName"] as string ?? "Undef";
                }

                return pageName;
            }
            set
            {
                if (Session != null)
                {
                    Session["PageName"] = value;
                }

                log4net.ThreadContext.Properties["PageName"] = value;
            }
        }

        /// <summary>        
        /// Sets/gets the web event counter in the session.
        /// </summary>        
        public int? LogReferenceSub
        {
            get
            {
                int? i = null;
                if (Session != null)
                {
                    // This cast throws InvalidCastException if the entry holds a non-int value. A
                    // missing entry yields null.
                    i = (int?)Session["WebEventCount"];
                }
                return i;
            }
            set
            {
                if (Session != null)
                {
                    Session["WebEventCount"] = value;
                }

                // Null is logged as 0, so the log column is never empty.
                log4net.ThreadContext.Properties["WebEventCount"] =
                    value.HasValue ? value.Value : 0;
            }
        }

        /// <summary>
        /// Sets/gets the number of webapplication events after start of wep application.
        /// </summary>
        public int? WebRequestCountPersistent
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                int? webRequestCount = null;
                if (Session != null)
                {
                    webRequestCount = (int?)Session["WebRequestCount"];
                }

                return webRequestCount;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                if (Session != null)
                {
                    Session["WebRequestCount"] = value;
                }

                log4net.ThreadContext.Properties["WebRequestCount"] =
                    value.HasValue ? value.Value : 0;
            }
        }

        /// <summary>        
        /// Initializes the instance.        
        /// </summary>        
        public ALogHelperClient(
            System.Web.SessionState.HttpSessionState _Session)
        {
            Session = _Session;
        }

        /// <summary>
        /// calls TrackNamePersistent setter.
        /// </summary>
        public void SetTrackName(Enum _Value)
        {
            // The "G" format gives the enum member name, or a comma-separated list of names for
            // flag combinations.
            TrackNamePersistent = _Value.ToString("G");
        }

        /// <summary>
        /// Copies the session values into the log4net thread context properties.
        /// </summary>
        private void UpdateLog4NetThreadContextProperties()
        {
            log4net.ThreadContext.Properties["WebEventCount"] =
                LogReferenceSub.HasValue ? LogReferenceSub.Value : 0;

            log4net.ThreadContext.Properties["TrackName"] = TrackNamePersistent;

            log4net.ThreadContext.Properties["PageName"] = PageNamePersistent;

            log4net.ThreadContext.Properties["WebRequestCount"] =
                WebRequestCountPersistent.HasValue ? WebRequestCountPersistent.Value : 0;
        }

        /// <summary>
        /// Call once per request. Every call starts a request, also on a pooled thread that an
        /// earlier request has named already: a thread name is set only once, so the session's log
        /// reference is carried in the thread context, which GetLogReference reads first.
        /// </summary>
        public void UpdateLogger()
        {
            // Backend calls and web events are counted per request, so they restart at 1.
            BackendCallCountPersistent = 1;
            LogReferenceSub = 1;

            //if it runs the first time execute this
            if (string.IsNullOrEmpty(ThreadNamePersistent) 
                || MustResetCountersPersistent)
            {
                // This is a first request for the session, or a new track was set. It starts a
                // fresh log reference and request count, not one an earlier request left on the thread.
                WebRequestCountPersistent = 1;
                log4net.ThreadContext.Properties["GlobalLogReference"] = "";
                // The flag must be cleared only after the new reference is stored, otherwise
                // the next request would reset again.
                ThreadNamePersistent = Logger.GetLogReference();

                MustResetCountersPersistent = false;
            }
            else
            //not first time execute this
            {
                // to access the same file as in the previous runs
                if (string.IsNullOrEmpty(Thread.CurrentThread.Name))
                {
                    Thread.CurrentThread.Name = ThreadNamePersistent;
                }
                log4net.ThreadContext.Properties["GlobalLogReference"] = ThreadNamePersistent;

                //increment by the number of web application events after start of this website.
                WebRequestCountPersistent =
                    WebRequestCountPersistent + 1;
            }

            //always use the aggregate log handler of the current request to clean up when the 
            //thread deletes it.
            AggregateLogHandler.Instance = null;

            // Runs on every call, including repeat calls on an already named thread.
            UpdateLog4NetThreadContextProperties();            
        }

        /// <summary>
        /// Sets/gets the http session state reference.
        /// </summary>
        public HttpSessionState Session
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return zSession; }
            [System.Diagnostics.DebuggerStepThrough]
            set { zSession = value; }
        }

        /// <summary>
        /// Sets/gets a flag identifying whether ThreadName and WebRequestCount need to be
        /// initialized.
        /// </summary>
        public bool MustResetCountersPersistent
        {
            get
            {
                bool mustResetCountersPersistent = false;
                if (Session != null)
                {
                    // A missing entry reads as false. A non-bool value would throw on the cast.
                    mustResetCountersPersistent = 
                        (bool?)Session[LogReferenceRenewKey] ?? false;;
                }

                return mustResetCountersPersistent;
            }
            set
            {
                if (Session != null)
                {
                    Session[LogReferenceRenewKey] = value;
                }
            }
        }

        /// <summary>
        /// Sets/gets the webservice call counter.
        /// </summary>
        public int? BackendCallCountPersistent
        {
            get
            {
                int? i = null;
                if (Session != null)
                {
                    i = (int?)Session[BackendCallCountKey];
                }
                return i;
            }
            set
            {
                if (Session != null)
                {
                    Session[BackendCallCountKey] = value;
                }

                // Null is logged as 0, as with the other counters.
                log4net.ThreadContext.Properties[BackendCallCountKey] =
                    value.HasValue ? value.Value : 0;
            }
        }
    }
}
