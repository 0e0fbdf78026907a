// Stand-in for the game's HTTP server and SmartFoxServer: entry point.
public static class Program
{
	public static void Main(string[] args)
	{
	}
}
