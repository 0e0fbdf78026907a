// Stand-in for UIEventListener (NGUI-style event listener): src names only its VoidDelegate, in using aliases.
using UnityEngine;

public class UIEventListener
{
	public delegate void VoidDelegate(GameObject go);
}
