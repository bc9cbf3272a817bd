/*
 * Keeps named values in an XML document. Each value is an element directly under the document
 * element and holds either text or, for lists, one <el> child per item. Find locates a name
 * anywhere with the XPath //name and caches the match in ValueNode, which every Get and Set goes
 * through. Typed Get overloads read text through Get(String, out String) and then parse it, and
 * typed Set overloads format to text and call Set(String, String). ThrowExceptionAtFail chooses
 * between throwing and returning false on a missing or unparsable value, and TreatEmptyAsNull
 * decides what an empty element reads as.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using TeltaNia.Common.Exceptions;

namespace TeltaNia.Common.Util
{
    public class XmlPropertyUtil : IDisposable, ICloneable
    {
        public const Boolean ReturnSuccessStatus = false;

        #region constructors

        /// <summary>
        /// Null or empty _XmlData starts a fresh document whose root is &lt;doc&gt;, so Set has a
        /// DocumentElement to append to; any other text is parsed as it is.
        /// </summary>
        public XmlPropertyUtil(
            String _XmlData,
            Boolean _PreserveWhitespace = false)
        {
            if (String.IsNullOrEmpty(_XmlData))
            {
                this.PreserveWhitespace = _PreserveWhitespace;

                this.WorkingDocument = new XmlDocument();
                this.WorkingDocument.PreserveWhitespace
                    = this.PreserveWhitespace;

                XmlNode newNode = this.WorkingDocument.CreateElement("doc");
                this.WorkingDocument.AppendChild(newNode);

                return;
            }

            try
            {
                this.WorkingDocument = new XmlDocument();
                this.WorkingDocument.PreserveWhitespace = this.PreserveWhitespace;

                this.WorkingDocument.LoadXml(_XmlData);
            }
            catch (Exception e)
            {
                // Attaches the unparsed text under the "Source" key and rethrows with the original
                // stack, so the caller can see what failed to load.
                e.Data.Add("Source", _XmlData);
                throw;
            }
        }

        /// <summary>
        /// Wraps the caller's document without copying it and sets that document's
        /// PreserveWhitespace flag, so each Set, Clear and Dispose changes the caller's own
        /// document.
        /// </summary>
        public XmlPropertyUtil(
            XmlDocument _WorkingDocument,
            Boolean _PreserveWhitespace = false)
        {
            DalneNorAssertException.Assert(
                _WorkingDocument != null,
                "Missing WorkingDocument");

            this.PreserveWhitespace = _PreserveWhitespace;
            _WorkingDocument.PreserveWhitespace = this.PreserveWhitespace;

            this.WorkingDocument = _WorkingDocument;
        }

        /// <summary>
        /// The cast selects the string constructor, whose empty-input branch builds the &lt;doc&gt;
        /// root.
        /// </summary>
        public XmlPropertyUtil() : this((String)null)
        {
        }

        #endregion

        /// <summary>
        /// Adds or replaces one value in an XML string and returns the whole updated document.
        /// Null, empty or unparsable input is replaced by &lt;data /&gt; first, so AddToXml("bad",
        /// "a", "1") yields &lt;data&gt;&lt;a&gt;1&lt;/a&gt;&lt;/data&gt;.
        /// </summary>
        public static String AddToXml(
            String _Xml,
            String _Name,
            String _Value)
        {
            DalneNorAssertException.Assert(
                StringUtil.IsValid(_Name),
                "Missing _Name");

            if (String.IsNullOrEmpty(_Xml)
                || !XMLUtil.IsValidXml(_Xml))
            {
                _Xml = "<data />";
            }

            XmlPropertyUtil doc = new XmlPropertyUtil(_Xml)
            {
                ThrowExceptionAtFail = false,
                TreatEmptyAsNull = false
            };
            doc.Set(_Name, _Value);
            return doc.ToString();
                // NOTE: result in xml without quotes around set value

        }

        /// <summary>
        /// Works like the other AddToXml but returns the document through _UpdatedXml; every path
        /// that does not throw returns true.
        /// </summary>
        public static Boolean AddToXml(
            String _Xml,
            String _Name,
            String _Value,
            out String _UpdatedXml)
        {
            DalneNorAssertException.Assert(
                StringUtil.IsValid(_Name),
                "Missing _Name");

            if (String.IsNullOrEmpty(_Xml)
                || !XMLUtil.IsValidXml(_Xml))
            {
                _Xml = "<data />";
            }

            XmlPropertyUtil doc = new XmlPropertyUtil(_Xml);
            doc.ThrowExceptionAtFail = false;
            doc.TreatEmptyAsNull = false;
            doc.Set(_Name, _Value);
            _UpdatedXml = doc.ToString();
                // NOTE: result in xml without quotes around set value

            return true;
        }

        /// <summary>
        /// Reads one value from an XML string and reports failure as false instead of throwing.
        /// TreatEmptyAsNull is off, so GetFromXml("&lt;data&gt;&lt;a/&gt;&lt;/data&gt;", "a", out
        /// v) returns true with v = "", while a missing name returns false with v = null.
        /// </summary>
        public static Boolean GetFromXml(
            String _Xml,
            String _Name,
            out String _Value)
        {
            DalneNorAssertException.Assert(
                StringUtil.IsValid(_Name),
                "Missing _Name");

            if (String.IsNullOrEmpty(_Xml)
                || !XMLUtil.IsValidXml(_Xml))
            {
                _Xml = "<data />";
            }

            XmlPropertyUtil doc = new XmlPropertyUtil(_Xml)
            {
                ThrowExceptionAtFail = false,
                TreatEmptyAsNull = false
            };
            if (doc.Get(_Name, out _Value))
            {
                return true;
            }

            return false;
        }

        #region hidden data

        [NonSerialized()]
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private XmlNode zValueNodeField;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private XmlDocument zWorkingDocumentField;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool zIsUpdated;
        /// <summary>
        /// These defaults make a new instance throw on a missing or unparsable value and read an
        /// empty element as null.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool zThrowExceptionAtFailField = true;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool zTreatEmptyAsNullField = true;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool zPreserveWhitespaceField = true;

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Empties the cached element and the whole document with RemoveAll. When an instance wraps
        /// a caller's XmlDocument through the second constructor, that caller's document is emptied
        /// too.
        /// </summary>
        public void Dispose()
        {
            if (this.zValueNodeField != null)
            {
                this.zValueNodeField.RemoveAll();
            }

            if (this.zWorkingDocumentField != null)
            {
                this.zWorkingDocumentField.RemoveAll();
            }
        }

        #endregion

        #region ICloneable Members

        /// <summary>
        /// The clone wraps the same XmlDocument instance, not a copy, so values set through either
        /// object appear in both; only the flags are carried over.
        /// </summary>
        public object Clone()
        {
            return new XmlPropertyUtil(this.WorkingDocument)
            {
                IsUpdated = this.IsUpdated,
                ThrowExceptionAtFail = this.ThrowExceptionAtFail,
                TreatEmptyAsNull = this.TreatEmptyAsNull,
                PreserveWhitespace = this.PreserveWhitespace
            };
        }

        #endregion

        #region instance members

        /// <summary>
        /// Removes the named element from under the root and drops the cache; a name that is not
        /// present changes nothing.
        /// </summary>
        public void Clear(
            String _Name)
        {
            if (this.Find(_Name))
            {
                this.WorkingDocument.DocumentElement.RemoveChild(this.ValueNode);

                this.ValueNode = null;
            }
        }

        /// <summary>
        /// Every Enum overload uses the member's name as the element name, so Color.Red stands for
        /// "Red".
        /// </summary>
        public void Clear(
            Enum _Name)
        {
            if (this.Find(_Name.ToString()))
            {
                this.WorkingDocument.DocumentElement.RemoveChild(this.ValueNode);

                this.ValueNode = null;
            }
        }

        /// <summary>
        /// Markup of the whole document, including any XML declaration, unlike GetOuterXml.
        /// </summary>
        public override string ToString()
        {
            return this.WorkingDocument.OuterXml;
        }

        /// <summary>
        /// Markup of the root element only; null when the document has no root element.
        /// </summary>
        public string GetOuterXml()
        {
            return this.WorkingDocument.DocumentElement?.OuterXml;
        }

        /// <summary>
        /// The root's content without the root tag, so &lt;doc&gt;&lt;a&gt;1&lt;/a&gt;&lt;/doc&gt;
        /// gives &lt;a&gt;1&lt;/a&gt;.
        /// </summary>
        public string GetInnerXml()
        {
            return this.WorkingDocument.DocumentElement?.InnerXml;
        }

        #endregion

        #region instance helpers

        /// <summary>
        /// Returns true and leaves ValueNode on the match when _ValueName exists. The cached node
        /// is reused when its name matches exactly. Otherwise the cache is cleared and the document
        /// is searched with //name, which matches at any depth and takes the first hit in document
        /// order.
        /// </summary>
        protected Boolean Find(String _ValueName)
        {
            DalneNorAssertException.Assert(
                StringUtil.IsValid(_ValueName),
                "Missing ValueName");

            Boolean retValue = false;

            if (this.ValueNode != null)
            {
                if (this.ValueNode.Name.Equals(_ValueName))
                {
                    retValue = true;
                }
                else
                {
                    this.ValueNode = null;
                }
            }

            if (!retValue)
            {
                // The name goes into the XPath unescaped, so it has to be a valid XPath name step;
                // "a" becomes "//a".
                String checkXPath = String.Format(
                    "//{0}",
                    _ValueName);

                XmlNode checkNode = this.WorkingDocument.SelectSingleNode(
                    checkXPath);
                if (checkNode != null)
                {
                    this.ValueNode = checkNode;
                    retValue = true;
                }
            }

            return retValue;
        }

        /// <summary>
        /// Reads the children of DocumentElement, so a leading XML declaration or comment is
        /// skipped.
        /// </summary>
        public List<string> GetKeys()
        {
            var result = new List<string>();
            // Every child node is listed, so text between values appears under names such as
            // #text, and an element name that repeats is listed once for each element.
            foreach (XmlNode keyNode in this.WorkingDocument.DocumentElement.ChildNodes)
            {
                result.Add(keyNode.Name);
            }
            return result;
        }

        #endregion

        #region get

        /// <summary>
        /// A found element reads as the value of its first child when that child is text or
        /// whitespace: &lt;a&gt;5&lt;/a&gt; gives "5", and because only the first child counts,
        /// &lt;a&gt;x&lt;b/&gt;y&lt;/a&gt; gives "x". A found element with no children, or whose
        /// first child is an element such as a list's &lt;el&gt;, still returns true, with null or
        /// "" depending on TreatEmptyAsNull.
        /// </summary>
        public Boolean Get(String _Name, out String _Value)
        {
            Boolean gotVal = false;

            if (this.Find(_Name))
            {
                XmlNode firstNode = this.ValueNode.FirstChild;

                if ((firstNode != null) && ((firstNode.Name == "#text") || (firstNode.Name == "#whitespace")))
                {
                    _Value = firstNode.Value;
                    gotVal = true;
                }
                else
                {
                    gotVal = true;
                    _Value = this.TreatEmptyAsNull ? null : "";
                }
            }
            else
            {
                _Value = null;
            }

            // NOTE: Throw exception here if callee has asked for this behavior
            if (this.ThrowExceptionAtFail && !gotVal)
            {
                // The exception's parameter name is the missing value's name, and its Data holds
                // the whole document under "Source".
                throw new ArgumentOutOfRangeException(_Name)
                          {
                              Data = {{"Source", this.WorkingDocument.OuterXml}}
                          };
            }

            return gotVal;
        }

        public Boolean Get(Enum _Name, out String _Value)
        {
            return this.Get(_Name.ToString(), out _Value);
        }

        /// <summary>
        /// Uses _ThrowExceptionAtFail in place of the instance flag and ignores TreatEmptyAsNull: a
        /// found element that is empty or that starts with whitespace or an element returns true
        /// with null.
        /// </summary>
        public Boolean Get(String _Name, out String _Value, Boolean _ThrowExceptionAtFail)
        {
            Boolean gotVal = false;

            _Value = null;

            if (this.Find(_Name))
            {
                XmlNode firstNode = this.ValueNode.FirstChild;

                if ((firstNode != null) && (firstNode.Name == "#text"))
                {
                    _Value = firstNode.Value;
                    gotVal = true;
                }
                else
                {
                    gotVal = true;
                }
            }

            // NOTE: throw exception here if callee has asked for this behavior
            if (_ThrowExceptionAtFail && !gotVal)
            {
                throw new ArgumentOutOfRangeException(_Name);
            }

            return gotVal;
        }

        public Boolean Get(Enum _Name, out String _Value, Boolean _ThrowExceptionAtFail)
        {
            return this.Get(_Name.ToString(), out _Value, _ThrowExceptionAtFail);
        }

        public bool Get(Enum _Name, out List<string> _Value)
        {
            return this.Get(_Name.ToString(), out _Value);
        }

        /// <summary>
        /// Each element child adds its InnerXml and each text child adds its Value; other node
        /// types are skipped. &lt;k&gt;&lt;el&gt;a&lt;/el&gt;&lt;el&gt;b&lt;/el&gt;&lt;/k&gt; reads
        /// as ["a", "b"], but InnerXml keeps escaping, so &lt;el&gt;a&amp;amp;b&lt;/el&gt; reads as
        /// "a&amp;amp;b". An existing empty element reads as an empty list.
        /// </summary>
        public bool Get(String _Name, out List<string> _Value)
        {
            var gotVal = this.Find(_Name);
            if (gotVal)
            {
                _Value = new List<string>();
                foreach (XmlNode element in
                    this.ValueNode.ChildNodes)
                {
                    // Check for list elements syntax of <el>cust-ignore-after-code</el>
                    if (element.GetType() == typeof(XmlElement))
                    {
                        _Value.Add(element.InnerXml);
                    }
                    else if (element.GetType() == typeof(XmlText))
                    {
                        _Value.Add(element.Value);
                    }
                }
            }
            else
            {
                _Value = null;
            }

            // Note: Throw exception here if callee has asked for this behavior
            if (this.ThrowExceptionAtFail && !gotVal)
            {
                throw new ArgumentOutOfRangeException(_Name);
            }

            return gotVal;
        }

        public bool Get(Enum _Name, out List<int> _Value)
        {
            return this.Get(_Name.ToString(), out _Value);
        }

        /// <summary>
        /// Reads items the same way but through int.Parse, so a non-numeric or out-of-range item
        /// throws FormatException or OverflowException whatever ThrowExceptionAtFail is set to.
        /// </summary>
        public bool Get(String _Name, out List<int> _Value)
        {
            var gotVal = this.Find(_Name);
            if (gotVal)
            {
                _Value = new List<int>();
                foreach (XmlNode element in
                    this.ValueNode.ChildNodes)
                {
                    // Check for list elements syntax of <el>cust-ignore-after-code</el>
                    if (element.GetType() == typeof(XmlElement))
                    {
                        _Value.Add(int.Parse(element.InnerXml));
                    }
                    else if (element.GetType() == typeof(XmlText))
                    {
                        _Value.Add(int.Parse(element.Value));
                    }
                }
            }
            else
            {
                _Value = null;
            }

            // Note: Throw exception here if callee has asked for this behavior
            if (this.ThrowExceptionAtFail && !gotVal)
            {
                throw new ArgumentOutOfRangeException(_Name);
            }

            return gotVal;
        }

        public bool Get(Enum _Name, out List<Int64> _Value)
        {
            return this.Get(_Name.ToString(), out _Value);
        }

        /// <summary>
        /// The Int64 version of the int list reader, with the same parsing failures.
        /// </summary>
        public bool Get(String _Name, out List<Int64> _Value)
        {
            var gotVal = this.Find(_Name);
            if (gotVal)
            {
                _Value = new List<Int64>();
                foreach (XmlNode element in
                    this.ValueNode.ChildNodes)
                {
                    // Check for list elements syntax of <el>cust-ignore-after-code</el>
                    if (element.GetType() == typeof(XmlElement))
                    {
                        _Value.Add(Int64.Parse(element.InnerXml));
                    }
                    else if (element.GetType() == typeof(XmlText))
                    {
                        _Value.Add(Int64.Parse(element.Value));
                    }
                }
            }
            else
            {
                _Value = null;
            }

            // Note: Throw exception here if callee has asked for this behavior
            if (this.ThrowExceptionAtFail && !gotVal)
            {
                throw new ArgumentOutOfRangeException(_Name);
            }

            return gotVal;
        }

        public bool Get(
            Enum _Name,
            out Boolean _Value)
        {
            return this.Get(
                _Name.ToString(),
                out _Value);
        }

        /// <summary>
        /// Boolean.TryParse accepts "True" or "false" in any case, which matches what Set(String,
        /// Boolean) writes. With TreatEmptyAsNull on, an empty element returns true with _Value
        /// false; with it off, the "" fails to parse, as unparsable text does.
        /// </summary>
        public bool Get(
            String _Name,
            out Boolean _Value)
        {
            String tempVal;
            Boolean hasVal = this.Get(_Name, out tempVal);

            if (hasVal && (tempVal != null))
            {
                hasVal = Boolean.TryParse(tempVal, out _Value);

                if (this.ThrowExceptionAtFail && !hasVal)
                {
                    throw new FormatException(
                        String.Format("The string [{0}] is not a valid Bool value",
                        tempVal));
                }
            }
            else
            {
                _Value = false;
            }

            return hasVal;
        }

        public bool Get(
            Enum _Name,
            out DateTime _Value)
        {
            return this.Get(
                _Name.ToString(),
                out _Value);
        }

        /// <summary>
        /// The text, including a null or "" from an empty element, goes to
        /// EnumHelper&lt;T&gt;.TryParse as it is. A missing name gives default(T) and false, or
        /// throws from the string Get when ThrowExceptionAtFail is on.
        /// </summary>
        public Boolean Get<T>(
            Enum _Name,
            out T _Value)
        {
            String tempVal;
            Boolean hasVal = this.Get(_Name, out tempVal);

            if (hasVal)
            {
                hasVal = EnumHelper<T>.TryParse(tempVal, out _Value);
            }
            else
            {
                _Value = default(T);
            }

            return hasVal;
        }

        /// <summary>
        /// Wraps the text in &lt;doc&gt; for DeserializeXmlToDateTimeRoundtrip, the reader that
        /// matches SerializeToXml in Set(String, DateTime). A null result is raised as
        /// FormatException so it reaches the same catch as a parse failure: rethrown when
        /// ThrowExceptionAtFail is on, otherwise default(DateTime) and false. An empty element read
        /// as null keeps true with default(DateTime).
        /// </summary>
        public Boolean Get(
            String _Name,
            out DateTime _Value)
        {
            String tempVal;
            Boolean hasVal = this.Get(_Name, out tempVal);

            if (hasVal && (tempVal != null))
            {
                try
                {
                    DateTime? tempDate = FirstClassSerializeToXml
                        .DeserializeXmlToDateTimeRoundtrip(
                        "<doc>" + tempVal + "</doc>");

                    if (tempDate != null)
                    {
                        _Value = tempDate.Value;
                    }
                    else
                    {
                        throw new FormatException(
                            String.Format("The string [{0}] is not a valid DateTime value",
                            tempVal));
                    }
                }
                catch (FormatException)
                {
                    if (this.ThrowExceptionAtFail)
                    {
                        throw;
                    }

                    _Value = default(DateTime);
                    hasVal = false;
                }
            }
            else
            {
                _Value = default(DateTime);
            }

            return hasVal;
        }

        public bool Get(
            Enum _Name,
            out TimeSpan _Value)
        {
            return this.Get(
                _Name.ToString(),
                out _Value);
        }

        /// <summary>
        /// The TimeSpan version of the DateTime reader, using DeserializeXmlToTimeSpan with the
        /// same handling of failures and empty elements.
        /// </summary>
        public Boolean Get(
            String _Name,
            out TimeSpan _Value)
        {
            String tempVal;
            Boolean hasVal = this.Get(_Name, out tempVal);

            if (hasVal && (tempVal != null))
            {
                try
                {
                    TimeSpan? tempTimeSpan = FirstClassSerializeToXml
                        .DeserializeXmlToTimeSpan(
                        "<doc>" + tempVal + "</doc>");

                    if (tempTimeSpan != null)
                    {
                        _Value = tempTimeSpan.Value;
                    }
                    else
                    {
                        throw new FormatException(
                            String.Format("The string [{0}] is not a valid TimeSpan value",
                            tempVal));
                    }
                }
                catch (FormatException)
                {
                    if (this.ThrowExceptionAtFail)
                    {
                        throw;
                    }

                    _Value = default(TimeSpan);
                    hasVal = false;
                }
            }
            else
            {
                _Value = default(TimeSpan);
            }

            return hasVal;
        }

        public bool Get(
            Enum _Name,
            out Int32 _Value)
        {
            return this.Get(
                _Name.ToString(),
                out _Value);
        }

        /// <summary>
        /// Int32.TryParse with its default styles allows surrounding whitespace and a leading sign,
        /// so " 42" gives 42 and "4.2" fails. A failed parse leaves 0 and then throws
        /// FormatException or returns false; an empty element read as null returns true with 0.
        /// </summary>
        public bool Get(
            String _Name,
            out Int32 _Value)
        {
            String tempVal;
            Boolean hasVal = this.Get(_Name, out tempVal);

            if (hasVal && (tempVal != null))
            {
                hasVal = Int32.TryParse(tempVal, out _Value);

                if (this.ThrowExceptionAtFail && !hasVal)
                {
                    throw new FormatException(
                        String.Format("The string [{0}] is not a valid int value",
                        tempVal));
                }
            }
            else
            {
                _Value = 0;
            }

            return hasVal;
        }

        public bool Get(
            Enum _Name,
            out Int16 _Value)
        {
            return this.Get(
                _Name.ToString(),
                out _Value);
        }

        /// <summary>
        /// Unlike the Int32 reader, there is no null check here: an empty element read as null
        /// fails Int16.TryParse and is reported like bad text. Text outside -32768..32767, such as
        /// "40000", also fails.
        /// </summary>
        public bool Get(
            String _Name,
            out Int16 _Value)
        {
            String tempVal;
            Boolean hasVal = this.Get(_Name, out tempVal);

            if (hasVal)
            {
                hasVal = Int16.TryParse(tempVal, out _Value);

                if (this.ThrowExceptionAtFail && !hasVal)
                {
                    throw new FormatException(
                        String.Format("The string [{0}] is not a valid short value",
                        tempVal));
                }
            }
            else
            {
                _Value = 0;
            }

            return hasVal;
        }

        public Boolean Get(
            Enum _Name,
            out Int64 _Value)
        {
            return this.Get(
                _Name.ToString(),
                out _Value);
        }

        /// <summary>
        /// Same shape as the Int16 reader, but over the Int64 range.
        /// </summary>
        public Boolean Get(
            String _Name,
            out Int64 _Value)
        {
            String tempVal;
            Boolean hasVal = this.Get(_Name, out tempVal);

            if (hasVal)
            {
                hasVal = Int64.TryParse(tempVal, out _Value);

                if (this.ThrowExceptionAtFail && !hasVal)
                {
                    throw new FormatException(
                        String.Format(
                            "The string [{0}] is not a valid long value",
                            tempVal));
                }
            }
            else
            {
                _Value = 0;
            }

            return hasVal;
        }

        public Boolean Get(
            Enum _Name,
            out XmlDocument _Value)
        {
            return this.Get(
                _Name.ToString(),
                out _Value);
        }

        /// <summary>
        /// The stored text is the Base64 of a document's markup, as written by Set(String,
        /// XmlDocument), and it is decoded before parsing. Only XmlException is handled here,
        /// becoming a FormatException or an empty document and false. A missing name also gives an
        /// empty document rather than null.
        /// </summary>
        public Boolean Get(
            String _Name,
            out XmlDocument _Value)
        {
            String tempVal;
            String tempOut = String.Empty;
            Boolean hasVal = this.Get(_Name, out tempVal);

            if (hasVal && (tempVal != null))
            {
                try
                {
                    tempOut = Base64.DecodeBase64(tempVal);

                    _Value = new XmlDocument();
                    _Value.LoadXml(tempOut);
                }
                catch (XmlException ex)
                {
                    if (this.ThrowExceptionAtFail)
                    {
                        throw new FormatException(
                            String.Format(
                                "The string [{0}] is not a valid XmlDocument value",
                                tempOut),
                            ex);
                    }

                    _Value = new XmlDocument();
                    hasVal = false;
                }
            }
            else
            {
                _Value = new XmlDocument();
            }

            return hasVal;
        }

#endregion

        #region put

        /// <summary>
        /// Marks the instance as updated first. It then reuses an element Find locates anywhere, or
        /// appends a new one under the root, and replaces the element's content with a single text
        /// node. RemoveAll also strips the reused element's attributes. The element stays cached,
        /// so a following Get of the same name skips the XPath search.
        /// </summary>
        public void Set(
            String _Name,
            String _Value)
        {
            DalneNorAssertException.Assert(
                StringUtil.IsValid(_Name),
                "Missing _Name");

            this.IsUpdated = true;

            if (this.Find(_Name))
            {
                this.ValueNode.RemoveAll();
            }
            else
            {
                // New values always go directly under the document element, even though Find can
                // match deeper elements.
                this.ValueNode = this.WorkingDocument.CreateElement(_Name);
                this.WorkingDocument.DocumentElement.AppendChild(this.ValueNode);
            }

            // A text node is escaped on output, so "a<b" is stored as a&lt;b and reads back as
            // "a<b".
            XmlNode newChild = this.WorkingDocument.CreateTextNode(_Value);
            this.ValueNode.AppendChild(newChild);
        }

        public void Set(
            Enum _Name,
            String _Value)
        {
            this.Set(
                _Name.ToString(),
                _Value);
        }

        public void Set(
            Enum _Name,
            List<string> _Value)
        {
            this.Set(
                _Name.ToString(),
                _Value);
        }

        /// <summary>
        /// Writes each item as &lt;el&gt;item&lt;/el&gt; under the value element, so ["a", "b"]
        /// becomes &lt;k&gt;&lt;el&gt;a&lt;/el&gt;&lt;el&gt;b&lt;/el&gt;&lt;/k&gt;. An empty list
        /// leaves an empty element, which reads back as an empty list. The name is checked inside
        /// Find.
        /// </summary>
        public void Set(
            string _Name,
            List<string> _Value)
        {
            DalneNorAssertException.Assert(
                (_Value != null),
                "Missing _Value");

            this.IsUpdated = true;

            // Clear existing node content
            if (this.Find(_Name))
            {
                this.ValueNode.RemoveAll();
            }
            else // or add new node
            {
                this.ValueNode = this.WorkingDocument.CreateElement(_Name);
                this.WorkingDocument.DocumentElement.AppendChild(this.ValueNode);
            }

            foreach (string s in _Value)
            {
                XmlNode newChild = this.WorkingDocument.CreateElement("el");
                this.ValueNode.AppendChild(newChild);
                XmlNode newText = this.WorkingDocument.CreateTextNode(s);
                newChild.AppendChild(newText);
            }
        }

        public void Set(
            Enum _Name,
            List<int> _Value)
        {
            this.Set(
                _Name.ToString(),
                _Value);
        }

        /// <summary>
        /// Each number is written with ToString and read back through int.Parse by Get(String, out
        /// List&lt;int&gt;).
        /// </summary>
        public void Set(
            string _Name,
            List<int> _Value)
        {
            DalneNorAssertException.Assert(
                (_Value != null),
                "Missing _Value");

            this.IsUpdated = true;

            // Clear existing node content
            if (this.Find(_Name))
            {
                this.ValueNode.RemoveAll();
            }
            else // or add new node
            {
                this.ValueNode = this.WorkingDocument.CreateElement(_Name);
                this.WorkingDocument.DocumentElement.AppendChild(this.ValueNode);
            }

            foreach (int s in _Value)
            {
                XmlNode newChild = this.WorkingDocument.CreateElement("el");
                this.ValueNode.AppendChild(newChild);
                XmlNode newText = this.WorkingDocument.CreateTextNode(s.ToString());
                newChild.AppendChild(newText);
            }
        }

        public void Set(
            Enum _Name,
            List<Int64> _Value)
        {
            this.Set(
                _Name.ToString(),
                _Value);
        }

        /// <summary>
        /// Same layout as the int list, read back through Int64.Parse.
        /// </summary>
        public void Set(
            string _Name,
            List<Int64> _Value)
        {
            DalneNorAssertException.Assert(
                (_Value != null),
                "Missing _Value");

            this.IsUpdated = true;

            // Clear existing node content
            if (this.Find(_Name))
            {
                this.ValueNode.RemoveAll();
            }
            else // or add new node
            {
                this.ValueNode = this.WorkingDocument.CreateElement(_Name);
                this.WorkingDocument.DocumentElement.AppendChild(this.ValueNode);
            }

            foreach (Int64 s in _Value)
            {
                XmlNode newChild = this.WorkingDocument.CreateElement("el");
                this.ValueNode.AppendChild(newChild);
                XmlNode newText = this.WorkingDocument.CreateTextNode(s.ToString());
                newChild.AppendChild(newText);
            }
        }

        public void Set(
            Enum _Name,
            Int32 _Value)
        {
            this.Set(
                _Name.ToString(),
                _Value.ToString());
        }

        public void Set(
            String _Name,
            Int32 _Value)
        {
            this.Set(
                _Name,
                _Value.ToString());
        }

        public void Set(
            Enum _Name,
            Int16 _Value)
        {
            this.Set(
                _Name.ToString(),
                _Value.ToString());
        }

        public void Set(
            String _Name,
            Int16 _Value)
        {
            this.Set(
                _Name,
                _Value.ToString());
        }

        public void Set(
            Enum _Name,
            Int64 _Value)
        {
            this.Set(
                _Name.ToString(),
                _Value.ToString());
        }

        public void Set(
            String _Name,
            Int64 _Value)
        {
            this.Set(
                _Name,
                _Value.ToString());
        }

        public void Set(
            Enum _Name,
            Boolean _Value)
        {
            this.Set(
                _Name.ToString(),
                _Value.ToString());
        }

        /// <summary>
        /// Writes "True" or "False", which Boolean.TryParse reads back.
        /// </summary>
        public void Set(
            String _Name,
            Boolean _Value)
        {
            this.Set(
                _Name,
                _Value.ToString());
        }

        public void Set(
            Enum _Name,
            DateTime _Value)
        {
            this.Set(
                _Name.ToString(),
                _Value);
        }

        /// <summary>
        /// Stores the text from FirstClassSerializeToXml.SerializeToXml, which the DateTime reader
        /// wraps in &lt;doc&gt; to parse back.
        /// </summary>
        public void Set(
            String _Name,
            DateTime _Value)
        {
            String tempVal = FirstClassSerializeToXml.SerializeToXml(
                _Value);

            this.Set(
                _Name,
                tempVal);
        }

        /// <summary>
        /// Chosen for struct values that have no dedicated overload, such as enum values. The
        /// type's default value removes the element instead of writing it, so storing an enum's
        /// zero value deletes the key and a later Get reports it as missing. Other values are
        /// stored with ToString, which for an enum gives the member's name.
        /// </summary>
        public void Set<T>(
            Enum _Name,
            T _Value)
            where T : struct
        {
            if (_Value.Equals(default(T)))
            {
                this.Clear(_Name.ToString());
                return;
            }

            this.Set(
                _Name.ToString(),
                _Value.ToString());
        }

        public void Set(
            Enum _Name,
            TimeSpan _Value)
        {
            this.Set(
                _Name.ToString(),
                _Value);
        }

        /// <summary>
        /// Stores SerializeToXml text for the TimeSpan reader to parse back.
        /// </summary>
        public void Set(
            String _Name,
            TimeSpan _Value)
        {
            String tempVal = FirstClassSerializeToXml.SerializeToXml(
                _Value);

            this.Set(
                _Name,
                tempVal);
        }

        public void Set(
            Enum _Name,
            XmlDocument _Value)
        {
            this.Set(
                _Name.ToString(),
                _Value);
        }

        /// <summary>
        /// Encodes the document's markup as Base64 so it is kept as plain text rather than becoming
        /// child elements of the value.
        /// </summary>
        public void Set(
            String _Name,
            XmlDocument _Value)
        {
            DalneNorAssertException.Assert(
                (_Value != null),
                "Missing _Value");

            String encodedValue = Base64.EncodeBase64(_Value.OuterXml);

            this.Set(
                _Name,
                encodedValue);
        }
        #endregion

        #region instance properties

    		
        /// <summary>
        /// Element from the last Find or Set; Clear resets it, and so does a Find for a different
        /// name.
        /// </summary>
        protected XmlNode ValueNode
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return this.zValueNodeField; }
            [System.Diagnostics.DebuggerStepThrough()]
            set { this.zValueNodeField = value; }
        }

    		
        protected XmlDocument WorkingDocument
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return this.zWorkingDocumentField; }
            [System.Diagnostics.DebuggerStepThrough()]
            set { this.zWorkingDocumentField = value; }
        }

    		
        /// <summary>
        /// Set to true by each Set overload that writes a value; only this class and its subclasses
        /// can assign it, and Clone copies it.
        /// </summary>
        public Boolean IsUpdated
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return this.zIsUpdated; }
            [System.Diagnostics.DebuggerStepThrough()]
            protected set { this.zIsUpdated = value; }
        }

    		
        /// <summary>
        /// Read by the string, list and typed Get overloads except the one that takes an explicit
        /// flag; a list item that fails to parse still throws.
        /// </summary>
        public Boolean ThrowExceptionAtFail
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return this.zThrowExceptionAtFailField; }
            [System.Diagnostics.DebuggerStepThrough()]
            set { this.zThrowExceptionAtFailField = value; }
        }

        public bool TreatEmptyAsNull
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return zTreatEmptyAsNullField; }
            [System.Diagnostics.DebuggerStepThrough()]
            set { zTreatEmptyAsNullField = value; }
        }

        /// <summary>
        /// The constructors apply this flag to the document; setting it afterwards changes only the
        /// flag.
        /// </summary>
        public Boolean PreserveWhitespace
        {
            [System.Diagnostics.DebuggerStepThrough()]
            get { return this.zPreserveWhitespaceField; }
            [System.Diagnostics.DebuggerStepThrough()]
            set { this.zPreserveWhitespaceField = value; }
        }

        #endregion
    }
}
