/*
 * Wraps PlayerPrefs with default values for keys that were never saved. Each save is written to
 * disk at once.
 */
using UnityEngine;

public class PlayerPrefManager {

    public const string INTERACT_CONFIG = "Interact_Config";

    public const string PLAYER_CONFIG = "Player_Config";

    public static bool GetBool(string label, bool defaultValue) {
        // -1 marks a missing key, which returns defaultValue. A stored 0 reads false, and any
        // other stored number reads true.
        int i = PlayerPrefs.GetInt(label, -1);
        if (i == -1) {
            return defaultValue;
        } else if (i == 0) {
            return false;
        } else {
            return true;
        }
    }

    public static void SaveBool(string label, bool value) {
        if (value) {
            PlayerPrefs.SetInt(label, 1);
        } else {
            PlayerPrefs.SetInt(label, 0);
        }

        PlayerPrefs.Save();
    }

    public static string GetStr(string label, string defaultValue) {

        // The literal "null" is the missing marker, so a saved string "null" also comes back as
        // defaultValue.
        string str = PlayerPrefs.GetString(label, "null");
        if (str == "null") {
            return defaultValue;
        }
        return str;
    }

    public static void SaveStr(string label, string value) {
        PlayerPrefs.SetString(label, value);
        PlayerPrefs.Save();
    }

}
