using System;
using System.IO;
using EngineHost;
using UnityEngine;

/// <summary>A fresh engine world, persistent data folder and game server stand-in for each test.</summary>
public static class GameWorld
{
	public static GameServer.ServerPorts Ports;

	public static void Fresh(bool server = false)
	{
		Host.Reset();
		string dir = Path.Combine(Path.GetTempPath(), "garden-test-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		Environment.SetEnvironmentVariable("GARDEN_PERSISTENT_DATA", dir);
		PlayerPrefs.ResetForTests();
		if (server)
		{
			Ports = GameServer.Server.Start(0, 0);
			Environment.SetEnvironmentVariable("GARDEN_SERVER", Ports.BaseUrl);
		}
	}
}
