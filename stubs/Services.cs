// Stand-ins for the outside services the game calls: the ZallalinSDK ads, GoogleAnalyticsV4
// analytics and the VascoGames rate prompt. Nothing is shown or sent; each call prints one line.
using UnityEngine;

public class ZallalinSDK
{
    static readonly ZallalinSDK instance = new ZallalinSDK();
    public static ZallalinSDK Instance() => instance;
    public void change_priority(int priority) => Debug.Log("[ads] priority " + priority);
    public void ShowInterstisialAdmob(string placement) => Debug.Log("[ads] interstitial (none shown)");
}

public class GoogleAnalyticsV4
{
    public static GoogleAnalyticsV4 instance = new GoogleAnalyticsV4();

    public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value) =>
        Debug.Log($"[analytics] {eventCategory} {eventAction} {eventLabel} {value}");
}

namespace VascoGames.Rateme
{
    public class RatemeLevelHandler
    {
        static readonly RatemeLevelHandler instance = new RatemeLevelHandler();
        public static RatemeLevelHandler GetInstance() => instance;

        // No prompt is shown: the game goes on at once.
        public void CompleteLevel(string level, Action callback)
        {
            Debug.Log("[rate] level " + level + " complete");
            callback();
        }
    }
}
