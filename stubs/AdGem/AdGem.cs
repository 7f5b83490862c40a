// Stand-in for the AdGem SDK (offerwall and reward videos). There is no AdGem server; readiness and
// the offerwall's reward come from remote-settings.json through UnityEngine.RemoteSettings:
//   AdGemOfferwallReady  (bool, default false)  the offerwall has offers to show
//   AdGemOfferwallReward (int, default 0)       diamonds the offerwall pays when shown
//   AdGemVideoReady      (bool, default false)  a reward video is ready
using System;
using UnityEngine;

namespace AdGemUnity
{
    public static class AdGem
    {
        public static bool alwaysOpenAppStoreInBrowser;
        public static bool loadOfferWallBeforeShowing;

        public static Action offerWallClosed;
        public static Action<int> offerWallRewardReceived;

        public static bool offerWallReady { get { return RemoteSettings.GetBool("AdGemOfferwallReady", false); } }

        public static bool rewardVideoReady { get { return RemoteSettings.GetBool("AdGemVideoReady", false); } }

        public static void startSession(int appId, bool usesStandardVideo, bool usesRewardedVideo, bool usesOfferWall)
        {
            Debug.Log("AdGem: session started for app " + appId);
        }

        public static void showOfferWall()
        {
            Debug.Log("AdGem: offerwall shown");
            int reward = RemoteSettings.GetInt("AdGemOfferwallReward", 0);
            if (reward > 0 && offerWallRewardReceived != null)
            {
                offerWallRewardReceived(reward);
            }
            if (offerWallClosed != null)
            {
                offerWallClosed();
            }
        }

        // The game assigns no video callbacks, so the video only plays.
        public static void playVideoAd(bool rewarded)
        {
            Debug.Log("AdGem: reward video played");
        }
    }
}
