using System;
using System.Diagnostics;
using System.Xml;

namespace TeltaNia.Common.Util
{

    /// <summary>
    /// Helper class for ease of creating elements in an XmlDocument
    /// Starting node for the builder must be created before calling through which 
    /// points to the owner document itself
    /// </summary>
    public class XmlDocumentBuilder : IDisposable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        protected XmlElement CurrentNode { get; set; } // xmlElement representing the current branch


        /// <summary>
        /// Constructor
        /// Just remember the current node
        /// </summary>
        /// <param name="_CurrentNode">Element for the current branch node</param>
        public XmlDocumentBuilder(XmlElement _CurrentNode)
        {
            CurrentNode = _CurrentNode;
        }


        //  Dispose of the class. Nothing to do
        void IDisposable.Dispose() { }


        /// <summary>
        /// Adds a string node to the XmlDocument
        /// </summary>
        /// <param name="_ElenmentName">Name of the element</param>
        /// <param name="_ElementValue">Value of the element</param>
        public void AddElement(string _ElenmentName, string _ElementValue)
        {
            // Element name must be a valid XML name, or CreateElement throws. A null value gives
            // an empty text node.
            XmlElement element = CurrentNode.OwnerDocument.CreateElement(_ElenmentName);
            XmlText elementValue = CurrentNode.OwnerDocument.CreateTextNode(_ElementValue);

            element.AppendChild(elementValue);
            CurrentNode.AppendChild(element);
        }


        /// <summary>
        /// Adds a DateTime node to the XmlDocument. Date and time will be serialized.
        /// </summary>
        /// <param name="_ElenmentName"></param>
        /// <param name="_ElementValue"></param>
        public void AddElement(string _ElenmentName, DateTime _ElementValue)
        {
            XmlElement element = CurrentNode.OwnerDocument.CreateElement(_ElenmentName);
            // Uses the current culture's default format, so the text changes with regional
            // settings.
            XmlText elementValue = CurrentNode.OwnerDocument.CreateTextNode(_ElementValue.ToString());

            element.AppendChild(elementValue);
            CurrentNode.AppendChild(element);
        }


        /// <summary>
        /// Adds an integer node as a string to the XmlDocument
        /// </summary>
        /// <param name="_ElenmentName"></param>
        /// <param name="_ElementValue"></param>
        public void AddElement(string _ElenmentName, int _ElementValue)
        {
            XmlElement element = CurrentNode.OwnerDocument.CreateElement(_ElenmentName);
            // Culture-formatted, so negative values may depend on the culture's sign.
            XmlText elementValue = CurrentNode.OwnerDocument.CreateTextNode(_ElementValue.ToString());

            element.AppendChild(elementValue);
            CurrentNode.AppendChild(element);
        }


        /// <summary>
        /// Adds an enum node to the XmlDocument
        /// </summary>
        /// <param name="_ElenmentName"></param>
        /// <param name="_ElementValue"></param>
        public void AddElement(string _ElenmentName, Enum _ElementValue)
        {
            XmlElement element = CurrentNode.OwnerDocument.CreateElement(_ElenmentName);
            // The enum's name, or its number when no name matches. Flag combinations are joined
            // with commas.
            XmlText elementValue = CurrentNode.OwnerDocument.CreateTextNode(_ElementValue.ToString());

            element.AppendChild(elementValue);
            CurrentNode.AppendChild(element);
        }


        /// <summary>
        /// Adds an empty node to the XmlDocument which forms a branch
        /// </summary>
        /// <param name="_ElenmentName"></param>
        /// <returns></returns>
        public XmlElement AddElement(string _ElenmentName)
        {
            // The new element is returned so a caller can build a nested branch under it.
            XmlElement element = CurrentNode.OwnerDocument.CreateElement(_ElenmentName);

            CurrentNode.AppendChild(element);
            return element;
        }
    }
}
