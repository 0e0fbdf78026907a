/// <summary>
/// Ad placement ids reported with StaticsManager.AdClicked; skills 5 and 6 report 1 and 2.
/// </summary>
public static class UnityAdsPlacement
{
    public const int DaoJu = 3;
}
