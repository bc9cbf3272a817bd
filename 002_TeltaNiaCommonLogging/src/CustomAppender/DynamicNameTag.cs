/*
 * Enumerates the dynamic name tags; Undefined is first, so it is the zero default.
 */
namespace TeltaNia.Common.Logging.CustomAppender
{
    public enum DynamicNameTag
    {
        Undefined,
        TagOrganizationId,
        TagUserContextId,
        TagUserContextType,
        TagUserContextName,
        TagOperationName,
        TagProfileId
    }
}
