/// <summary>
/// Holds equal X and Y scale factors for flower card sprites.
/// </summary>
public class DeltaSize
{
    // 花色卡牌
    public static float FlowerCardSpriteX = 0.6125f;// X轴方向的比例
    public static float FlowerCardSpriteY = 0.6125f;// Y轴方向的比例

    public DeltaSize() { }
}
