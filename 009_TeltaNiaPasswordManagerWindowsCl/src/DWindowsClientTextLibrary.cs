using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace TeltaNia.PasswordManager.WindowsClient.Common
{
    /// <summary>
    /// Root of the serialized text library (PMWindowsClient.TextLibrary.xml): the library's locale
    /// settings and its locales. As in the client configuration, the child elements use the empty
    /// namespace.
    /// </summary>
    [Serializable]
    [XmlRoot("WindowsClientTextLibrary", Namespace = "http://www.teltania.com/WindowsClient")]
    public class DWindowsClientTextLibrary
    {
        [XmlElement("TextLibrarySettings", Namespace = "")]
        public DTextLibrarySettings TextLibrarySettings { get; set; }

        [XmlArray("Locales", Namespace = "")]
        public List<DLocale> Locales { get; set; }
    }

    /// <summary>
    /// ForcedLocale and DefaultLocale name a locale, or hold "DefinedInWindowClientConfig" to leave
    /// the choice to the client configuration's options of the same names.
    /// </summary>
    [Serializable]
    [XmlType("TextLibrarySettings")]
    public class DTextLibrarySettings
    {
        [XmlAttribute("ForcedLocale")]
        public string ForcedLocale { get; set; }

        [XmlAttribute("DefaultLocale")]
        public string DefaultLocale { get; set; }
    }

    /// <summary>
    /// One locale: its settings and its texts.
    /// </summary>
    [Serializable]
    [XmlType("Locale")]
    public class DLocale
    {
        [XmlElement("LocaleSettings")]
        public DLocaleSettings LocaleSettings { get; set; }

        [XmlArray("Texts")]
        public List<DText> Texts { get; set; }
    }

    /// <summary>
    /// The locale's culture name (e.g. "en", "de-CH") and the locale whose texts fill its gaps.
    /// </summary>
    [Serializable]
    [XmlType("LocaleSettings")]
    public class DLocaleSettings
    {
        [XmlAttribute("Name")]
        public string Name { get; set; }

        [XmlAttribute("BaseLocale")]
        public string BaseLocale { get; set; }
    }

    /// <summary>
    /// One UI text under its id; a literal "\n" in the value becomes a line break.
    /// </summary>
    [Serializable]
    [XmlType("Text")]
    public class DText
    {
        [XmlAttribute("TextId")]
        public string TextId { get; set; }

        [XmlAttribute("TextValue")]
        public string TextValue { get; set; }
    }
}
