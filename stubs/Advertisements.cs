// Stand-in for Unity Ads: the ad network isn't rebuilt, so an ad is always ready.
namespace UnityEngine.Advertisements {

	public static class Advertisement {
		public static bool IsReady () {
			return true;
		}
	}
}
