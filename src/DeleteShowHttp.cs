/*
 * Asks the server to delete one show for a player, then runs the stored success or failure
 * callback according to the reply's error code. Each Delete call replaces both static callbacks.
 */
using System;
using LitJson;

public class DeleteShowHttp
{
    private static Action succeedCallback;
    private static Action failedCallback;

    public static void Test()
    {
        // Sample request for player 1 and show 1 with no callbacks; the null checks in Callback
        // allow this.
        Delete(1, 1,
        null,
        null);
    }

    public static void Delete(long playerId, int showId, Action succeedCallback, Action failedCallback)
    {
        DeleteShowHttp.succeedCallback = succeedCallback;
        DeleteShowHttp.failedCallback = failedCallback;
        URLRequestData parms = new URLRequestData(false);
        parms.Add("u", playerId);
        parms.Add("s", showId);
        URLRequest.CreateURLRequest(true, HttpManager.DeleteShowURL, parms, Callback, URLRequest.Method.POST);
    }

    private static void Callback(JsonData data)
    {
        int error = (int)data["error"];
        if (error == 0)
        {
            if (succeedCallback != null)
            {
                succeedCallback();
            }
        }
        else
        {
            if (failedCallback != null)
            {
                failedCallback();
            }
        }
    }

    /// <summary>
    /// The string overload does nothing with its argument.
    /// </summary>
    private static void Callback(string str)
    {

    }
}
