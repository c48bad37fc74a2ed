// Stand-in for the StartApp ad service: plain, it loads and shows nothing.
namespace StartApp
{
	public static class StartAppWrapper
	{
		public enum BannerType { AUTOMATIC }

		public enum BannerPosition { TOP }

		public static void loadAd () { }

		public static void showAd () { }

		public static void addBanner (BannerType type, BannerPosition position) { }

		public static void removeBanner (BannerPosition position) { }
	}
}
