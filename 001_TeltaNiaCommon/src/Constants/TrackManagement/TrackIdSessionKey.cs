/*
 * Two keys for session slots that hold the previous and current track identifiers.
 */
namespace TeltaNia.Common.Constants.TrackManagement {
    public enum TrackIdSessionKey {
        PreviousTrackId = 0,
        CurrentTrackId = 1
    }
}
