/*
 * Holds the XmlDocument and the current section node shared by the configuration editors, and
 * supplies the helpers that read and write a setting stored as an attribute on a child element of
 * that node. Reads report a missing child through an assertion unless CreateMode is set. Writes
 * create the child when allowed, place it among its siblings by comparing element names, copy the
 * neighbour's indentation whitespace, and delete the child when given a null or empty value.
 */
using System;
using System.Diagnostics;
using System.Xml;
using TeltaNia.Common.Exceptions;

namespace TeltaNia.Common.Logging.Configuration
{
    public class BaseAPI
    {
        /// <summary>
        /// Pairs an XPath, evaluated relative to the current section, with the name of the
        /// attribute on the node it selects.
        /// </summary>
        protected class AttributeKey
        {
            public AttributeKey(string _NodeName, string _ValueName)
            {
                NodeName = _NodeName;
                ValueName = _ValueName;
            }

            public string NodeName { get; protected set; }
            public string ValueName { get; protected set; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private XmlDocument ConfigurationField;

        protected XmlDocument Configuration
        {
            get { return ConfigurationField; }
            set { ConfigurationField = value; }
        }

        public string Name
        {
            get
            {
                // Null when the section has no name attribute; the section node itself must not be
                // null.
                XmlAttribute attr = CurrentSection.Attributes["name"];
                return attr?.Value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private XmlNode zCurrentSection;

        protected XmlNode CurrentSection
        {
            get { return zCurrentSection; }
            set { zCurrentSection = value; }
        }

        /// <summary>
        /// Stores both references without checks; derived classes choose which node is the section.
        /// </summary>
        public BaseAPI(XmlDocument _Configuration, XmlNode _CurrentSection)
        {
            Configuration = _Configuration;
            CurrentSection = _CurrentSection;
        }

        protected string GetAppenderAttribute(AttributeKey _Key)
        {
            string retVal = null;

            string xpathToFind = _Key.NodeName;
            // Only the first node matching the XPath is read.
            XmlNode exists = CurrentSection.SelectSingleNode(xpathToFind);
            if (exists != null)
            {
                retVal = exists.Attributes[_Key.ValueName].Value;
            }
            else
            {
                // A missing child returns null; outside CreateMode the assertion also reports it.
                DalneNorAssertException.Assert(CreateMode, string.Format("Missing Appender Attribute: '{0}'", _Key.NodeName));
            }

            return retVal;
        }

        /// <summary>
        /// Works on the first child matching the XPath: a non-null value updates or adds the
        /// attribute, creating the child when absent, while null removes the attribute and then the
        /// child if it has no child nodes or attributes left.
        /// </summary>
        private static void SetAttribute( XmlNode _Parent, string _NodeName, string _AttributeName, string _Value)
        {
            DalneNorAssertException.Assert(_Parent != null, "Missing Parent Node");

            XmlNode node = _Parent.SelectSingleNode(_NodeName);
            if (node != null)
            {
                XmlAttribute valueAttribute = node.Attributes[_AttributeName];
                if (valueAttribute != null)
                {
                    if (_Value != null)
                    {
                        valueAttribute.Value = _Value;
                    }
                    else
                    {
                        node.Attributes.Remove(valueAttribute);
                        if (node.HasChildNodes == false &&
                            node.Attributes.Count == 0)
                        {
                            _Parent.RemoveChild(node);
                        }
                    }
                }
                else if (_Value != null)
                {
                    valueAttribute = _Parent.OwnerDocument.CreateAttribute(_AttributeName);
                    node.Attributes.Append(valueAttribute);
                    valueAttribute.Value = _Value;
                }
            }
            else if (_Value != null)
            {
                node = _Parent.OwnerDocument.CreateElement(_NodeName);
                _Parent.AppendChild(node);
                XmlAttribute valueAttribute = _Parent.OwnerDocument.CreateAttribute(_AttributeName);
                node.Attributes.Append(valueAttribute);
                valueAttribute.Value = _Value;
            }
        }

        private static string GetAttribute(XmlNode _Parent, string _NodeName, string _AttributeName)
        {
            DalneNorAssertException.Assert(_Parent != null, "Missing Parent Node");

            string retVal = null;

            // Returns null when either the child node or the attribute is absent, without
            // asserting.
            XmlNode node = _Parent.SelectSingleNode(_NodeName);
            if (node != null)
            {
                XmlAttribute valueAttribute = node.Attributes[_AttributeName];
                if (valueAttribute != null)
                {
                    retVal = valueAttribute.Value;
                }
            }
            return retVal;
        }

        [Obsolete]
        protected void SetAppenderAttribute(AttributeKey _Key, string _Value)
        {
            // Uses CreateMode as the create flag and passes no sibling list, so a new child is
            // appended at the end of the section.
            SetAppenderAttribute(_Key, _Value, CreateMode, null);
        }

        protected void SetAppenderAttribute(AttributeKey _Key, string _Value, bool _Create, XmlNodeList _SiblingList)
        {
            XmlNode exists = CurrentSection.SelectSingleNode(_Key.NodeName);
            XmlNode newNode = null;
            bool appendHint = false;

            XmlNode previousSiblingText = null;
            if (_SiblingList != null)
            {
                // Picks an anchor by comparing the key's node name with each sibling's name:
                // siblings sorting before it become the insert-after anchor, and the first sibling
                // sorting after it becomes the insert-before anchor and ends the scan. For
                // example, with children appendToFile and layout, key file passes appendToFile,
                // then stops at layout and is inserted before it.
                foreach (XmlNode item in _SiblingList)
                {
                    int siblingPriority = _Key.NodeName.CompareTo(item.Name);
                    if (siblingPriority < 0)
                    {
                        newNode = item;
                        appendHint = false;
                        break;
                    }
                    if (siblingPriority > 0)
                    {
                        newNode = item;
                        appendHint = true;
                    }
                    else
                    {
                        // On an equal element name the key's attribute name is compared with the
                        // sibling's name attribute to order same-named elements; an exact match
                        // anchors after that sibling.
                        newNode = item;
                        XmlAttribute nameAttr = item.Attributes["name"];
                        if (nameAttr != null)
                        {
                            siblingPriority = _Key.ValueName.CompareTo(nameAttr.Value);
                            if (siblingPriority < 0)
                            {
                                appendHint = false;
                                break;
                            }
                            if (siblingPriority > 0)
                            {
                                appendHint = true;
                            }
                            else
                            {
                                appendHint = true;
                                break;
                            }
                        }
                    }
                }

                if (newNode != null)
                {
                    // Whitespace in front of the anchor is remembered so the new element gets the
                    // same indentation.
                    XmlNode previousSibling = newNode.PreviousSibling;
                    if (previousSibling != null && previousSibling.NodeType == XmlNodeType.Whitespace)
                    {
                        previousSiblingText = previousSibling;
                    }
                }
            }

            if (exists == null)
            {
                // A missing child may be created only when _Create is true; otherwise the
                // assertion reports it.
                DalneNorAssertException.Assert(_Create, string.Format("Missing Appender Attribute: '{0}'", _Key.NodeName));

                exists = Configuration.CreateElement(_Key.NodeName);

                if (newNode != null)
                {
                    if (appendHint)
                    {
                        CurrentSection.InsertAfter(exists, newNode);
                    }
                    else
                    {
                        CurrentSection.InsertBefore(exists, newNode);
                    }
                }
                else
                {
                    CurrentSection.AppendChild(exists);
                }

                XmlAttribute valueAttr = Configuration.CreateAttribute(_Key.ValueName);
                exists.Attributes.Append(valueAttr);
                valueAttr.Value = _Value;

                if (previousSiblingText != null)
                {
                    // The whitespace copy goes before the new element whether it was inserted
                    // before or after the anchor.
                    XmlWhitespace textNode = Configuration.CreateWhitespace(previousSiblingText.OuterXml);
                    CurrentSection.InsertBefore(textNode, exists);
                }
            }

            // Null or empty removes the child together with one preceding whitespace node; a child
            // just created for such a value is created and then removed again.
            if (string.IsNullOrEmpty(_Value))
            {
                previousSiblingText = exists.PreviousSibling;
                if (previousSiblingText != null && previousSiblingText.NodeType == XmlNodeType.Whitespace)
                {
                    CurrentSection.RemoveChild(previousSiblingText);
                }
                CurrentSection.RemoveChild(exists);
            }
            else
            {
                // An existing child keeps its position; only the attribute value changes.
                exists.Attributes[_Key.ValueName].Value = _Value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool zCreateMode;

        /// <summary>
        /// When set, reads of a missing child return null instead of failing the assertion; the
        /// obsolete setter overload also uses it as the create flag.
        /// </summary>
        public bool CreateMode
        {
            get { return zCreateMode; }
            set { zCreateMode = value; }
        }
    }
}
