/// <summary>
/// 键值对
/// </summary>
public class KVPair<Key, Value>
{
    public Key key;
    public Value value;

    /// <summary>
    /// Leaves key and value at their type defaults, for use with object initializers.
    /// </summary>
    public KVPair() { }

    public KVPair(Key key, Value value)
    {
        this.key = key;
        this.value = value;
    }
}
