/// <summary>
/// Holds a currency amount scaled by an exchange rate and credits it to the player as coins or
/// diamonds.
/// </summary>
public class ExchangeInfo
{
    public float ExchangeRate;
    public double Value;
    public Current Current;

    /// <summary>
    /// Only Coin and Diamond are credited; any other Current value does nothing.
    /// </summary>
    public static void GetExchangeValue(ExchangeInfo info, StaticsManager.ConsumeModule consumeModule)
    {
        if (info.Current == Current.Coin)
        {
            Manager.AddCoin(info.Value, StaticsManager.ItemID.获得金币, consumeModule);
        }
        else if (info.Current == Current.Diamond)
        {
            Manager.AddDiamond(info.Value, StaticsManager.ItemID.获得钻石, consumeModule);
        }
    }

    /// <summary>
    /// Value is amt times rate, so 100 at rate 1.5 gives 150.
    /// </summary>
    public static ExchangeInfo GetExchangeInfo(Current current, double amt, float rate)
    {
        var ret = new ExchangeInfo()
        {
            ExchangeRate = rate,
            Value = amt * rate,
            Current = current
        };

        return ret;
    }
}
