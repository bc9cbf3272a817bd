/*
 * Lists the kinds of proofing sub-item, numbered 0 to 8, with Generic as the default zero value.
 * New members belong at the end so that existing numbers stay the same.
 */
namespace TeltaNia.BRAVELIA.Data.FromServer
{
    using System;

    [Serializable]
    public enum ProofingSubItemType
    {
        Generic,
        MobileNumberVerificationOneTimePin,
        EmailAddressVerificationOneTimePin,
        GoogleAuthenticatorOneTimePin,
        ChallengeResponseFullVisible,
        ChallengeResponsePartialVisible,
        ChallengeResponsePartialVerification,
        ChallengeResponseFullVerification,
        OrganizationalManager
    }
}
