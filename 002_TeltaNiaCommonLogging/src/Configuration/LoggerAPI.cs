/*
 * Reads and edits logger elements under the log4net node of a configuration XmlDocument. The
 * static Read, Create and Delete methods locate a logger by an exact match on its name attribute
 * and wrap the node in a LoggerAPI. That wrapper's Level property reads and writes the value
 * attribute of a child level element. The node is held through BaseAPI's CurrentSection, and every
 * edit changes only the in-memory document; nothing here writes it to disk. Create places the new
 * node by comparing its name with existing names before setting its name and level.
 */
using System;
using System.Xml;
using System.Collections.Generic;

using TeltaNia.Common.Exceptions;
using TeltaNia.Common.Util;
using System.Linq;

namespace TeltaNia.Common.Logging.Configuration {
    public class LoggerAPI : BaseAPI {
        public Level Level {
            get {
                // Stays null when the level element or its value attribute is missing; otherwise
                // the result is whatever Level.TryParse yields.
                Level result = null;
                XmlNode levelNode = CurrentLogger.SelectSingleNode("level");
                if (levelNode != null) {
                    XmlAttribute valueAttribute = levelNode.Attributes["value"];
                    if (valueAttribute != null) {
                        Level.TryParse(valueAttribute.Value, out result);
                    }
                }
                return result;
            }
            set {
                XmlNode levelNode = CurrentLogger.SelectSingleNode("level");
                // A null level removes the whole level element. Any other level creates the
                // element and attribute if absent, then stores value.SuperLevel.Name rather than
                // the level's own name.
                if (value == null) {
                    // Delete Operation
                    if (levelNode != null) {
                        CurrentLogger.RemoveChild(levelNode);
                    }
                } else {
                    // Create or Update Operation
                    if (levelNode == null) {
                        levelNode = Configuration.CreateElement("level");
                        CurrentLogger.AppendChild(levelNode);
                    }
                    XmlAttribute valueAttribute = levelNode.Attributes["value"];
                    if (valueAttribute == null) {
                        valueAttribute = Configuration.CreateAttribute("value");
                        levelNode.Attributes.Append(valueAttribute);
                    }
                    valueAttribute.Value = value.SuperLevel.Name;
                }
            }
        }

        protected XmlNode CurrentLogger {
            get { return CurrentSection; }
            private set { CurrentSection = value; }
        }

        protected LoggerAPI(XmlDocument _Configuration, XmlNode _CurrentLogger) : base(_Configuration, _CurrentLogger) {
        }

        /// <summary>
        /// Compares names with ordinal equality, so case matters. The first match in document order
        /// wins, and loggers with no name attribute are skipped.
        /// </summary>
        private static XmlNode FindLogger(XmlDocument _Configuration, string _LoggerName) {
            foreach (XmlNode eachLoggerNode in _Configuration.SelectNodes("log4net/logger")) {
                XmlAttribute nameAttribute = eachLoggerNode.Attributes["name"];
                if (nameAttribute != null && nameAttribute.Value == _LoggerName) {
                    return eachLoggerNode;
                }
            }
            return null;
        }

        /// <summary>
        /// A missing logger raises ArgumentOutOfRangeException here, whereas FindLogger returns
        /// null.
        /// </summary>
        public static LoggerAPI Read(XmlDocument _Configuration, string _LoggerName) {
            XmlNode currentLogger = FindLogger(_Configuration, _LoggerName);
            if (currentLogger == null) {
                throw new ArgumentOutOfRangeException("LoggerName", "Not Found");
            }
            return new LoggerAPI(_Configuration, currentLogger);
        }

        public static LoggerAPI Create(XmlDocument _Configuration, string _NewLoggerName, Level _Level) {
            // The name must be valid and not already in use; a duplicate raises
            // ArgumentOutOfRangeException before the document is touched.
            DalneNorAssertException.Assert(StringUtil.IsValid(_NewLoggerName), "Missing NewLogggerName");
            if (FindLogger(_Configuration, _NewLoggerName) != null) {
                throw new ArgumentOutOfRangeException("_NewLoggerName", "Exists");
            }
            // Add Sorted By name '01', '05', '12'
            XmlNodeList possiblyCloseMatches = _Configuration.SelectNodes("log4net/logger");
            XmlNode newLoggerNode = _Configuration.CreateElement("logger");
            if (possiblyCloseMatches.Count > 0) {
                // At least one logger exists; Start with the first
                XmlNode leastClosetNameMatchSoFar = possiblyCloseMatches[0];
                bool useInsertAfter = true;
                // The new name is compared with the node held from the previous step, and
                // CompareTo uses culture-sensitive ordering. If the name is greater than the first
                // logger's name, the loop stops at once and the node goes before that first
                // logger. Otherwise the held node advances and the new node goes after the last
                // one reached. A logger without a name attribute makes the comparison throw.
                foreach (XmlNode eachPossiblyClosestMatch in possiblyCloseMatches) {
                    // Check if the new name should be placed BEFORE the existing node
                    XmlAttribute nameAttribute = leastClosetNameMatchSoFar.Attributes["name"];
                    if (_NewLoggerName.CompareTo(nameAttribute.Value) > 0) {
                        break;
                    }
                    useInsertAfter = false;
                    leastClosetNameMatchSoFar = eachPossiblyClosestMatch;
                }
                if (useInsertAfter) {
                    leastClosetNameMatchSoFar.ParentNode.InsertBefore(newLoggerNode, leastClosetNameMatchSoFar);
                } else {
                    leastClosetNameMatchSoFar.ParentNode.InsertAfter(newLoggerNode, leastClosetNameMatchSoFar);
                }
            } else {
                // No configured loggers; Add First
                XmlNode log4netNode = _Configuration.SelectSingleNode("log4net");
                if (log4netNode != null) {
                    log4netNode.AppendChild(newLoggerNode);
                } else {
                    // With no log4net element, the logger becomes a direct child of the document;
                    // if the document already has a root element, this AppendChild throws.
                    _Configuration.AppendChild(newLoggerNode);
                }
            }
            {
                // The name is set before the wrapper is built, and Level is set last; a null
                // _Level simply leaves no level element.
                XmlAttribute nameAttribute = _Configuration.CreateAttribute("name");
                newLoggerNode.Attributes.Append(nameAttribute);
                nameAttribute.Value = _NewLoggerName;

                LoggerAPI result = new LoggerAPI(_Configuration, newLoggerNode);
                // Set The User's Value
                result.Level = _Level;

                return result;
            }
        }

        public static void Delete(LoggerAPI _Logger) {
            // Falls back to the document as parent, which matches a logger that Create appended
            // directly to the document.
            XmlNode parentNode = _Logger.CurrentLogger.ParentNode ?? _Logger.Configuration;
            parentNode.RemoveChild(_Logger.CurrentLogger);
            // After this, any Level access on the same wrapper throws, because CurrentLogger is
            // null.
            _Logger.CurrentLogger = null; // release
        }

        public static List<string> GetLoggerNameList(XmlDocument _Configuration) {
            List<string> result = new List<string>();
            string xpath = "log4net/logger";
            // Keeps document order; a logger without a name attribute makes this line throw
            // NullReferenceException.
            foreach (XmlNode eachLoggerNode in _Configuration.SelectNodes(xpath)) {
                result.Add(eachLoggerNode.Attributes["name"].Value);
            }
            return result;
        }
    }
}
