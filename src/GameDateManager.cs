/// <summary>
/// Flags kept across scenes for the run. isShowHomeAd is true at launch, so the first home shown
/// asks for its ad; InGame sets isShowNextAd for the level it loads.
/// </summary>
public class GameDateManager
{
    public static GameDateManager instance = new GameDateManager();
    public bool isShowHomeAd = true;
    public bool isShowNextAd;
}
