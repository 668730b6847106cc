// Stand-in for the Umeng analytics service: logs what the app reports.
using UnityEngine;

namespace Umeng {
    public static class Analytics {
        public static void StartWithAppKeyAndChannelId(string appKey, string channelId) {
            Debug.Log("Umeng: start with app key " + appKey + ", channel " + channelId);
        }

        public static void SetLogEnabled(bool value) {
            Debug.Log("Umeng: log enabled " + value);
        }
    }
}
