/*
 * Provides a lazily created singleton for plain C# classes. The instance is checked for null again
 * inside a lock before it is created with Activator.
 */
using System;

public abstract class Singleton<T> where T : new()
{
    #region static Members

    private static T _instance;

	private static object _lock = new object();

	public static T Instance
	{
		get
		{
			if (_instance == null)
			{
				lock (_lock)
				{
					if (_instance == null)
					{
						//для не UnityEngine.Object используем
						_instance = Activator.CreateInstance<T>();
					}
				}
			}
			
			return _instance;
		}
	}

    #endregion
}
