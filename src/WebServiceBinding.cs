/*
 * Fetches business hours from a web service and writes them into UI Text fields keyed by name.
 * GetBusinessHours starts MakeRequest as a coroutine. When the request finishes, the callback
 * passes the response and the keys to PlayerPref.JsonToUpdateStrings, which calls back once per
 * key to set that field's text.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WebServiceBinding
{
    public WebServiceBinding()
    {
    }

    public void GetBusinessHours(Dictionary<string, Text> uiHoursText)
    {
        System.Action<string> callback = delegate (string webserviceResult)
        {
            PlayerPref.JsonToUpdateStrings(new List<string>(uiHoursText.Keys), webserviceResult, delegate (string key, string jsonValue)
            {
                // Unity's object truth test skips Text components that are null or destroyed.
                if (uiHoursText[key])
                {
                    uiHoursText[key].text = jsonValue;
                }
            });
        };
        Coroutiner.StartCoroutine(MakeRequest("https://hours-service.example/api/1/hours", callback));
        return;
    }

    public IEnumerator MakeRequest(string url, System.Action<string> callback)
    {
        var webServiceRequest = new WWW(url);
        yield return webServiceRequest;

        // A network error, or a body whose Status value is not "ok" in any letter case, reaches
        // the callback as null.
        string webserviceResult = (string.IsNullOrEmpty(webServiceRequest.error) ? webServiceRequest.text : null);

        if (webserviceResult != null && !isJsonOk(webserviceResult))
        {
            webserviceResult = null;
        }

        callback.Invoke(webserviceResult);
    }

    private bool isJsonOk(string jsonResult)
    {
        if (string.IsNullOrEmpty(jsonResult))
            return false;

        string jsonKeyValue = JsonParse.StringFirstValue(jsonResult, "Status");

        return !string.IsNullOrEmpty(jsonKeyValue) && jsonKeyValue.ToLower() == "ok";
    }
}
