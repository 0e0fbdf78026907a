/// <summary>
/// Sixteen body parts and clothing slots, numbered from zero in declaration order.
/// </summary>
public enum BodyPart
{
    Leg,

    LeftHand,

    RightHand,

    LeftLongSleeve,

    LeftShortSleeve,

    RightLongSleeve,

    RightShortSleeve,

    Neck,

    Eye,

    Top,

    Shoe,

    Head,

    Wing,

    Dress,

    Mouse,

    Headwear
}
