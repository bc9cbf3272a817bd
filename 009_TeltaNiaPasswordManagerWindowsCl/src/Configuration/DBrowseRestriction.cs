/*
 * Maps one browse rule onto the attributes of a BrowseRestriction XML element so that
 * XmlSerializer can read and write it; the class holds data only and does no matching. Every value
 * is a plain string except the ignore-case options. As a result, a misspelt Type, Behavior or
 * match method is not rejected when the XML loads and passes on unchanged as text. Each criterion
 * is a fixed group of properties: value, method, ignore-case and variant. The two header groups
 * also have an attribute name.
 */
using System;
using System.Xml.Serialization;

namespace TeltaNia.PasswordManager.WindowsClient.Common.Configuration
{
    /// <summary>
    /// One rule of the BrowseRestrictions array: whether it is on (Status), what it does (Type
    /// "allow"/"deny", Behavior "visible"/"hidden"), where it applies (Phase, Scope, SourceFrame,
    /// TargetFrame) and its match criteria. Each criterion has a value, a match method (such as
    /// "regexp" or "nregexp"; empty means the criterion is not used), an ignore-case option and a
    /// regular expression variant; header criteria also name the header (MatchAttribute).
    /// </summary>
    [Serializable, XmlType("BrowseRestriction")]
    public class DBrowseRestriction
    {
        /// <summary>
        /// Each XML name is fixed in its XmlAttribute, so renaming a property keeps existing files
        /// readable. Changing the string instead makes XmlSerializer skip the old attribute in
        /// every stored file without any error.
        /// </summary>
        [XmlAttribute("Status")]
        public string Status { get; set; }
        [XmlAttribute("Info")]
        public string Info { get; set; }
        /// <summary>
        /// XmlSerializer accepts any text for these string attributes, so a Type or Behavior
        /// outside the listed values loads without complaint.
        /// </summary>
        [XmlAttribute("Type")]
        public string Type { get; set; }
        [XmlAttribute("Behavior")]
        public string Behavior { get; set; }
        [XmlAttribute("Phase")]
        public string Phase { get; set; }
        [XmlAttribute("Scope")]
        public string Scope { get; set; }
        [XmlAttribute("SourceFrame")]
        public string SourceFrame { get; set; }
        [XmlAttribute("TargetFrame")]
        public string TargetFrame { get; set; }
        /// <summary>
        /// An absent string attribute leaves the property null, while an attribute written as empty
        /// gives an empty string. Both forms can reach the code that reads the rule.
        /// </summary>
        [XmlAttribute("SourceUrlMatchValue")]
        public string SourceUrlMatchValue { get; set; }
        [XmlAttribute("SourceUrlMatchMethod")]
        public string SourceUrlMatchMethod { get; set; }
        /// <summary>
        /// Bool attributes are read as xsd:boolean: only true, false, 1 and 0 load, any other text
        /// makes deserialization throw, and an absent attribute leaves false.
        /// </summary>
        [XmlAttribute("SourceUrlMatchOptionIgnoreCase")]
        public bool SourceUrlMatchOptionIgnoreCase { get; set; }
        [XmlAttribute("SourceUrlMatchOptionRegExpVariant")]
        public string SourceUrlMatchOptionRegExpVariant { get; set; }
        /// <summary>
        /// From here on, each request criterion repeats the same four-part pattern as the source
        /// URL. A new criterion needs all four properties, each with its own attribute name.
        /// </summary>
        [XmlAttribute("RequestMethodMatchValue")]
        public string RequestMethodMatchValue { get; set; }
        [XmlAttribute("RequestMethodMatchMethod")]
        public string RequestMethodMatchMethod { get; set; }
        [XmlAttribute("RequestMethodMatchOptionIgnoreCase")]
        public bool RequestMethodMatchOptionIgnoreCase { get; set; }
        [XmlAttribute("RequestMethodMatchOptionRegExpVariant")]
        public string RequestMethodMatchOptionRegExpVariant { get; set; }
        [XmlAttribute("RequestReferrerUrlMatchValue")]
        public string RequestReferrerUrlMatchValue { get; set; }
        [XmlAttribute("RequestReferrerUrlMatchMethod")]
        public string RequestReferrerUrlMatchMethod { get; set; }
        [XmlAttribute("RequestReferrerUrlMatchOptionIgnoreCase")]
        public bool RequestReferrerUrlMatchOptionIgnoreCase { get; set; }
        [XmlAttribute("RequestReferrerUrlMatchOptionRegExpVariant")]
        public string RequestReferrerUrlMatchOptionRegExpVariant { get; set; }
        [XmlAttribute("RequestResourceTypeMatchValue")]
        public string RequestResourceTypeMatchValue { get; set; }
        [XmlAttribute("RequestResourceTypeMatchMethod")]
        public string RequestResourceTypeMatchMethod { get; set; }
        [XmlAttribute("RequestResourceTypeMatchOptionIgnoreCase")]
        public bool RequestResourceTypeMatchOptionIgnoreCase { get; set; }
        [XmlAttribute("RequestResourceTypeMatchOptionRegExpVariant")]
        public string RequestResourceTypeMatchOptionRegExpVariant { get; set; }
        [XmlAttribute("RequestTransitionTypeMatchValue")]
        public string RequestTransitionTypeMatchValue { get; set; }
        [XmlAttribute("RequestTransitionTypeMatchMethod")]
        public string RequestTransitionTypeMatchMethod { get; set; }
        [XmlAttribute("RequestTransitionTypeMatchOptionIgnoreCase")]
        public bool RequestTransitionTypeMatchOptionIgnoreCase { get; set; }
        [XmlAttribute("RequestTransitionTypeMatchOptionRegExpVariant")]
        public string RequestTransitionTypeMatchOptionRegExpVariant { get; set; }
        [XmlAttribute("RequestUrlMatchValue")]
        public string RequestUrlMatchValue { get; set; }
        [XmlAttribute("RequestUrlMatchMethod")]
        public string RequestUrlMatchMethod { get; set; }
        [XmlAttribute("RequestUrlMatchOptionIgnoreCase")]
        public bool RequestUrlMatchOptionIgnoreCase { get; set; }
        [XmlAttribute("RequestUrlMatchOptionRegExpVariant")]
        public string RequestUrlMatchOptionRegExpVariant { get; set; }
        [XmlAttribute("RequestMimeTypeMatchValue")]
        public string RequestMimeTypeMatchValue { get; set; }
        [XmlAttribute("RequestMimeTypeMatchMethod")]
        public string RequestMimeTypeMatchMethod { get; set; }
        [XmlAttribute("RequestMimeTypeMatchOptionIgnoreCase")]
        public bool RequestMimeTypeMatchOptionIgnoreCase { get; set; }
        [XmlAttribute("RequestMimeTypeMatchOptionRegExpVariant")]
        public string RequestMimeTypeMatchOptionRegExpVariant { get; set; }
        /// <summary>
        /// Only the two header groups have this extra property, so they are the only criteria with
        /// five attributes instead of four.
        /// </summary>
        [XmlAttribute("RequestHeaderMatchAttribute")]
        public string RequestHeaderMatchAttribute { get; set; }
        [XmlAttribute("RequestHeaderMatchValue")]
        public string RequestHeaderMatchValue { get; set; }
        [XmlAttribute("RequestHeaderMatchMethod")]
        public string RequestHeaderMatchMethod { get; set; }
        [XmlAttribute("RequestHeaderMatchOptionIgnoreCase")]
        public bool RequestHeaderMatchOptionIgnoreCase { get; set; }
        [XmlAttribute("RequestHeaderMatchOptionRegExpVariant")]
        public string RequestHeaderMatchOptionRegExpVariant { get; set; }
        [XmlAttribute("ResponseMimeTypeMatchValue")]
        public string ResponseMimeTypeMatchValue { get; set; }
        [XmlAttribute("ResponseMimeTypeMatchMethod")]
        public string ResponseMimeTypeMatchMethod { get; set; }
        [XmlAttribute("ResponseMimeTypeMatchOptionIgnoreCase")]
        public bool ResponseMimeTypeMatchOptionIgnoreCase { get; set; }
        [XmlAttribute("ResponseMimeTypeMatchOptionRegExpVariant")]
        public string ResponseMimeTypeMatchOptionRegExpVariant { get; set; }
        /// <summary>
        /// The response header group mirrors the request header group property for property,
        /// including the header name.
        /// </summary>
        [XmlAttribute("ResponseHeaderMatchAttribute")]
        public string ResponseHeaderMatchAttribute { get; set; }
        [XmlAttribute("ResponseHeaderMatchValue")]
        public string ResponseHeaderMatchValue { get; set; }
        [XmlAttribute("ResponseHeaderMatchMethod")]
        public string ResponseHeaderMatchMethod { get; set; }
        [XmlAttribute("ResponseHeaderMatchOptionIgnoreCase")]
        public bool ResponseHeaderMatchOptionIgnoreCase { get; set; }
        /// <summary>
        /// When serializing, the attributes are written in declaration order, so the order here
        /// affects only the file's layout, not reading.
        /// </summary>
        [XmlAttribute("ResponseHeaderMatchOptionRegExpVariant")]
        public string ResponseHeaderMatchOptionRegExpVariant { get; set; }
    }
}
