/*
 * Renders an exception for log4net as labelled text lines, then repeats this for each inner
 * exception, outermost first. RenderObject stores the target writer in a field that every helper
 * writes to. Each exception gets its common fields, extra fields when it is a DalneNorException,
 * its Data entries, and then its stack trace. A non-exception object produces no output.
 */
using log4net.ObjectRenderer;
using System;
using System.Diagnostics;
using System.IO;
using TeltaNia.Common.Exceptions;
using TeltaNia.Common.Util;
using static System.Environment;

namespace TeltaNia.Common.Logging.CustomRenderer
{
    public class FpExceptionRenderer : IObjectRenderer
    {
        /// <summary>
        /// Set at the start of each RenderObject call and read by all helper methods.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private TextWriter zWriter;

        public void RenderObject(RendererMap _RendererMap, object _Obj, TextWriter _Writer)
        {
            Writer = _Writer;
            // A non-Exception object casts to null, so the loop does not run and nothing is
            // written.
            var ex = _Obj as Exception;
            while (ex != null)
            {
                RenderException(ex);
                ex = ex.InnerException;
            }
        }

        /// <summary>
        /// The label is dot-padded to 20 characters. For example, "Type" with System.IO.IOException
        /// gives "/Type................: 'System.IO.IOException'". A null value writes only
        /// "/Label....:", which serves as a section header.
        /// </summary>
        private void WriteLine(string _Label, object _Value)
        {
            string l;

            if (_Value != null)
                l = string.Format("/{0}: '{1}'", _Label.PadRight(20, '.'), _Value);
            else
                l = string.Format("/{0}:", _Label.PadRight(20, '.'));

            Writer.WriteLine(l);
        }

        private void RenderStackTrace(Exception _Ex)
        {
            var s = _Ex.StackTrace;
            if (!StringUtil.IsValid(s))
                return;
            WriteLine("StackTrace", null);
            // Splitting on all three separators with empty entries removed handles CRLF, LF or CR
            // line endings alike.
            var arr = new[]
            {
                NewLine,
                "\r",
                "\n"
            };
            foreach (var item in s.Split(arr, StringSplitOptions.RemoveEmptyEntries))
            {
                var i = item.IndexOf(" in ", StringComparison.InvariantCultureIgnoreCase);
                if (i > 0)
                {
                    var word = item.Substring(0, i);
                    var newLine = item.Substring(i);
                    Writer.WriteLine(word);
                    Writer.WriteLine("     {0}", newLine);
                }
                else
                {
                    Writer.WriteLine(item);
                }
            }
        }

        private void RenderExceptionData(Exception _Ex)
        {
            var dc = _Ex.Data.Count;
            if (dc <= 0)
                return;
            WriteLine("Data", null);
            // The key width starts at 15 and grows to the longest key. With keys "Id" and
            // "CorrelationIdentifier", both are padded to 21 characters so the values line up.
            var max = 15;

            foreach (System.Collections.DictionaryEntry item in _Ex.Data)
                max = Math.Max(max, item.Key.ToString().Length);

            foreach (System.Collections.DictionaryEntry item in _Ex.Data)
            {
                // Values are formatted by ToStringSupport rather than by their own ToString.
                var valueStr = new ToStringSupport().ToString(item.Value);
                Writer.WriteLine("     {0}: '{1}'", item.Key.ToString().PadRight(max, '.'), valueStr);
            }
        }

        private void RenderException(Exception _Ex)
        {
            WriteLine("Type", _Ex.GetType().FullName);
            WriteLine("Message", _Ex.Message);
            WriteLine("Source", _Ex.Source);
            WriteLine("TargetSite", _Ex.TargetSite);
            // Only DalneNorException carries the extra code and message fields; other exceptions
            // show just the common ones.
            var fp = _Ex as DalneNorException;
            if (fp != null)
            {
                WriteLine("ContactAdministrator", fp.ContactAdministrator());
                WriteLine("InternalCode", fp.InternalCode());
                WriteLine("InternalMessage", fp.InternalMessage());
                WriteLine("ExernalCode", fp.ExernalCode());
                WriteLine("ExternalMessage", fp.ExternalMessage());
                WriteLine("OperationStatus", fp.OperationStatus);
            }

            // Data and the stack trace come after the fields, so each exception block reads
            // header, details, then location.
            RenderExceptionData(_Ex);

            RenderStackTrace(_Ex);
        }

        private TextWriter Writer
        {
            [DebuggerStepThrough]
            get
            {
                return zWriter;
            }
            [DebuggerStepThrough]
            set
            {
                zWriter = value;
            }
        }
    }
}
