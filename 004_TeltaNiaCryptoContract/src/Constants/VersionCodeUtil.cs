/*
 * Converts between VersionCode values and their one-character format codes. MapToChar turns V2, V3
 * and V4 into '2', '3' and '4' and everything else into '0'. MapToVersionCode searches every enum
 * value for one whose code matches and falls back to Undefined.
 */
namespace TeltaNia.Crypto.Contract.Constants
{
    using System;

    public static class VersionCodeUtil
    {
       /// <summary>
       /// V1 falls into the default branch and maps to '0' like Undefined, so only V2, V3 and V4
       /// survive a round trip.
       /// </summary>
       public static char MapToChar(VersionCode _Version)
       {
          var result = 'x';
          switch (_Version)
          {
             case VersionCode.Undefined:
                {
                   result = '0';
                   break;
                }
             case VersionCode.V2:
                {
                   result = '2';
                   break;
                }
             case VersionCode.V3:
                {
                   result = '3';
                   break;
                }
             case VersionCode.V4:
                {
                   result = '4';
                   break;
                }
             default:
                {
                   result = '0';
                   break;
                }
          }
          return result;
       }

       /// <summary>
       /// Example: '3' returns V3; '1' and 'x' match nothing and return Undefined; '0' returns
       /// Undefined because Enum.GetValues lists the zero value first.
       /// </summary>
       public static VersionCode MapToVersionCode(this char _VersionChar)
       {
          var result = VersionCode.Undefined;
          foreach (VersionCode item in Enum.GetValues(typeof(VersionCode)))
          {
             if (VersionCodeUtil.MapToChar(item) == _VersionChar)
             {
                result = item;
                break;
             }
          }
          return result;
       }
    }
}
