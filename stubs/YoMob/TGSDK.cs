// Stand-in for the YoMob ad SDK (Together.TGSDK): a plain stand-in for the ad service. No ad is
// fetched or shown; an ad is ready after PreloadAd, "plays" for a fixed time after ShowAd, then
// hands its reward to AdRewardSuccessCallback from the host's frame loop and readies the next.
using System;
using UnityEngine;

namespace Together
{
    public static class TGSDK
    {
        /// <summary>How long an ad plays before its reward, in seconds.</summary>
        public const float AdSeconds = 0.5f;

        static bool ready;

        public static Action<string> AdRewardSuccessCallback;

        public static void Initialize(string appId)
        {
            Debug.Log("TGSDK: initialized for " + appId);
        }

        public static void PreloadAd()
        {
            ready = true;
        }

        public static bool CouldShowAd(string sceneId)
        {
            return ready;
        }

        public static void ShowAd(string sceneId)
        {
            if (!ready) return;
            ready = false;
            Debug.Log("TGSDK: ad " + sceneId + " plays");
            Host.Schedule(AdSeconds, () =>
            {
                Debug.Log("TGSDK: ad " + sceneId + " played");
                ready = true;
                AdRewardSuccessCallback?.Invoke(sceneId);
            });
        }
    }
}
