using UnityEngine;

public class UnitySingletonLoadDestory<T> : MonoBehaviour where T : MonoBehaviour {
	private static T _instance;
	
	private static object _lock = new object();
	private static bool applicationIsQuitting = false;

	public static T Instance
	{
		get{

			// The quitting flag is read before taking the lock.
			if (applicationIsQuitting) {
				return null;
			}

			lock (_lock){

				if ( _instance == null){

					_instance = ( T )FindObjectOfType (typeof(T));
					
					if ( _instance == null){

						string objName = typeof(T).ToString();
						GameObject gameObject = GameObject.Find(objName);
						if(gameObject == null){
							gameObject = new GameObject();
							_instance = gameObject.AddComponent<T> ();
							gameObject.name = "(singleton) " + typeof(T).ToString ();
							// DontSave keeps the created object out of saved scenes, and
							// DontDestroyOnLoad is never called here.
							gameObject.hideFlags = HideFlags.DontSave;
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
			applicationIsQuitting = true;
			if (_instance != null) {
				DestroyImmediate(_instance.gameObject);
				_instance = null;
			}
		}
	}

	public void OnApplicationQuit()
	{
		applicationIsQuitting = true;
	}

	/// <summary>
	/// Destroying any copy of this component clears the registered instance, so Instance finds
	/// or creates a new one later. The registered instance is destroyed as well.
	/// </summary>
	public void OnDestroy()
	{
		lock(_lock) {
			if (_instance != null) {
				DestroyImmediate(_instance.gameObject);
				_instance = null;
			}
		}
	}
}
