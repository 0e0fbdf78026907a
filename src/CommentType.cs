/// <summary>
/// Two comment kinds: Garden is 0 and PrivateMessage is 1.
/// </summary>
public enum CommentType
{
    Garden,
    PrivateMessage
}
