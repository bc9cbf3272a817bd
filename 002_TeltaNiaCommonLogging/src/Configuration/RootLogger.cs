/*
 * Edits the root logger element of a log4net configuration, found at log4net/root, and exposes its
 * defaultLevel setting through the inherited attribute helpers. Read builds an instance for that
 * node, and GetRootLoggerNode is also used by AppenderAPI to add and remove appender-ref entries.
 */
using System.Xml;
using TeltaNia.Common.Exceptions;

namespace TeltaNia.Common.Logging.Configuration
{
    public class RootLogger : LoggerAPI
    {
        private static readonly AttributeKey Key_DefaultLevel = new AttributeKey("defaultLevel", "value");

        public Level RootDefaultLogLevel
        {
            get
            {
                Level retVal = null;
                TeltaNia.Common.Logging.Level.TryParse(GetAppenderAttribute(Key_DefaultLevel), out retVal);

                return retVal;
            }
            set
            {
                if (value != null)
                {
                    XmlNodeList siblings = CurrentLogger.SelectNodes("level");
                    // Existing level children are passed as siblings so a new defaultLevel element
                    // is placed in name order relative to them.
                    SetAppenderAttribute(Key_DefaultLevel, value.SuperLevel.Name, true, siblings);
                }
                else
                {
                    // Null removes the defaultLevel element together with its leading whitespace.
                    SetAppenderAttribute(Key_DefaultLevel, null, true, null);
                }
            }
        }

        protected RootLogger(XmlDocument _Configuration)
            : base(_Configuration, GetRootLoggerNode(_Configuration))
        { }

        public static RootLogger Read(XmlDocument _Configuration)
        {
            return new RootLogger(_Configuration);
        }

        public static XmlNode GetRootLoggerNode(XmlDocument _Configuration)
        {
            XmlNode retVal = _Configuration.SelectSingleNode("log4net/root");
            DalneNorAssertException.Assert(retVal != null, "Missing Root Node");

            return retVal;
        }
    }
}
