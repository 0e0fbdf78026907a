// Stand-in for the game's HTTP server and SmartFoxServer: entry point. Ports: args[0]/args[1], env GARDEN_HTTP_PORT/GARDEN_SFS_PORT, or 8090/9933.
using System;
using System.Threading;

namespace GameServer
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			int http = Port(args, 0, "GARDEN_HTTP_PORT", 8090);
			int sfs = Port(args, 1, "GARDEN_SFS_PORT", 9933);
			ServerPorts ports = Server.Start(http, sfs);
			Console.WriteLine("HTTP stand-in on " + ports.BaseUrl + " (set GARDEN_SERVER=" + ports.BaseUrl + "), SmartFox stand-in on 127.0.0.1:" + ports.SfsPort);
			Thread.Sleep(Timeout.Infinite);
		}

		static int Port(string[] args, int index, string env, int fallback)
		{
			string value = args.Length > index ? args[index] : Environment.GetEnvironmentVariable(env);
			return string.IsNullOrEmpty(value) ? fallback : int.Parse(value);
		}
	}
}
