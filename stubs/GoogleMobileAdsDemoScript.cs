// Stand-in for the ad service: showing an interstitial writes `ad: interstitial shown` to standard
// output.
public class GoogleMobileAdsDemoScript
{
    public static GoogleMobileAdsDemoScript Instance { get; } = new GoogleMobileAdsDemoScript();

    public void Show_I() => System.Console.WriteLine("ad: interstitial shown");
}
