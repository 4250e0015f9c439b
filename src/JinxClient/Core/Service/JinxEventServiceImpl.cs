/*
 * A lazily made, resettable shared instance that saves the full event list and the user's
 * joined-event results as JSON text in SunnyPlayerPrefs.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PreviewLabs;

public class JinxEventServiceImpl
{
    private static JinxEventServiceImpl _sharedInstance;
    private bool isDownLoadingEventList;

    public static JinxEventServiceImpl sharedInstance
    {
        get
        {
            if (_sharedInstance == null)
            {
                _sharedInstance = new JinxEventServiceImpl();
            }
            return _sharedInstance;
        }
    }

    /// <summary>
    /// The next sharedInstance read makes a fresh object, with isDownLoadingEventList back at
    /// false.
    /// </summary>
    public static void ClearsharedInstance()
    {
        _sharedInstance = null;
    }

    public bool GetDownLoadingEventListStatus()
    {
        return isDownLoadingEventList;
    }

    public void SetAllEventList(JObject allEvents)
    {
        // Saved without whitespace, as one line of JSON.
        SunnyPlayerPrefs.Set("AllEventList", allEvents.ToString(Formatting.None));
    }

    public void SetUserJoinedEvtResults(JObject joinedEvents)
    {
        SunnyPlayerPrefs.Set("UserJoinedEvtResults", joinedEvents.ToString(Formatting.None));
    }
}
