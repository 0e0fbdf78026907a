/*
 * Integer-backed atlas packing and platform options; Mobile is 1 in Platform but 0 in
 * ScalePlatform, so casting between the two enums does not keep names.
 */
namespace AtlasUtility
{
    public enum PackPlan : int
    {
        Fixed = 0,
        Smallest = 1,
    }

    public enum Platform : int
    {
        Editor = 0,
        Mobile = 1,
        Desktop = 2,
    }

    public enum ScalePlatform : int
    {
        Mobile = 0,
        Desktop = 1,
    }
}
