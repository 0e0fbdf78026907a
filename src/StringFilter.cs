/*
 * Loads sensitive words from a config text asset, one per CRLF-separated line, then masks or
 * detects them in strings. Init must run before either method, since both read SensitiveWords.
 */
using UnityEngine;

public class StringFilter {
	public static string[] SensitiveWords;

	public static void Init(){

		TextAsset asset = ResourceManager.Load<TextAsset>("SensitiveWord", Folder.Config);
		SensitiveWords = asset.text.Split(new[] { "\r\n" }, System.StringSplitOptions.RemoveEmptyEntries);
	}

	public static string GetFilteredString(string str){

		for (int i = 0; i < SensitiveWords.Length; i++) {

			// Each match becomes "**" whatever its length. Words are replaced in list order, so an
			// earlier replacement can stop a later word from matching.
			str = str.Replace(SensitiveWords [i], "**");

		}
		return str;
	}


	public static bool ContainSensitiveWord(string str){

		for (int i = 0; i < SensitiveWords.Length; i++) {
			
			if(str.Contains(SensitiveWords [i])){

				Debug.Log(SensitiveWords [i]+" "+i);
				return true;
			}
			
		}
		return false;
	}

}
