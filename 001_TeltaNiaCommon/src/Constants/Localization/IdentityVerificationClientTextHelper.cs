using TeltaNia.Common.Exceptions;
using System;

namespace TeltaNia.Common.Constants.Localization
{
    public static class IdentityVerificationClientTextHelper
    {
        /// <summary>
        /// Convert an enum of type IdentityVerificationClientTextId, to a string used in getting localized text
        /// </summary>
        /// <param name="clientTextId"></param>
        /// <returns></returns>
        public static string ToString(IdentityVerificationClientTextId clientTextId)
        {
            string strClientTextId = clientTextId.ToString();

            // For example, a member named Title gives "IdentityVerificationClient_Title". Renaming
            // an enum member changes the key and breaks the text lookup.
            return "IdentityVerificationClient_" + strClientTextId;
        }
    }

    public static class HelpDeskClientTextHelper
    {
        /// <summary>
        /// Convert an enum of type HelpDeskClientTextId, to a string used in getting localized text
        /// </summary>
        /// <param name="clientTextId"></param>
        /// <returns></returns>
        public static string ToString(HelpDeskClientTextId clientTextId)
        {
            string strClientTextId = clientTextId.ToString();

            // Same pattern with the "HelpDeskClient_" prefix, so keys for different clients with
            // the same member name do not collide.
            return "HelpDeskClient_" + strClientTextId;
        }
    }

    public static class MessagesHelper
    {
        /// <summary>
        /// Convert an enum of type Messages, to a string used in getting localized text
        /// </summary>
        /// <param name="clientTextKey"></param>
        /// <returns></returns>
        public static string ToString(Messages clientTextKey)
        {
            // No prefix: the member name itself is the lookup key, so member names must match the
            // text keys exactly.
            return clientTextKey.ToString();
        }
    }

    public static class SelfServiceClientTextHelper
    {
        /// <summary>
        /// Convert an enum of type SelfServiceClientTextId, to a string used in getting localized text
        /// </summary>
        /// <param name="clientTextIdTextId"></param>
        /// <returns></returns>
        public static string ToString(SelfServiceClientTextId clientTextIdTextId)
        {
            string strClientTextId = clientTextIdTextId.ToString();

            // Key is "SelfServiceClient_" plus the member name.
            return "SelfServiceClient_" + strClientTextId;
        }
    }
}
