/*
 * Holds the publisher settings in one shared instance, made on the first read of Instance and kept
 * for the rest of the run. Every reader gets the same object, so fields that DatabaseManager
 * overwrites show up everywhere at once.
 */
namespace ZenveTec {
    /// <summary>
    /// Publisher settings. These defaults are used until DatabaseManager reads the config from the server.
    /// </summary>
    public class EasyConfigFile
    {
        static EasyConfigFile _instance;

        public bool hzReady = false;
        public string hzPublisherID = "";
        public string appLovinSdkKey = "";
        public bool replaceInterstitialAdWithBanner = false;
        public string bundleIdAndroid = "com.example.chocolateshop";
        public string bundleIdIOS = "com.example.chocolateshop";
        public string androidPublisherURL = "https://play.example/store/apps/dev?id=Example";
        public string iosPublisherURL = "https://apps.example/developer/example/id0000000000";

        public static EasyConfigFile Instance {
            get {
                if (_instance == null) {
                    _instance = new EasyConfigFile();
                }
                return _instance;
            }
        }

    }
}
