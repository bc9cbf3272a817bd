/*
 * Implements a log4net locking model that holds the file only while a single event is written.
 * OpenFile just records the append flag, encoding and name. AcquireLock opens the stream on
 * demand, creating the directory if needed. ReleaseLock closes the stream and clears it, so the
 * next AcquireLock opens the file again. The append flag is forced to true after the first open,
 * so only that first open can truncate.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Text;
using static log4net.Appender.FileAppender;

namespace TeltaNia.Common.Logging.CustomAppender
{
    [SuppressMessage("Style", "IDE0044:Add readonly modifier", Justification = "<Pending>")]
    public class FpMultifileMinimalLock : LockingModelBase
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string zFilename;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool zAppend;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Encoding zEncoding;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Stream zStream;

        /// <summary>
        /// The getter returns the appender's current File. The setter writes zFilename, which this
        /// getter does not read.
        /// </summary>
        public string Filename
        {
            [DebuggerStepThrough]
            get
            {
                return CurrentAppender.File;
            }
            [DebuggerStepThrough]
            set
            {
                zFilename = value;
            }
        }

        public bool Append
        {
            [DebuggerStepThrough]
            get
            {
                return zAppend;
            }
            [DebuggerStepThrough]
            set
            {
                zAppend = value;
            }
        }

        public Encoding Encoding
        {
            [DebuggerStepThrough]
            get
            {
                return zEncoding;
            }
            [DebuggerStepThrough]
            set
            {
                zEncoding = value;
            }
        }

        public Stream Stream
        {
            [DebuggerStepThrough]
            get
            {
                return zStream;
            }
            [DebuggerStepThrough]
            set
            {
                zStream = value;
            }
        }

        /// <summary>
        /// Opening is deferred to AcquireLock; nothing touches the disk here.
        /// </summary>
        public override void OpenFile(string filename, bool append, Encoding encoding)
        {
            Append = append;
            Encoding = encoding;
            Filename = filename;
        }

        public override void CloseFile()
        {
        }

        public override Stream AcquireLock()
        {
            if (Stream != null && !CurrentAppender.File.Equals(Filename))
                ReleaseLock();

            // A null Stream means no write is in progress, so the file is opened now.
            if (Stream == null)
            {
                try
                {
                    using (CurrentAppender.SecurityContext.Impersonate(this))
                    {
                        // The appender's current File is used, so a name change takes effect on
                        // the next open.
                        Filename = CurrentAppender.File;
                        var d = Path.GetDirectoryName(Filename);
                        if (!Directory.Exists(d))
                            Directory.CreateDirectory(d);
                        var mode = Append ? FileMode.Append : FileMode.Create;
                        Stream = new FileStream(Filename, mode, FileAccess.Write, FileShare.Read);
                        // Worked case: with append=false, the first event truncates the file and
                        // opens it, and Append then becomes true. Each later event after
                        // ReleaseLock opens in Append mode and adds to the file.
                        Append = true;
                    }
                }
                catch (Exception ex)
                {
                    // On failure Stream stays null and the method returns null after reporting the
                    // error.
                    CurrentAppender.ErrorHandler.Error("Unable to acquire lock on file " + Filename + ". " + ex.Message);
                }
            }

            return Stream;
        }

        /// <summary>
        /// This expects a stream opened by a successful AcquireLock. Clearing it makes the next
        /// AcquireLock reopen the file.
        /// </summary>
        public override void ReleaseLock()
        {
            using (CurrentAppender.SecurityContext.Impersonate(this))
            {
                Stream.Close();
                Stream = null;
            }
        }

        public override void OnClose()
        {
        }

        public override void ActivateOptions()
        {
        }
    }
}
