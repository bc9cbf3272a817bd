// Stand-in for Windows' ADSI COM library (ActiveDs): only the NameTranslate members and the
// ADS_NAME_INITTYPE_ENUM and ADS_NAME_TYPE_ENUM values that TeltaNia.Common's DomainInfo calls.
// There is no directory here: a name can be read back only in the format it was set in; any other format is not
// found, as ADSI answers when no domain controller can translate the name.
using System;
using System.Runtime.InteropServices;

namespace ActiveDs
{
    public enum ADS_NAME_INITTYPE_ENUM
    {
        ADS_NAME_INITTYPE_GC = 3
    }

    public enum ADS_NAME_TYPE_ENUM
    {
        ADS_NAME_TYPE_NT4 = 3,
        ADS_NAME_TYPE_USER_PRINCIPAL_NAME = 9
    }

    public class NameTranslate
    {
        private const int E_ADS_NAME_NOT_FOUND = unchecked((int)0x80072116);

        private int _setType;
        private string _name;

        /// <summary>
        /// There is no directory to bind to, so nothing is bound.
        /// </summary>
        public void Init(int lnSetType, string bstrADsPath)
        {
        }

        public void Set(int lnSetType, string bstrADsPath)
        {
            _setType = lnSetType;
            _name = bstrADsPath;
        }

        public string Get(int lnFormatType)
        {
            if (_name == null || lnFormatType != _setType)
            {
                throw new COMException("Name translation: could not find the name or insufficient right to see name.", E_ADS_NAME_NOT_FOUND);
            }
            return _name;
        }
    }
}
