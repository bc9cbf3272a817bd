using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using TeltaNia.Common.Config;

namespace TeltaNia.Common.Util
{
    /// <summary>
    /// Builds a one-line or multi-line text dump of an object's values. Values are appended in call
    /// order; null or invalid strings, null objects and empty lists or dictionaries add nothing.
    /// </summary>
    [DebuggerStepThrough]
    public class ToStringUtil
    {

        /// <summary>
        /// Default for UseNewline, read once per instance in the parameterless constructor.
        /// </summary>
        private static readonly ConfigBoolean SeparateWithNewline
            = new ConfigBoolean("SeparateWithNewline", false, ConfigBase.ConfigSource.RegistryPasswordManager);


        private readonly string objectname;
        /// <summary>
        /// Stays empty when no object name is given, so a nested instance yields only its joined
        /// values with no braces.
        /// </summary>
        private string result = "";
        /// <summary>
        /// Set after a value is written, so the separator goes before the next value and never
        /// after the last one.
        /// </summary>
        private bool needSeparator;
        private bool useNewline;
        private string separatorCharacter = ": ";


        /// <summary>
        /// Newline instead comma between values. Default is false
        /// </summary>
        public bool UseNewline
        {
            get { return useNewline; }
            set { useNewline = value; }
        }


        /// <summary>
        /// @RuleAlias{usenewline}
        /// </summary>
        public bool Usenewline
        {
            get { return UseNewline; }
            set { UseNewline = value; }
        }

        public string SeparatorCharacter
        {
            get { return separatorCharacter; }
            set { separatorCharacter = value; }
        }



        public ToStringUtil()
        {
            // Every other constructor chains here, so each instance starts from the configured
            // newline setting.
            UseNewline = SeparateWithNewline.Value();
        }


        public ToStringUtil(string _objectName)
            : this()
        {
            objectname = _objectName;
            // Uses the current SeparatorCharacter; setting it later does not change this prefix.
            // ToString adds the closing brace only when objectname is set.
            result = objectname + SeparatorCharacter + "{";
        }


        public ToStringUtil(Type _objectName) :
            this()
        {
            // Keeps only the part after the last dot, so "A.B.Person" gives "Person: {". A name
            // with no dot, or a dot only at index 0, is kept whole.
            string objname = _objectName.ToString();
            int pos = objname.LastIndexOf('.');
            if (pos > 0)
            {
                objname = objname.Substring(pos + 1);
            }
            objectname = objname;
            result = objectname + SeparatorCharacter + "{";
        }


        private void addSeparator()
        {
            if (needSeparator)
            {
                // Example: values "a" and "b" give "a, b" by default, or "a", CRLF, "b" with
                // UseNewline.
                if (UseNewline)
                {
                    result += "\r\n";
                }
                else
                {
                    result += ", ";
                }
                needSeparator = false;
            }
        }


        /// <summary>
        /// Add information in value in string representation
        /// </summary>
        /// <param name="_value"></param>
        public void Add(string _value)
        {
            // Only strings StringUtil accepts are written; any other input leaves both the text
            // and the separator state unchanged.
            if (StringUtil.IsValid(_value))
            {
                addSeparator();
                result += _value;
                needSeparator = true;
            }
        }


        /// <summary>
        /// Add information in value in string representation, but don't start a new
        /// row after the addition (ie do not use separate character)
        /// if value not null
        /// </summary>
        /// <param name="_value"></param>
        public void AddNoSeparator(String _value)
        {
            // needSeparator is left as it is, so the next value is appended with no separator and
            // these pieces join into one value.
            if (StringUtil.IsValid(_value))
            {
                addSeparator();
                result += _value;
            }
        }


        /// <summary>
        /// Add information in string representation in _value
        /// (ie all object in the list gets value)
        /// </summary>
        /// <param name="_value"></param>
        public void Add(IList _value)
        {
            if (_value != null && _value.Count > 0)
            {
                // Items go into a nameless inner instance, which adds no braces of its own, so the
                // outer braces here are the only ones. Example: list [1, 2] gives "{1, 2}".
                ToStringUtil values = new ToStringUtil();
                foreach (object vObj in _value)
                {
                    values.Add(vObj);
                }

                addSeparator();
                result += "{";
                // Goes through Add(string) so that needSeparator is set after the closing brace.
                Add(values.ToString());
                result += "}";

            }
        }


        /// <summary>
        /// Add information in value in generic list with string representation
        /// (ie all object in the list gets value)
        /// </summary>
        /// <typeparam name="T">Object types in list</typeparam>
        /// <param name="_Value">Generic list of object to add</param>
        public void Add<T>(IList<T> _Value)
        {

            if (_Value != null && _Value.Count > 0)
            {

                if (_Value != null && _Value.Count > 0)
                {

                    // Same output as the IList overload, for generic lists that do not implement
                    // the non-generic IList.
                    ToStringUtil values = new ToStringUtil();

                    foreach (T vObj in _Value)
                    {
                        values.Add(vObj);
                    }

                    addSeparator();
                    result += "{";
                    Add(values.ToString());
                    result += "}";
                }
            }
        }


        /// <summary>
        /// Add information in _value in dictionary
        /// (ie all object in the dictionary gets value)
        /// </summary>
        /// <param name="_value"></param>
        public void Add(Dictionary<string, string> _value)
        {
            if (_value != null && _value.Count > 0)
            {
                ToStringUtil values = new ToStringUtil();
                foreach (KeyValuePair<string, string> vObj in _value)
                {
                    // Each pair becomes "key" + SeparatorCharacter + "value" in the inner
                    // instance. The inner instance keeps the default ": ", not this instance's
                    // SeparatorCharacter.
                    values.Add(vObj.Key, vObj.Value);
                }

                addSeparator();
                result += "{";
                Add(values.ToString());
                result += "}";

            }
        }


        /// <summary>
        /// Just adds the ToStringUtil from the the sub object if not
        /// null
        /// </summary>
        /// <param name="_value"></param>
        public void Add(Object _value)
        {
            if (_value != null)
            {
                // Lists are sent on to the IList overload so their items are listed, since their
                // ToString gives only the type name.
                if (_value is IList)
                {
                    Add((IList)_value);
                    return;
                }

                Add(_value.ToString());
            }
        }


        /// <summary>
        /// Add a label and a value to the string
        /// </summary>
        /// <param name="_label"></param>
        /// <param name="_value"></param>
        public void Add(string _label, Object _value)
        {
            // The value is formatted first, so the label is written only when there is something
            // to show. A null value or an empty list leaves out the whole pair.
            ToStringUtil obj = new ToStringUtil();
            obj.Add(_value);
            if (obj.ToString().Length > 0)
            {
                Add(_label + SeparatorCharacter + obj?.ToString());
            }
        }


        public override string ToString()
        {
            if (objectname != null)
            { return result + "}"; }
            else
            { return result; }
        }
    }
}
