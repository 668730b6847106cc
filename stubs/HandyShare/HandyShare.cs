// Stand-in for the HandyShare WeChat share service: shares an image file to a registered platform.
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class HandyShare {
    public enum RegisterPlatformType { Weixin }
    public enum ShareTo { Weixin, WeixinMoments }

    static readonly Dictionary<RegisterPlatformType, string> registered = new Dictionary<RegisterPlatformType, string>();

    public static void RegisterPlatform(RegisterPlatformType platform, string appId) {
        lock (registered) registered[platform] = appId;
    }

    public static bool ShareImage(ShareTo target, string imagePath, string title) {
        bool isRegistered;
        lock (registered) isRegistered = registered.ContainsKey(RegisterPlatformType.Weixin);
        if (!isRegistered) {
            Debug.LogError("HandyShare: " + target + " is not registered");
            return false;
        }
        if (string.IsNullOrEmpty(imagePath) || !File.Exists(imagePath)) {
            Debug.LogError("HandyShare: no image file at " + imagePath);
            return false;
        }
        Debug.Log("HandyShare: shared " + imagePath + " to " + target + " (" + title + ")");
        return true;
    }
}
