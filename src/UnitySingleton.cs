/*
 * Base class for MonoBehaviour singletons. Instance returns an existing scene object of type T, or
 * else creates a GameObject with a new T that survives scene loads. After DestorySingleton runs,
 * Instance returns null from then on, because nothing clears the quitting flag.
 */
using UnityEngine;

public class UnitySingleton<T> : MonoBehaviour where T : MonoBehaviour {

	private static T _instance;	
	private static object _lock = new object();
	private static bool applicationIsQuitting = false;

	public static T Instance {
		get {
			lock(_lock) {
				if (applicationIsQuitting) {
					return null;
				}
				if (_instance == null) {
					_instance = (T)FindObjectOfType(typeof(T));
					if (_instance == null) {
						string objName = typeof(T).ToString ();
						// If an object named after the type exists but holds no T, nothing is
						// created and null is returned on each access.
						GameObject gameObject = GameObject.Find(objName);
						if (gameObject == null) {
							gameObject = new GameObject ();
							_instance = gameObject.AddComponent<T> ();
							gameObject.name = "(singleton) " + typeof(T).ToString ();
							DontDestroyOnLoad (gameObject);
						}
					} else {

					}
				}
				return _instance;
			}
		}
	}

	public static void DestorySingleton() {
		lock(_lock) {
			// The flag is set before destroying so that Instance cannot recreate the object
			// afterwards.
			applicationIsQuitting = true;
			if (_instance != null) {
				DestroyImmediate(_instance.gameObject);
				_instance = null;
			}
		}
	}
}
