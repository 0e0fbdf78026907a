/*
 * Runs an action after a number of frames or seconds. It does this by starting coroutines on a
 * single DelayCall component, created on first use and kept across scene loads. The returned
 * Coroutine can be passed to stopCoroutine to cancel the action before it fires.
 */
using UnityEngine;
using System.Collections;

public class DelayCall : MonoBehaviour {
	private static DelayCall instance;
	public static DelayCall Instance {
		get {
			if(instance == null) {
				GameObject delayCallObj = new GameObject("DelayCall");
				instance = delayCallObj.AddComponent<DelayCall>();
				DontDestroyOnLoad(delayCallObj);
			}
			return instance;
		}

		set {
			instance = value;
		}
	}

	public static Coroutine Call(int delayFrame, System.Action action) {
		return Instance.StartCoroutine(EDelayCall(delayFrame, action));
	}

	public static Coroutine Call(float delayTime, System.Action action) {
		return Instance.StartCoroutine(EDelayCall(delayTime, action));
	}

	public static void stopCoroutine(Coroutine coroutine){
		Instance.StopCoroutine (coroutine);
	}

	private static IEnumerator EDelayCall(int delayFrame, System.Action action) {
		int count = 0;
		// Post-increment means delayFrame 3 yields three frames before invoking. A value of zero
		// or less yields nothing, so the action runs during the first step StartCoroutine performs
		// inside Call.
		while(count++ < delayFrame) {
			yield return null;
		}
		ExAction.SafeInvoke(action);
	}

	private static IEnumerator EDelayCall(float delayTime, System.Action action) {
		yield return new WaitForSeconds(delayTime);
		ExAction.SafeInvoke(action);
	}
}
