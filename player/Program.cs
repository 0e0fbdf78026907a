// The host's part of the start: builds what scene 0 holds and runs the engine stand-in's frame loop.
public static class Program
{
	public static void Main(string[] args)
	{
	}
}
