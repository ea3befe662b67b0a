// Stand-in for the Google Mobile Ads plug-in's AdSize and AdRequest, which the ad-client interfaces name.
namespace GoogleMobileAds.Api
{
	public class AdSize { }

	public class AdRequest { }
}
