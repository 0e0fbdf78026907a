// The host's part of the start: builds what scene 0 holds and runs the engine stand-in's frame loop.
using System;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using EngineHost;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	/// <summary>Length of the logo clip on Main Camera; its end event calls Logo.Finish.</summary>
	const float LogoClipSeconds = 2f;

	/// <summary>Runs the game until it quits, or for the number of seconds given as the first argument.</summary>
	public static int Main(string[] args)
	{
		double seconds = args.Length > 0 ? double.Parse(args[0], CultureInfo.InvariantCulture) : double.PositiveInfinity;
		Host.WaitForIO = false;
		// The bug report and ID backup mails go to GARDEN_SMTP (host:port, this machine by default), never to the host the code names.
		string[] smtp = (Environment.GetEnvironmentVariable("GARDEN_SMTP") ?? "127.0.0.1:25").Split(':');
		HttpManager.SmtpHost = smtp[0];
		HttpManager.SmtpPort = int.Parse(smtp[1], CultureInfo.InvariantCulture);
		GameObject camera = BuildScene0();
		bool logoFinished = false;
		Stopwatch clock = Stopwatch.StartNew();
		double next = 0;
		while (!Application.QuitRequested && clock.Elapsed.TotalSeconds < seconds)
		{
			if (!logoFinished && Time.time >= LogoClipSeconds && camera != null)
			{
				logoFinished = true;
				camera.SendMessage("Finish");
			}
			Host.Frame();
			next += Host.FrameDelta;
			double wait = next - clock.Elapsed.TotalSeconds;
			if (wait > 0)
				Thread.Sleep(TimeSpan.FromSeconds(wait));
		}
		Host.Quit();
		return 0;
	}

	/// <summary>The objects scene 0 holds, with the inspector values of a release build.</summary>
	public static GameObject BuildScene0()
	{
		new GameObject(LogoSceneLabel.DebugText).AddComponent<Text>();
		new GameObject("LOGO0005").AddComponent<AudioSource>();
		GameObject manager = new GameObject(LogoSceneLabel.ManagerGame);
		manager.SetActive(false);
		Initializer initializer = manager.AddComponent<Initializer>();
		initializer.AuditEdition = false;
		initializer.DebugMode = false;
		initializer.CatchException = false;
		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.SetActive(false);
		camera.AddComponent<Logo>();
		manager.SetActive(true);
		camera.SetActive(true);
		return camera;
	}
}
