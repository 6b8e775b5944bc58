/*
 * Gives a menu button that plays an Appodeal rewarded video and reacts to the SDK's callbacks.
 * Start registers this component as the rewarded-video listener, so the SDK calls the on...
 * methods below. When a video finishes, 500 points go to the GameController score and are saved to
 * PlayerPrefs, an analytics event is logged, and the skin and vehicle badges are recounted. When
 * the video closes, the reward text object is shown.
 */
using UnityEngine;
using UnityEngine.UI;
using AppodealAds.Unity.Api;

namespace AppodealAds.Unity.Common
{
    public class RewardedBtn : MonoBehaviour, IRewardedVideoAdListener
    {
		GoogleAnalyticsV3 GA;
		public GameObject _txt_rewarded;

        // Use this for initialization
        void Start()
        {
			GA = FindObjectOfType<GoogleAnalyticsV3> ();
            Appodeal.setRewardedVideoCallbacks(this);
        }


		public void ShowTxtRewarded(bool _on)
		{
			_txt_rewarded.SetActive (_on);
		}
        
        public void ShowRewarded_video()
        {
            // If no rewarded video is loaded yet, the tap does nothing and no retry is queued.
            if (Appodeal.isLoaded(Appodeal.REWARDED_VIDEO))
            {
                Appodeal.show(Appodeal.REWARDED_VIDEO);
            }
        }

        public void onRewardedVideoLoaded()
        {
        }

        public void onRewardedVideoFailedToLoad()
        {
        }

        public void onRewardedVideoShown()
        {
        }

        public void onRewardedVideoFinished(int amount, string name)
        {
            FindObjectOfType<GameController>().totalScore += 500;
            // The score must be saved before the RefreshPurchase calls below, because those
            // methods read totalScore from PlayerPrefs and not from GameController.
            PlayerPrefs.SetInt("totalScore", FindObjectOfType<GameController>().totalScore);

			GA.LogEvent("Ads","Rewarded video","Показана реклама за вознаграждение",0);
			FindObjectOfType<PushSkin>().RefreshPurchase();
			FindObjectOfType<PushVehicle>().RefreshPurchase();
        }

		public void onRewardedVideoClosed()
		{
			_txt_rewarded.SetActive (true);
		}
    }
}
