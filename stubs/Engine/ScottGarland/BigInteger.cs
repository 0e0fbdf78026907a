// Replacement for ScottGarland.BigInteger (Scott Garland's BigInteger class): hands the arithmetic to System.Numerics.BigInteger.
using System.Globalization;

namespace ScottGarland
{
	public class BigInteger
	{
		readonly System.Numerics.BigInteger value;

		BigInteger(System.Numerics.BigInteger value)
		{
			this.value = value;
		}

		public BigInteger(string digits)
		{
			value = System.Numerics.BigInteger.Parse(digits, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture);
		}

		public static bool operator <(BigInteger a, BigInteger b)
		{
			return a.value < b.value;
		}

		public static bool operator >(BigInteger a, BigInteger b)
		{
			return a.value > b.value;
		}

		public static BigInteger operator /(BigInteger a, BigInteger b)
		{
			return new BigInteger(a.value / b.value);
		}

		public override string ToString()
		{
			return value.ToString(CultureInfo.InvariantCulture);
		}
	}
}
