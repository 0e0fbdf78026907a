/*
 * Shared result constants: an error marker, a JSON body with a zero error field, and two numeric
 * codes.
 */
using UnityEngine;

public class ResultCode
{
    public static string Error = "error";
    public static string NoError = "{\"error\":0}";
    
    public static int FriendFullSelf = 1011;
    public static int FriendFullOther = 1012;
}
