/*
 * Provides a component whose Start and Update bodies are empty, so attaching it to an object adds
 * no behaviour of its own.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using Cell = System.Collections.Generic.Dictionary<string, string>;
using Store = System.Collections.Generic.Dictionary<string, string>;
using DataDictionary = System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<string, string>>;
using EventDelegate = UIEventListener.VoidDelegate;

public class FashionShowCommentItem : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}

	// Update is called once per frame
	void Update () {

    }
}
