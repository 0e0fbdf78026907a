/*
 * Reads LitJson values leniently: strings are parsed through StringUtil, native ints or bools are
 * cast, and any other kind falls back to 0 or false.
 */
using LitJson;

public class JsonUtil
{
    public static bool ContainKey(JsonData data, string key)
    {
        // Returns false rather than throwing when data or its Inst_Object is null.
        if (data == null || data.Inst_Object == null)
        {
            return false;
        }

        return data.Inst_Object.ContainsKey(key);
    }
    public static int ToInt(JsonData data)
    {
        if (data.IsString)
        {
            return StringUtil.ToInt((string)data);
        }
        else if (data.IsInt)
        {
            return (int)data;
        }
        else
        {
            return 0;
        }
    }

    public static bool ToBool(JsonData data)
    {
        if (data.IsString)
        {
            return StringUtil.ToBool((string)data);
        }
        else if (data.IsBoolean)
        {
            return (bool)data;
        }
        else
        {
            return false;
        }
    }
}
