/// <summary>
/// 键值对
/// </summary>
public struct KV<TK, TV>
{
    public TK Key;
    public TV Value;

    /// <summary>
    /// Sets both fields; default(KV) leaves them at their types' defaults.
    /// </summary>
    public KV(TK key, TV value)
    {
        Key = key;
        Value = value;
    }
}
