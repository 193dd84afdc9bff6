/*
 * Builds analytics events with shared parameters and passes them to DalmevanTrackersAPI.Track.
 * TrackAppOpen starts a session with a new GUID, and session_id stays null in any event sent
 * before it runs. SetConsent decides whether the GDPR IDFA or a placeholder is sent.
 */
using System.Collections.Generic;
using System.Linq;
using Dalmevan.Sauce.Internal.GDPR;

namespace Dalmevan.Sauce.Internal.Analytics.Trackers
{
  public static class DalmevanTrackers
  {
    const string TAG = "DalmevanTrackers";

    /// <summary>
    /// Defaults to false, so the IDFA is withheld until SetConsent(true).
    /// </summary>
    static bool _consent;
    const string os = "android";

    static string _sessionId;

    public static void SetConsent(bool consent)
    {
      _consent = consent;
    }

    public static void TrackAppOpen()
    {
      _sessionId = System.Guid.NewGuid().ToString();

      TrackEvent("app_open");
    }

    public static void TrackFsShown()
    {
      TrackEvent("fs_shown");
    }

    public static void TrackRvShown()
    {
      TrackEvent("rv_shown");
    }
    
    /// <summary>
    /// videoName must not be null; "videos/promo.mp4" is sent as "promo.mp4". Unlike TrackEvent, it
    /// adds no idfa or app_version, and it passes true as Track's last argument.
    /// </summary>
    public static void TrackCrossPromoEvent(string eventName, string promotedBundleId, string videoName)
    {
      Dictionary<string, string> parameters = new Dictionary<string, string>
      {
        { "bundle_id_source_game",       UnityEngine.Application.identifier},
        { "bundle_id_promoted_game",     promotedBundleId},
        { "video_name",                  videoName.Split('/').Last() }, // Extract name only
        { "platform",                    os }, //Because it's cross promo event, we need to know from which platform the event comes
        { "session_id",                  _sessionId }, //Because it could occur in mid session, we need to backup it again
        { "voodoosauce_version",         "3.4.0" }  
      };

      var trackersParams = new TrackersParams { event_name = eventName, parameters = parameters };
      
      DalmevanTrackersAPI.Track(trackersParams, null, null, true);
    }
    
    /// <summary>
    /// Adds the shared keys to the caller's dictionary or to a new one; Dictionary.Add throws if a
    /// passed dictionary already holds one of them.
    /// </summary>
    static void TrackEvent(string eventName, Dictionary<string, string> parameters = null)
    {
      if (parameters == null)
        parameters = new Dictionary<string, string>();

      parameters.Add("bundle_id", UnityEngine.Application.identifier);
      parameters.Add("voodoosauce_version", "3.4.0");
      parameters.Add("app_version", UnityEngine.Application.version);
      parameters.Add("session_id", _sessionId);
      parameters.Add("platform", os);
      parameters.Add("idfa", _consent ? DalmevanGDPR.GetIDFA() : "no_consent_given");
    
      // Generic param
      parameters.Add("__localisation", "true");

      DalmevanTrackersAPI.Track(new TrackersParams {event_name = eventName, parameters = parameters}, null, null, false);
    }
  }
}
