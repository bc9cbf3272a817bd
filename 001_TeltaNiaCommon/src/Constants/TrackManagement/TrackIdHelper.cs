/*
 * Saves a TrackIdX enum value in ASP.NET session state as its name, keyed by a TrackIdSessionKey's
 * name, and parses it back. Both methods first assert that the session exists.
 */
using TeltaNia.Common.Exceptions;
using System;
using System.Web.SessionState;

namespace TeltaNia.Common.Constants.TrackManagement
{
    public static class TrackIdHelper
    {
        public static void SaveInSession(HttpSessionState _Session, TrackIdSessionKey _SessionKey, TrackIdX _Value)
        {
            DalneNorAssertException.Assert(_Session != null, "Missing Session");
            _Session[_SessionKey.ToString()] = _Value.ToString();
        }

        public static void ReadFromSession(HttpSessionState _Session, TrackIdSessionKey _SessionKey, out TrackIdX _Value)
        {
            DalneNorAssertException.Assert(_Session != null, "Missing Session");
            // A missing or non-string entry becomes marker text that no enum name can match, so
            // parsing fails and it surfaces as the DalneNorSystemException below.
            var strValue = _Session[_SessionKey.ToString()] as string ?? "** No value **";

            try
            {
                _Value = (TrackIdX)Enum.Parse(typeof(TrackIdX), strValue);
            }
            catch (ArgumentException ex)
            {
                throw new DalneNorSystemException($"Failed reading TrackIdX from Session with key '{_SessionKey}', found '{strValue}'", ex);
            }
        }
    }

}
