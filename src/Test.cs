/*
 * A test component that moves its RectTransform upward at 100 units per second. It also writes the
 * outcome of a ShareSDK share into a Text. Awake and TestShare are empty.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using cn.sharesdk.unity3d;
public class Test : MonoBehaviour
{
	public Text Text;
	public Texture2D Texture2D;
	public static ShareSDK ShareSDK;

    public void Awake()
    {
    }

    public void Update()
    {
		// GetComponent is looked up again on every frame.
		RectTransform rect = GetComponent<RectTransform>();
		rect.position += new Vector3(0, 100 * Time.deltaTime, 0);
    }

	public void TestShare()
	{
	}

	public void ShareCallback(int reqID, ResponseState state, PlatformType type, Hashtable result)
	{
		// States other than Success, Fail and Cancel leave the text unchanged.
		if (state == ResponseState.Success)
		{
			Text.text = ("Success");
		}
		else if (state == ResponseState.Fail)
		{
			Text.text = ("Fail");
		}
		else if (state == ResponseState.Cancel)
		{
			Text.text = ("Cancel");
		}
	}
}
