/*
 * Shared powers of ten from 1e2 to 1e23: doubles up to 1e19, then ScottGarland BigInteger values
 * for 1e20 and 1e23.
 */
using ScottGarland;

public class Amount
{
    public static double 　百 = 100;
    public static double 　千 = 1000;
    public static double 　万 = 10000;
    public static double  十万 = 100000;
    public static double  百万 = 1000000;
    public static double  千万 = 10000000;
    public static double  亿 = 100000000;
    public static double  十亿 = 1000000000;
    public static double  千亿 = 100000000000;
    public static double  兆 = 1000000000000;
    public static double  千兆 = 1000000000000000;
    public static double  京 = 10000000000000000;
    public static double  千京 = 10000000000000000000;
    /// <summary>
    /// Built from digit strings because 1e20 already exceeds ulong, the widest C# integer literal
    /// type.
    /// </summary>
    public static BigInteger 垓 = new BigInteger("100000000000000000000");
    public static BigInteger 千垓 = new BigInteger("100000000000000000000000");
}
