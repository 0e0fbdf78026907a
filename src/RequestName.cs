/// <summary>
/// Shared request-name constants, held as static strings, for synchronization requests.
/// </summary>
public class RequestName
{
    public static string SynchronizePosition = "SynchronizePosition";
    public static string SynchronizeClose = "SynchronizeClose";

}
