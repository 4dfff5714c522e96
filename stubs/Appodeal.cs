// Stand-in for the Appodeal ads SDK: prints each call; no network, no ads.
using UnityEngine;

namespace AppodealAds.Unity.Api
{
    /// <summary>
    /// Ads calls, printed
    /// </summary>
    public static class Appodeal
    {
        public static void disableNetwork(string network) => Debug.Log("Appodeal.disableNetwork(" + network + ")");
        public static void initialize(string appKey, int adTypes) => Debug.Log("Appodeal.initialize(" + adTypes + ")");
        public static void show(int adTypes) => Debug.Log("Appodeal.show(" + adTypes + ")");
        public static void hide(int adTypes) => Debug.Log("Appodeal.hide(" + adTypes + ")");
    }
}
