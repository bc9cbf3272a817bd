/*
 * Static helpers over System.Xml nodes and documents: reading attributes by XPath or with a
 * default, pruning direct children by node type or by type and name, finding the first element
 * child of a document, writing child elements back out as markup, re-parsing without whitespace,
 * lowercasing element and attribute names, and testing whether text parses. Argument checks go
 * through DalneNorAssertException.Assert. ToLowercaseName works in two phases: SelectNodes walks
 * the tree and only collects nodes, then ProcessNodes rebuilds them, so the tree is not changed
 * while it is being walked.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using TeltaNia.Common.Exceptions;
using TeltaNia.Common.Util;

namespace TeltaNia.Common.Util
{
    public abstract class XMLUtil
    {
        #region public methods

        public static string AttributeValue(
            XmlNode _node,
            String _attributeName)
        {
            DalneNorAssertException.Assert(
                (_node != null),
                "Missing node");

            DalneNorAssertException.Assert(
                !String.IsNullOrEmpty(_attributeName),
                "Missing attribute name");

            string retValue = null;
            string xPathExpr = _attributeName;

            if (!xPathExpr.Contains("@")
                && !xPathExpr.Contains("attribute::"))
            {
                xPathExpr = "@" + xPathExpr;
            }

            XmlNode attributeValue = _node.SelectSingleNode(xPathExpr);

            if (attributeValue != null)
            {
                retValue = attributeValue.Value;
            }

            return retValue;
        }

        /// <summary>
        /// Looks the attribute up by exact name in the Attributes collection, with no XPath, and
        /// returns _Default only when the attribute is absent; an attribute with an empty value
        /// returns "".
        /// </summary>
        public static string AttributeValue(
            XmlNode _Node,
            string _AttributeName,
            string _Default)
        {
            DalneNorAssertException.Assert(
                (_Node != null),
                "Missing node");
            DalneNorAssertException.Assert(
                !String.IsNullOrEmpty(_AttributeName),
                "Missing attribute name");

            string retValue = _Default;

            XmlAttribute attributeValue = _Node.Attributes[_AttributeName];

            if (attributeValue != null)
            {
                retValue = attributeValue.Value;
            }

            return retValue;
        }

        /// <summary>
        /// Removes each direct child whose node type name differs from _LegalType, compared
        /// case-sensitively with XmlNodeType names such as "Element" or "Text". Grandchildren are
        /// not visited.
        /// </summary>
        public static void RemoveBastardChildren(
            XmlNode _root,
            String _LegalType)
        {

            // Counting down from the last index means a removal never shifts a child that has not
            // been checked yet.
            for (Int32 i = _root.ChildNodes.Count - 1; i >= 0; i--)
            {
                XmlNode childNode = _root.ChildNodes[i];

                String childN = childNode.NodeType.ToString();

                if (!_LegalType.Equals(childN))
                {
                    _root.RemoveChild(childNode);
                }
            }
        }

        /// <summary>
        /// Keeps only direct children that match both the type name and the exact node name; with
        /// "Element" and "item", a text node or an &lt;other&gt; element is removed.
        /// </summary>
        public static void RemoveBastardChildren(
            XmlNode _root,
            String _LegalType,
            String _LegalName)
        {

            for (Int32 i = _root.ChildNodes.Count - 1; i >= 0; i--)
            {
                XmlNode childNode = _root.ChildNodes[i];

                String childN = childNode.NodeType.ToString();
                String childV = childNode.Name;

                if (!_LegalType.Equals(childN) || !_LegalName.Equals(childV))
                {
                    _root.RemoveChild(childNode);
                }
            }
        }

        /// <summary>
        /// Returns the name of the first element child, skipping an XML declaration, comments or
        /// doctype in front of it.
        /// </summary>
        public static String GetRootTag(
            XmlDocument _Target)
        {
            DalneNorAssertException.Assert(
                (_Target != null),
                "Missing Target");

            String retValue = null;

            foreach (XmlNode xmlnode in _Target.ChildNodes)
            {
                if (XmlNodeType.Element == xmlnode.NodeType)
                {
                    retValue = xmlnode.Name;
                    break;
                }
            }

            // The failure message carries the whole document's markup to show what was searched.
            DalneNorAssertException.Assert(
                StringUtil.IsValid(retValue),
                String.Format(
                    "Root tag not found in '{0}'",
                    _Target.OuterXml));

            return retValue;
        }

        /// <summary>
        /// Builds markup for the child elements of _node, not for _node's own tag. Each element
        /// gets a start tag with attributes written as name='value', its own children from a
        /// recursive call, and an end tag. For a node holding &lt;a x="1"&gt;&lt;b/&gt;&lt;/a&gt;,
        /// the result is &lt;a x='1'&gt;&lt;b&gt;&lt;/b&gt;&lt;/a&gt;.
        /// </summary>
        public static string XmlNodeToString(
            XmlNode _node)
        {
            StringBuilder sb = new StringBuilder(_node.OuterXml.Length);

            foreach (XmlNode childNode in _node)
            {
                bool appendStart = false;
                bool appendEnd = false;
                if (childNode is XmlDocument)
                {
                    appendStart = true;
                    appendEnd = true;
                }
                else if (childNode is XmlElement)
                {
                    appendStart = true;
                    appendEnd = true;
                }
                else if (childNode is XmlText)
                {
                    appendEnd = true;
                }

                if (appendStart)
                {
                    sb.Append("<").Append(childNode.Name);

                    if (childNode.Attributes != null && childNode.Attributes.Count > 0)
                    {
                        foreach (XmlAttribute nextAttribute in childNode.Attributes)
                        {
                            sb.Append(" ").Append(nextAttribute.Name).Append("=");
                            sb.Append("'").Append(nextAttribute.Value).Append("'");
                        }
                    }

                    sb.Append(">");

                    if (childNode.HasChildNodes)
                    {
                        sb.Append(XMLUtil.XmlNodeToString(childNode));
                    }

                    sb.Append("</").Append(childNode.Name).Append(">");
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Parses _Document's inner markup into a new document with PreserveWhitespace off, so
        /// whitespace-only text between elements is dropped; _Document itself is left as it was.
        /// </summary>
        public static XmlDocument NoWhitespace(XmlDocument _Document)
        {
            var doc = new XmlDocument() {PreserveWhitespace = false};
            doc.LoadXml(_Document.InnerXml);
            return doc;
        }

        public static XmlNode GetRootNode(XmlDocument _Source)
        {
            DalneNorAssertException.Assert(
                (_Source != null),
                "Missing Source");

            XmlNode retValue = null;

            foreach (XmlNode xmlnode in _Source.ChildNodes)
            {
                if (XmlNodeType.Element == xmlnode.NodeType)
                {
                    retValue = xmlnode;
                    break;
                }
            }

            DalneNorAssertException.Assert(
                retValue != null,
                String.Format(
                    "Root node not found in '{0}'",
                    _Source.OuterXml));

            return retValue;
        }

        /// <summary>
        /// Collects first and rebuilds afterwards because ProcessNodes replaces nodes inside their
        /// parents, which would disturb the ChildNodes enumeration SelectNodes is walking.
        /// </summary>
        public static void ToLowercaseName(XmlDocument _Document)
        {
            List<XmlNode> nodesToProcess = new List<XmlNode>();
            SelectNodes(_Document.DocumentElement, nodesToProcess);
            ProcessNodes(nodesToProcess, _Document);
        }

        /// <summary>
        /// Visits children before their parent, so descendants are listed ahead of their ancestors.
        /// A node is listed when its own name has uppercase letters or, failing that, any of its
        /// attribute names does. Text and comment nodes are named #text and #comment, so they are
        /// never listed.
        /// </summary>
        private static void SelectNodes(
            XmlNode _Node,
            List<XmlNode> _NodesToProcess)
        {
            foreach (XmlNode childNode in _Node.ChildNodes)
            {
                SelectNodes(childNode, _NodesToProcess);
            }

            // "Item" lowercases to "item", so that node is listed; "item" is unchanged and goes on
            // to the attribute check.
            bool nodeRequiresUpdate = !_Node.Name.Equals(_Node.Name.ToLower());
            bool attributeRequiresUpdate = false;

            if (!nodeRequiresUpdate &&  _Node.Attributes != null && _Node.Attributes.Count > 0)
            {
                foreach (XmlAttribute att in _Node.Attributes)
                {
                    if (!att.Name.Equals(att.Name.ToLower()))
                    {
                        attributeRequiresUpdate = true;
                        break;
                    }
                }
            }

            if (nodeRequiresUpdate || attributeRequiresUpdate)
            {
                _NodesToProcess.Add(_Node);
            }
        }

        /// <summary>
        /// Replaces each listed node with a new element that has the lowercased name, copies of its
        /// attributes under lowercased names with the same values, and its own children moved
        /// across. Because descendants come first, a child that was already swapped for its
        /// lowercase copy is the one moved into the new parent.
        /// </summary>
        private static void ProcessNodes(
            List<XmlNode> _NodesToProcess,
            XmlDocument _Document)
        {
            foreach (XmlNode orgNode in _NodesToProcess)
            {
                XmlNode parentNode = orgNode.ParentNode;
                XmlNode newNode = _Document.CreateElement(orgNode.Name.ToLower());
                
                foreach (XmlAttribute att in orgNode.Attributes)
                {
                    var newAtt = _Document.CreateAttribute(att.Name.ToLower());
                    newAtt.Value = att.Value;
                    newNode.Attributes.Append(newAtt);
                }

                // AppendChild removes FirstChild from orgNode while moving it, so the loop ends
                // when orgNode is empty and the children keep their order.
                while (orgNode.HasChildNodes)
                {
                    newNode.AppendChild(orgNode.FirstChild);
                }

                // The root element's parent is the XmlDocument itself, so the root is replaced in
                // the same way.
                parentNode.ReplaceChild(newNode, orgNode);
            }
        }

        /// <summary>
        /// True only when StringUtil.IsValid accepts the text and LoadXml parses it; an
        /// XmlException becomes false, while other exception types still propagate.
        /// </summary>
        public static bool IsValidXml(String _XmlText)
        {
            Boolean retValue = false;

            try
            {
                if (StringUtil.IsValid(_XmlText))
                {
                    XmlDocument xmlDocTest = new XmlDocument();
                    xmlDocTest.LoadXml(_XmlText);
                    retValue = true;
                }
            }
            catch (XmlException)
            {
                // do nothing. Only catching the exception so that we only need
                // one point of return
            }

            return retValue;
        }

        #endregion
    }
}
