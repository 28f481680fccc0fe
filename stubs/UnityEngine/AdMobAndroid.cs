// Stand-in for the ad service plug-in (global namespace): it only records the banner state.
public class AdMobAndroid
{
	public static bool bannerHidden;

	public static void hideBanner(bool hide)
	{
		bannerHidden = hide;
	}
}
