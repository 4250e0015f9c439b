using UnityEngine;

public static class EventAdWingChecker
{
    /// <summary>The timer object of the event ads.</summary>
    private static GameObject timerObj;

    public static void DestroyObj()
    {
        Object.Destroy(timerObj);
        timerObj = null;
    }
}
