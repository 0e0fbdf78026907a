// Stand-in for the Debuger log wrapper (Log/LogWarning/LogError/LogException): writes through UnityEngine.Debug.
using System;
using UnityEngine;

public static class Debuger
{
	public static void Log(string message)
	{
		Debug.Log(message);
	}

	public static void LogWarning(string message)
	{
		Debug.LogWarning(message);
	}

	public static void LogError(string message)
	{
		Debug.LogError(message);
	}

	public static void LogException(Exception exception)
	{
		Debug.LogException(exception);
	}
}
