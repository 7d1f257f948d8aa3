/*
 * Static facade over the ad, more-games, purchase and config singletons. It also forwards
 * analytics calls to Firebase Analytics, so other scripts reach these services through one class
 * instead of each singleton's own accessor.
 */
using Firebase.Analytics;
using ZenveTec;

public class JalmevanAPI {
    public static AdManager Ads => AdManager.Instance;
    public static MoreGamesManager MoreGames => MoreGamesManager.Instance;
    public static Purchaser Purchaser => Purchaser.instance;

    public static void LogEvent(string name) {
        FirebaseAnalytics.LogEvent(name);
    }
    public static void LogEvent(string name, string parameterName, string parameterValue) {
        FirebaseAnalytics.LogEvent(name, parameterName, parameterValue);
    }
    public static void LogScreen(string name) {
        FirebaseAnalytics.SetCurrentScreen(name, null);
    }
    public static void ShowMoreGames() {
        MoreGames.Show();
    }
    public static EasyConfigFile Config => EasyConfigFile.Instance;
}
