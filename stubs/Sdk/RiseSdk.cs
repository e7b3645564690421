// Stand-in for the phone SDK's RiseSdk ad service: each call prints one line; no ad is shown and no reward is given.
public class RiseSdk
{
    public static readonly RiseSdk Instance = new RiseSdk();

    public void Init() { Platform.Print("Init"); }
    public void OnExit() { Platform.Print("OnExit"); }
    public void ShowAd(string placement) { Platform.Print("ShowAd " + placement); }
    public void ShowRewardAd(int id) { Platform.Print("ShowRewardAd " + id); }
}
