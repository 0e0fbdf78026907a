/*
 * Integer enums for DragonBones actions, fade-out scope, armature, blend, display, bounding-box
 * and event kinds, plus internal dirty, out-code and tween states. Most public ones give None the
 * value -1, so a zero-initialised field holds a real member, or no named member at all, rather
 * than None.
 */
namespace DragonBones
{
    public enum ActionType : int
    {
        None = -1,
        Play = 0,
    }

    public enum AnimationFadeOutMode : int
    {
        None = 0,
        SameLayer = 1,
        SameGroup = 2,
        SameLayerAndGroup = 3,
        All = 4,
    }

    public enum ArmatureType : int
    {
        None = -1,
        Armature = 0,
        MovieClip = 1,
        Stage = 2,
    }

    public enum BlendMode : int
    {
        None = -1,
        Normal = 0,
        Add = 1,
        Alpha = 2,
        Darken = 3,
        Difference = 4,
        Erase = 5,
        HardLight = 6,
        Invert = 7,
        Layer = 8,
        Lighten = 9,
        Multiply = 10,
        Overlay = 11,
        Screen = 12,
        Subtract = 13,
    }

    internal enum BoneTransformDirty : int
    {
        None = 0,
        Self = 1,
        All = 2,
    }

    public enum BoundingBoxType : int
    {
        None = -1,
        Rectangle = 0,
        Ellipse = 1,
        Polygon = 2,
    }

    public enum DisplayType : int
    {
        None = -1,
        Image = 0,
        Armature = 1,
        Mesh = 2,
        BoundingBox = 3,
    }

    public enum EventType : int
    {
        None = -1,
        /// <summary>
        /// Frame and Sound start at 10 and there is no zero member, so default(EventType) equals
        /// neither of them nor None.
        /// </summary>
        Frame = 10,
        Sound = 11,
    }

    /// <summary>
    /// Each value is a separate bit, so one code can mark several sides at once, for example Left |
    /// Top = 5, and InSide means no bits are set.
    /// </summary>
    internal enum OutCode : int
    {
        InSide = 0,
        Left = 1,
        Right = 2,
        Top = 4,
        Bottom = 8,
    }

    internal enum TweenType : int
    {
        None = 0,
        Once = 1,
        Always = 2,
    }
}
