namespace TeltaNia.Common.Constants
{
    /// <summary>
    /// Defines the keys utilized when store to session or retrieve from session to workflow across data requests.
    /// </summary>
    public enum BackendServerSessionKey
    {
        /// <summary>
        /// The key used when storing/retrieving Action-path category into/from session. 
        /// </summary>
        TrackController_TrackCategory,
        /// <summary>
        /// The key used when storing/retrieving Action-path identifier into/from session. 
        /// </summary>
        TrackController_TrackId,
        /// <summary>
        /// The key used when storing/retrieving Client Tag of Action-path into/from session. 
        /// </summary>
        TrackController_TrackTag,
        /// <summary>
        /// The key used when storing/retrieving Web browser Tag of Action-path into/from session. 
        /// </summary>
        TrackController_ClientTag,
        /// <summary>
        /// The key used when storing/retrieving Client GUID of Action-path into/from session. 
        /// </summary>
        TrackController_TrackGuid,
        /// <summary>
        /// The key used when storing/retrieving WebApp GUID of Action-path into/from session. 
        /// </summary>
        TrackController_TrackOperationId,
        /// <summary>
        /// The key used when storing/retrieving Action-path configuration into/from session. 
        /// </summary>
        TrackController_TrackConfiguration,
        /// <summary>
        /// The key used when storing/retrieving Action-path into/from session. 
        /// </summary>
        TrackController_ActionPath,
        /// <summary>
        /// The key used when storing/retrieving X Authentication-path into/from session. 
        /// </summary>
        TrackController_AuthenticationPath,
        /// <summary>
        /// The key used when storing/retrieving Client-profile identifier into/from session. 
        /// </summary>
        TrackController_ClientProfileId,
        /// <summary>
        /// The key used when storing/retrieving Action-path counter-group into/from session. 
        /// </summary>
        TrackController_CounterGroup,
        /// <summary>
        /// The key used when storing/retrieving Action-path counter-operation into/from session. 
        /// </summary>
        TrackController_CounterOperation,
        /// <summary>
        /// The key used when storing/retrieving Action-path counter-task into/from session. 
        /// </summary>
        TrackController_CounterTask,
        /// <summary>
        /// The key used when storing/retrieving X Post Action-path into/from session. 
        /// </summary>
        TrackController_PostActionPath,
        /// <summary>
        /// The key used when storing/retrieving indicator that action path Identify User is bypassed into/from session. 
        /// </summary>
        TrackController_BypassIdentifyUserStepAllowed,
        /// <summary>
        /// The key used when storing/retrieving authorization ticket into/from session. 
        /// </summary>
        AuthorizationTicket,
        /// <summary>
        /// The key used when storing/retrieving domain type into/from session. 
        /// </summary>
        InfoDomainType,
        /// <summary>
        /// The key used when storing/retrieving domain name into/from session. 
        /// </summary>
        InfoDomainName,
        /// <summary>
        /// The key used when storing/retrieving license into/from session. 
        /// </summary>
        InfoLicense,
        /// <summary>
        /// The key used when storing/retrieving user-name into/from session. 
        /// </summary>
        InfoUserName,
        /// <summary>
        /// The key used when storing/retrieving load user from remote Active-Directory tick into/from session. 
        /// </summary>
        ViewUserDetailLoadUserFromRemoteAD,
        /// <summary>
        /// The key used when storing/retrieving runtime information into/from session. 
        /// </summary>
        RuntimeInfo,
        /// <summary>
        /// The key used when storing/retrieving Okta cloud handler into/from session. 
        /// </summary>
        ThirdPartyOktaCloudHandler,
        /// <summary>
        /// The key used when storing/retrieving Duo Security settings into/from session. 
        /// </summary>
        ThirdPartyDuoSecuritySettings,
        /// <summary>
        /// The key used when storing/retrieving Duo Security handler into/from session. 
        /// </summary>
        ThirdPartyDuoSecurityHandler,
    }

    /// <summary>
    /// Defines storage-mode of Challenge/Response-data.
    /// </summary>
    public enum ChallengeResponseStorageMode
    {
        /// <summary>
        /// Undefined values cannot be used for operative use.
        /// </summary>
        Undefined = 0,
        /// <summary>
        /// Use hashing for storing as session represnetation value and verification value.
        /// </summary>
        Hashed = 1,
        /// <summary>
        /// Use encryption for storing as session represnetation value and verification value.
        /// </summary>
        Encrypted = 2,
        /// <summary>
        /// Use combied flow.
        /// Hasing is used when storing as session representation value.
        /// Encryption is used when storing as verification value.
        /// </summary>
        Combined = 3
    }

    /// <summary>
    /// Where an email PIN address is taken from; 0 means not set.
    /// </summary>
    public enum EmailPinSources
    {
        /// <summary>
        /// Default value when nothing is chosen.
        /// </summary>
        Undefined = 0,
        /// <summary>
        /// Reads the email attribute from the user context.
        /// </summary>
        UserContextEmailAttribute = 1,
        /// <summary>
        /// Uses the primary email from the user information.
        /// </summary>
        UserInformationPrimaryEmail = 2,
        /// <summary>
        /// Uses the secondary email from the user information.
        /// </summary>
        UserInformationSecondaryEmail = 3
    }
}
