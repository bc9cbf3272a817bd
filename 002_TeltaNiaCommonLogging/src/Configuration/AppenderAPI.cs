/*
 * Reads and edits one appender element of a log4net XML configuration held in an XmlDocument,
 * exposing its child settings as typed properties. Each property maps to an AttributeKey naming a
 * child element and the attribute holding its value, and goes through the inherited get and set
 * helpers that act on the current appender node. Static Read, Create and Delete locate appenders
 * by their name attribute under log4net/appender, and Create builds a new element and copies a
 * template's settings into it through the same setters. EnableAtRoot instead edits appender-ref
 * entries under the root logger node that RootLogger finds.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Xml;
using TeltaNia.Common.Exceptions;

namespace TeltaNia.Common.Logging.Configuration
{
    public class AppenderAPI : BaseAPI
    {
        /// <summary>
        /// Each key pairs an XPath relative to the appender node with the attribute read or
        /// written; Key_LockingModel keeps its value in a type attribute rather than a value
        /// attribute.
        /// </summary>
        private static readonly AttributeKey Key_AppendToFile = new AttributeKey("appendToFile", "value");
        private static readonly AttributeKey Key_CountDirection = new AttributeKey("countDirection", "value"); //value -1 decending, 1 ascending.
        private static readonly AttributeKey Key_DatePattern = new AttributeKey("datePattern", "value");
        private static readonly AttributeKey Key_FileName = new AttributeKey("file", "value");
        private static readonly AttributeKey Key_ImmediateFlush = new AttributeKey("immediateFlush", "value");
        private static readonly AttributeKey Key_Layout = new AttributeKey("layout/conversionPattern", "value");
        private static readonly AttributeKey Key_LockingModel = new AttributeKey("lockingModel", "type");
        private static readonly AttributeKey Key_MaximumFileSize = new AttributeKey("maximumFileSize", "value");
        private static readonly AttributeKey Key_MaxSizeRollBackups = new AttributeKey("maxSizeRollBackups", "value");
        private static readonly AttributeKey Key_RollingStyle = new AttributeKey("rollingStyle", "value");
        private static readonly AttributeKey Key_Threshold = new AttributeKey("threshold", "value");

        /// <summary>
        /// Accepted rollingStyle values; the setter matches input case-insensitively and stores the
        /// entry from this array, so "size" is written as "Size".
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static readonly string[] LegalRollingStyles = new[] { "Once", "Size", "Date", "Composite" };

        /// <summary>
        /// Alias for the inherited CurrentSection, the appender element that every property
        /// accessor here works on.
        /// </summary>
        private XmlNode CurrentAppender
        {
            get { return CurrentSection; }
            set { CurrentSection = value; }
        }

        public bool AppendToFile
        {
            get
            {
                // bool.TryParse overwrites this initial value, so a missing or unreadable
                // appendToFile value reads as false, not true.
                bool value = true;
                bool.TryParse(GetAppenderAttribute(Key_AppendToFile), out value);
                return value;
            }
            // Stored as "True" or "False"; the child list is passed so a missing element is
            // inserted in name order among the existing children.
            set { SetAppenderAttribute(Key_AppendToFile, value.ToString(), true, CurrentAppender.ChildNodes); }
        }

        public bool CountDirectionDown
        {
            get
            {
                string value = GetAppenderAttribute(Key_CountDirection);

                // int.TryParse sets temp to 0 when parsing fails, so a missing value gives 0 and
                // reads as not counting down; only negative numbers such as -1 read as down.
                int temp = -1;
                int.TryParse(value, out temp);
                return temp < 0;
            }
            set
            {
                // Writes -1 for down and 1 for up, matching the read rule that any negative number
                // means down.
                string sValue = "-1";
                if (value)
                {
                    sValue = "-1";
                }
                else
                {
                    sValue = "1";
                }
                SetAppenderAttribute(Key_CountDirection, sValue, true, CurrentAppender.ChildNodes);
            }
        }

        public string DatePattern
        {
            get { return GetAppenderAttribute(Key_DatePattern); }
            set { SetAppenderAttribute(Key_DatePattern, value, true, CurrentAppender.ChildNodes); }
        }

        public bool EnableAtRoot
        {
            // True when the ref attribute of an appender-ref under root equals this appender's
            // name exactly.
            get { return GetRootAppenderRefList(Configuration).Contains(Name); }
            set
            {
                // Adds a ref only when enabling and none exists yet, so enabling twice adds no
                // duplicate; disabling removes the first matching ref.
                if (value && (GetRootAppenderRefList(Configuration).Contains(Name) == false))
                {
                    XmlElement refElt = Configuration.CreateElement("appender-ref");
                    RootLogger.GetRootLoggerNode(Configuration).AppendChild(refElt);

                    XmlAttribute refAttr = Configuration.CreateAttribute("ref");
                    refElt.Attributes.Append(refAttr);
                    refAttr.Value = Name;
                }
                else if ((value == false) && (GetRootAppenderRefList(Configuration).Contains(Name)))
                {
                    // The appender name is placed into the XPath inside single quotes.
                    string findElt = string.Format("log4net/root/appender-ref[@ref='{0}']", Name);
                    XmlNode result = Configuration.SelectSingleNode(findElt);
                    if (result != null)
                    {
                        RootLogger.GetRootLoggerNode(Configuration).RemoveChild(result);
                    }
                }
            }
        }

        public string Filename
        {
            get { return GetAppenderAttribute(Key_FileName); }
            set { SetAppenderAttribute(Key_FileName, value, true, CurrentAppender.ChildNodes); }
        }

        public bool ImmediateFlush
        {
            get
            {
                // As with AppendToFile, TryParse overwrites the initial true, so a missing or
                // unreadable value reads as false.
                bool value = true;
                bool.TryParse(GetAppenderAttribute(Key_ImmediateFlush), out value);
                return value;
            }
            set { SetAppenderAttribute(Key_ImmediateFlush, value.ToString(), true, CurrentAppender.ChildNodes); }
        }

        public string Layout
        {
            get { return GetAppenderAttribute(Key_Layout); }
            set { SetAppenderAttribute(Key_Layout, value, true, CurrentAppender.ChildNodes); }
        }

        public bool LockingModeExclusive
        {
            get
            {
                // Only the ExclusiveLock type name, in any case, counts as exclusive; a missing
                // attribute or any other type reads as false.
                bool value = false;

                string temp = GetAppenderAttribute(Key_LockingModel);
                if ("log4net.Appender.FileAppender+ExclusiveLock".Equals(temp, StringComparison.InvariantCultureIgnoreCase))
                    value = true;

                return value;
            }
            set
            {
                if (value)
                {
                    // Setting false writes the MinimalLock type, so this setter writes one of the
                    // two full log4net type names.
                    SetAppenderAttribute(Key_LockingModel, "log4net.Appender.FileAppender+ExclusiveLock", true, CurrentAppender.ChildNodes);
                }
                else
                {
                    SetAppenderAttribute(Key_LockingModel, "log4net.Appender.FileAppender+MinimalLock", true, CurrentAppender.ChildNodes);
                }
            }
        }

        public string MaximumFileSize
        {
            get { return GetAppenderAttribute(Key_MaximumFileSize); }
            set { SetAppenderAttribute(Key_MaximumFileSize, value, true, CurrentAppender.ChildNodes); }
        }

        public uint MaxSizeRollBackups
        {
            get
            {
                // uint.TryParse overwrites the initial 1, so a missing, negative or unreadable
                // value reads as 0.
                uint value = 1;
                uint.TryParse(GetAppenderAttribute(Key_MaxSizeRollBackups), out value);
                return value;
            }
            set { SetAppenderAttribute(Key_MaxSizeRollBackups, value.ToString(), true, CurrentAppender.ChildNodes); }
        }

        public string RollingStyle
        {
            get
            {
                return GetAppenderAttribute(Key_RollingStyle);
            }
            set
            {
                bool legalValue = false;
                // Stops at the first case-insensitive match; when none matches nothing is written
                // and ArgumentException is thrown.
                foreach (string legalValueSting in LegalRollingStyles)
                {
                    if (legalValueSting.Equals(value, StringComparison.InvariantCultureIgnoreCase))
                    {
                        SetAppenderAttribute(Key_RollingStyle, legalValueSting, true, CurrentAppender.ChildNodes);
                        legalValue = true;
                        break;
                    }
                }

                if (!legalValue)
                    throw new ArgumentException(string.Format("Illegal value: '{0}'", value));
            }
        }

        public Level Threshold
        {
            get
            {
                string temp = GetAppenderAttribute(Key_Threshold);
                Level value = null;
                Level.TryParse(temp, out value);
                return value;
            }
            private set
            {
                SetAppenderAttribute(Key_Threshold, value.SuperLevel.Name, true, CurrentAppender.ChildNodes);
            }
        }

        /// <summary>
        /// Private, so instances come only from Read and Create, which first locate or build the
        /// appender node.
        /// </summary>
        private AppenderAPI(XmlDocument _Configuration, XmlNode _CurrentAppender)
            : base(_Configuration, _CurrentAppender)
        {}

        public static AppenderAPI Read(XmlDocument _Configuration, string _AppenderName)
        {
            // Selects the first log4net/appender whose name attribute equals the argument,
            // relative to the document node.
            string findNode = string.Format("log4net/appender[@name='{0}']", _AppenderName);

            XmlNode namedAppender = _Configuration.SelectSingleNode(findNode);
            if (namedAppender == null)
                throw new ArgumentOutOfRangeException("AppenderName", "Not found");

            return new AppenderAPI(_Configuration, namedAppender);
        }

        public static AppenderAPI Create(XmlDocument _Configuration, string _NewAppenderName, AppenderAPI _Template)
        {
            // Fails with ArgumentOutOfRangeException when the name is taken; otherwise the new
            // element goes after the last existing appender, before the first root element when
            // there are no appenders, or at the end of the document element when neither exists.
            string findNode = string.Format("log4net/appender[@name='{0}']", _NewAppenderName);

            XmlNode namedAppender = _Configuration.SelectSingleNode(findNode);
            if (namedAppender != null)
                throw new ArgumentOutOfRangeException("AppenderName", "Exists");


            XmlNodeList appenderNodes = _Configuration.SelectNodes("log4net/appender");
            XmlNode newAppender = _Configuration.CreateElement("appender");

            if (appenderNodes.Count > 0)
            {
                XmlNode lastAppender = appenderNodes[appenderNodes.Count-1];
                lastAppender.ParentNode.InsertAfter(newAppender, lastAppender);
            }
            else
            {
                XmlNodeList rootLoggerNodes = _Configuration.SelectNodes("log4net/root");
                if (rootLoggerNodes.Count > 0)
                {
                    rootLoggerNodes[0].ParentNode.InsertBefore(newAppender, rootLoggerNodes[0]);
                }
                else
                {
                    _Configuration.DocumentElement.AppendChild(newAppender);
                }
            }

            // The name attribute is set before the instance is built, since Name and every lookup
            // by name read it.
            XmlAttribute nameAttr = _Configuration.CreateAttribute("name");
            newAppender.Attributes.Append(nameAttr);
            nameAttr.Value = _NewAppenderName;

            AppenderAPI retVal = new AppenderAPI(_Configuration, newAppender);
            // CreateMode stays on while the template values are copied and is cleared before the
            // instance is returned.
            retVal.CreateMode = true;

            // Each copied value is read from the template, so a template missing one of these
            // child elements trips the missing-attribute assertion unless the template has
            // CreateMode set; DatePattern and Threshold are not copied.
            retVal.AppendToFile = _Template.AppendToFile;
            retVal.CountDirectionDown = _Template.CountDirectionDown;
            // Adds a root appender-ref for the new name when the template's own name is referenced
            // at root.
            retVal.EnableAtRoot = _Template.EnableAtRoot;
            retVal.Filename = _Template.Filename;
            retVal.ImmediateFlush = _Template.ImmediateFlush;
            retVal.Layout = _Template.Layout;
            retVal.LockingModeExclusive = _Template.LockingModeExclusive;
            retVal.MaximumFileSize = _Template.MaximumFileSize;
            retVal.MaxSizeRollBackups = _Template.MaxSizeRollBackups;
            retVal.RollingStyle = _Template.RollingStyle;

            retVal.CreateMode = false;

            return retVal;
        }
        
        public static void Delete(XmlDocument _Configuration, string _AppenderName)
        {
            // The assertion refuses when the configuration holds one appender or none; this count
            // check runs before the name lookup.
            DalneNorAssertException.Assert(GetAppenderNameList(_Configuration).Count > 1, "Cant delete the last Appender");

            string findNode = string.Format("log4net/appender[@name='{0}']", _AppenderName);

            XmlNode namedAppender = _Configuration.SelectSingleNode(findNode);
            if (namedAppender == null)
                throw new ArgumentOutOfRangeException("AppenderName", "Not found");

            // Only the appender element is removed; appender-ref entries under root are left as
            // they are.
            namedAppender.ParentNode.RemoveChild(namedAppender);
        }

        public static List<string> GetAppenderNameList(XmlDocument _Configuration)
        {
            List<string> retVal = new List<string>();

            // Names come back in document order, read directly from each appender's name
            // attribute.
            foreach (XmlNode item in _Configuration.SelectNodes("log4net/appender"))
            {
                retVal.Add(item.Attributes["name"].Value);
            }

            return retVal;
        }

        public static List<string> GetRootAppenderRefList(XmlDocument _Configuration)
        {
            string findRoot = "log4net/root/appender-ref";
            XmlNodeList refNodes = _Configuration.SelectNodes(findRoot);
            // Lists the ref value of each appender-ref under log4net/root in document order;
            // duplicates are kept.
            List<string> retVal = new List<string>(refNodes.Count);
            foreach (XmlNode item in refNodes)
            {
                retVal.Add(item.Attributes["ref"].Value);
            }

            return retVal;
        }
    }
}
