/*
 * Collects ordered key–value pairs for a request and renders them either as a query-style string
 * or as a WWWForm. When constructed with encrypt true, both outputs put every value, converted to
 * a string, into one JSON object. That JSON is encrypted with DecryptionUtil and sent under the
 * single key v. Each render also logs the pairs through Debuger.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class URLRequestData {
	private bool encrypt = false;
	/// <summary>
	/// A list keeps insertion order and allows the same key to be added more than once.
	/// </summary>
	private List<KeyValuePair<string, object>> data;
	public URLRequestData(bool encrypt = false) {
		this.encrypt = encrypt;
		this.data = new List<KeyValuePair<string, object>>();
	}

	public void Add(string key, object value) {
		data.Add(new KeyValuePair<string, object>(key, value));
	}

	public bool HasData() {
		return data.Count > 0;
	}

	public string GetDataString() {
		string debugLog = string.Empty;
		string dataStr = string.Empty;
		if(encrypt) {
			JsonData json = JsonMapper.ToObject("{}");
			for(int i = 0; i < data.Count; i++) {
				KeyValuePair<string, object> element = data[i];
				debugLog += "[" + element.Key + " : " + element.Value + "] ";
				// A repeated key overwrites its earlier value in the JSON, so only the last one
				// survives. A null value makes ToString throw here.
				json[element.Key] = element.Value.ToString();
			}
			dataStr = "v=" + DecryptionUtil.Encryption(json.ToJson());
		} else {
			string[] dataTemp = new string[data.Count];
			for(int i = 0; i < data.Count; i++) {
				KeyValuePair<string, object> element = data[i];
				debugLog += "[" + element.Key + " : " + element.Value + "] ";
				// For example, pairs (a,1) and (b,x) join to "a=1&b=x"; with no pairs, the result
				// is an empty string.
				dataTemp[i] = element.Key + "=" + element.Value;
			}
			dataStr = string.Join("&", dataTemp);
		}
		Debuger.Log("Url data : " + debugLog);
		return dataStr;
	}

	public WWWForm GetDataForm() {
		string debugLog = string.Empty;
		WWWForm wwwForm = new WWWForm();
		if(encrypt) {
			JsonData json = JsonMapper.ToObject("{}");
			for(int i = 0; i < data.Count; i++) {
				KeyValuePair<string, object> element = data[i];
				debugLog += "[" + element.Key + " : " + element.Value + "] ";
				json[element.Key] = element.Value.ToString();
			}
			wwwForm.AddField("v", DecryptionUtil.Encryption(json.ToJson()));
		} else {
			for(int i = 0; i < data.Count; i++) {
				KeyValuePair<string, object> element = data[i];
				debugLog += "[" + element.Key + " : " + element.Value + "] ";
				// Unlike the string form, repeated keys are all added as separate fields. A null
				// value makes ToString throw.
				wwwForm.AddField(element.Key, element.Value.ToString());
			}
		}
		Debuger.Log("Url data : " + debugLog);
		return wwwForm;
	}
}
