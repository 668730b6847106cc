using UnityEngine;

#if UNITY_5
using UnityEngine.SceneManagement;
#endif

public class UmengUserStatistics
{
	const string kUmengAppKey = "YOUR_UMENG_APP_KEY";
	const string kUmengChannelId = "YingYongBao";
	
	static bool _registered = false;

	public static void Run (bool toFirIm)
	{
		if (!_registered) {

			var channelId = kUmengChannelId;
			if (toFirIm) {
				channelId = "fir.im";
			}
			Umeng.Analytics.StartWithAppKeyAndChannelId (kUmengAppKey, channelId);
			Umeng.Analytics.SetLogEnabled (false);

			_registered = true;
		}
	}
}
