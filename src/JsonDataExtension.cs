using System.Collections.Generic;
using System.Linq;
using LitJson;

/// <summary>
/// The object map of a JsonData as the game's LitJson build exposed it: null unless the data is
/// an object. LitJson 0.19.0 keeps it private, so this returns a copy built from Keys.
/// </summary>
public static class JsonDataExtension
{
    extension(JsonData data)
    {
        public IDictionary<string, JsonData> Inst_Object
        {
            get
            {
                return data.IsObject ? data.Keys.ToDictionary(key => key, key => data[key]) : null;
            }
        }
    }
}
