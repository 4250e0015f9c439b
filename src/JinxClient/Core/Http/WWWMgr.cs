/*
 * Sends form POSTs as coroutines on one WWWMgr kept on gobjMgr and hands each finished request,
 * with the caller's pars, to the success or failure callback.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

public class WWWMgr : ViewBase
{
    private static WWWMgr _instance;

    public static WWWMgr instance
    {
        get
        {
            if (_instance == null)
            {
                // Reuses a WWWMgr already on gobjMgr.
                _instance = gobjMgr.GetComponent<WWWMgr>() ?? gobjMgr.AddComponent<WWWMgr>();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Returns at once, and a callback runs on a later frame; timeout is in seconds, with 0 meaning
    /// no limit.
    /// </summary>
    public void StartUWRPost(string url, WWWForm form, Action<UnityWebRequest, object> onSuccess, Action<UnityWebRequest, object> onFail, object pars = null, int timeout = 10)
    {
        StartCoroutine(UWRPost(url, form, onSuccess, onFail, pars, timeout));
    }

    private IEnumerator UWRPost(string url, WWWForm form, Action<UnityWebRequest, object> onSuccess, Action<UnityWebRequest, object> onFail, object pars, int timeout)
    {
        UnityWebRequest www = UnityWebRequest.Post(url, form);
        www.timeout = timeout;
        yield return www.SendWebRequest();
        // Network failures, timeouts and HTTP error codes all set error and so reach onFail.
        if (string.IsNullOrEmpty(www.error))
        {
            onSuccess?.Invoke(www, pars);
        }
        else
        {
            Debug.Log("UWRPost error [" + url + "] = [" + www.error + "]");
            onFail?.Invoke(www, pars);
        }
    }
}
