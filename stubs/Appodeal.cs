// Stand-in for the Appodeal ad service: a network that has a rewarded video ready as soon as
// callbacks are set, plays it to its end when shown, then loads the next one.
using AppodealAds.Unity.Common;

namespace AppodealAds.Unity.Common
{
	public interface IRewardedVideoAdListener
	{
		void onRewardedVideoLoaded ();
		void onRewardedVideoFailedToLoad ();
		void onRewardedVideoShown ();
		void onRewardedVideoFinished (int amount, string name);
		void onRewardedVideoClosed ();
	}
}

namespace AppodealAds.Unity.Api
{
	public static class Appodeal
	{
		public const int REWARDED_VIDEO = 1;
		const int rewardAmount = 1;
		const string rewardName = "reward";

		static IRewardedVideoAdListener listener;
		static bool loaded;

		public static void setRewardedVideoCallbacks (IRewardedVideoAdListener rewardedVideoListener)
		{
			listener = rewardedVideoListener;
			loaded = false;
			Load ();
		}

		public static bool isLoaded (int adTypes)
		{
			return (adTypes & REWARDED_VIDEO) != 0 && loaded;
		}

		public static void show (int adTypes)
		{
			if (!isLoaded (adTypes)) return;
			loaded = false;
			listener.onRewardedVideoShown ();
			listener.onRewardedVideoFinished (rewardAmount, rewardName);
			listener.onRewardedVideoClosed ();
			Load ();
		}

		static void Load ()
		{
			if (listener == null) return;
			loaded = true;
			listener.onRewardedVideoLoaded ();
		}
	}
}
