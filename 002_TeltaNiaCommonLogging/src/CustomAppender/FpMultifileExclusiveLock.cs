/*
 * Implements a log4net locking model that keeps one write stream open across logging calls instead
 * of reopening per event. OpenFile records the file name, append flag and encoding, then opens the
 * stream. AcquireLock hands back that same stream until the appender's File property names a
 * different file; at that point it closes the stream and reopens under the new name in append
 * mode. ReleaseLock does nothing, so the file stays held between events.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Text;
using static log4net.Appender.FileAppender;

namespace TeltaNia.Common.Logging.CustomAppender
{
    [SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "<Pending>")]
    [SuppressMessage("Style", "IDE0044:Add readonly modifier", Justification = "<Pending>")]
    public class FpMultifileExclusiveLock : LockingModelBase
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string zCurrentFilename;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool zCurrentAppendOption;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Encoding zCurrentEncoding;

        /// <summary>
        /// The single open stream. It is set by OpenFile and returned by every AcquireLock until
        /// the file name changes.
        /// </summary>
        private Stream m_stream;

        protected string CurrentFilename
        {
            [DebuggerStepThrough]
            get
            {
                return zCurrentFilename;
            }
            [DebuggerStepThrough]
            set
            {
                zCurrentFilename = value;
            }
        }

        protected bool CurrentAppendOption
        {
            [DebuggerStepThrough]
            get
            {
                return zCurrentAppendOption;
            }
            [DebuggerStepThrough]
            set
            {
                zCurrentAppendOption = value;
            }
        }

        protected Encoding CurrentEncoding
        {
            [DebuggerStepThrough]
            get
            {
                return zCurrentEncoding;
            }
            [DebuggerStepThrough]
            set
            {
                zCurrentEncoding = value;
            }
        }

        /// <summary>
        /// Settings are stored before the open is attempted, so AcquireLock can later reopen with
        /// the same encoding even if this open failed.
        /// </summary>
        public override void OpenFile(string filename, bool append, Encoding encoding)
        {
            CurrentFilename = filename;
            CurrentAppendOption = append;
            CurrentEncoding = encoding;
            try
            {
                using (CurrentAppender.SecurityContext.Impersonate(this))
                {
                    var d = Path.GetDirectoryName(filename);
                    // FileStream would throw if the directory were missing, so it is created
                    // first.
                    if (!Directory.Exists(d))
                        Directory.CreateDirectory(d);
                    // For example, append=false truncates an existing file, while append=true
                    // keeps its content and writes after it.
                    var mode = append ? FileMode.Append : FileMode.Create;
                    // FileShare.Read lets other processes read the log while it is open, but
                    // refuses other writers.
                    m_stream = new FileStream(filename, mode, FileAccess.Write, FileShare.Read);
                }
            }
            catch (Exception ex)
            {
                // Failures are reported through the appender's error handler and not rethrown.
                CurrentAppender.ErrorHandler.Error("Unable to acquire lock on file " + filename + ". " + ex.Message);
            }
        }

        public override void CloseFile()
        {
            using (CurrentAppender.SecurityContext.Impersonate(this))
            {
                m_stream?.Close();
            }
        }

        public override Stream AcquireLock()
        {
            // string.Equals is ordinal, so a name that differs only in case also triggers a
            // reopen.
            if (CurrentAppender.File.Equals(CurrentFilename))
                return m_stream;
            CloseFile();
            var b = CurrentAppendOption;
            // The reopen always appends, so lines already in the file under the new name are kept;
            // the first append flag is restored afterwards.
            OpenFile(CurrentAppender.File, true, CurrentEncoding);
            CurrentAppendOption = b;
            return m_stream;
        }

        /// <summary>
        /// Nothing is closed here, which is what keeps the file locked between events.
        /// </summary>
        public override void ReleaseLock()
        {
        }

        public override void OnClose()
        {
        }

        public override void ActivateOptions()
        {
        }
    }
}
