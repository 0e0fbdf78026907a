/// <summary>
/// 平台的货币的单位
/// </summary>
public enum Current
{
	/// <summary>
	/// The explicit values start at 0, and the rest follow in order, so Diamond is 5.
	/// </summary>
	AD = 0,
	Free,
	Coin,
	Cash,
	Other,
	Diamond
}
