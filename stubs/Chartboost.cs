// Stand-in for the Chartboost ad service, which can't be had here. No Chartboost SDK starts, so it
// never reports initialized and shows no interstitial.
namespace ChartboostSDK
{
    public enum CBLocation
    {
        Default
    }

    public static class Chartboost
    {
        public static bool isInitialized()
        {
            return false;
        }

        public static void cacheInterstitial(CBLocation location)
        {
        }

        public static void showInterstitial(CBLocation location)
        {
        }
    }
}
