/*
 * Loads and shows a full-screen video ad for the fullvideo slot, with FullVideoCallBack receiving
 * SDK events through the interstitial listener interface. LoadFullScreenAd registers the listener
 * once and sends a request only when no ad is cached. ShowFullScreenAd shows a cached ad, or else
 * starts a load without showing anything. Closing the ad emits --ad-close-- for fullvideo with
 * is_complete set to true.
 */
using AnyThinkAds.Api;
using System.Collections.Generic;
using UnityEngine;

public class FullScreenAd : IPlatfromFeed
{
    /// <summary>
    /// Set on the SDK during the first load and kept, so later loads reuse it.
    /// </summary>
    private FullVideoCallBack callback;

    public bool AdvPlaIsReady()
    {
        return ATFullVideoAd.Instance.hasInterstitialAdReady(AdUtils.GetAdSlotId(EnumClass.AdType.fullvideo));
    }

    public EnumClass.AdvPlatfrom GetAdvPlatfrom()
    {
        return EnumClass.AdvPlatfrom.Topon;
    }

    public void LoadFullScreenAd()
    {
        if (AdvPlaIsReady())
        {
            // Returning here avoids a second request while an ad is cached.
            return;
        }
        if (callback == null)
        {
            callback = new FullVideoCallBack();
            ATFullVideoAd.Instance.setListener(callback);
        }
        Dictionary<string, object> localExtra = new Dictionary<string, object>();
        // 激励视频是否作为全屏视频使用
        // UseRewardedVideoAsInterstitial => 1 || 0
        localExtra.Add("UseRewardedVideoAsInterstitial", "0");
        ATFullVideoAd.Instance.loadFullVideoAd(AdUtils.GetAdSlotId(EnumClass.AdType.fullvideo), localExtra);
        // Reported each time a request is issued, before its result is known.
        MySentManager.GetInstance().reportAppLog("full_report_rewardad_loaded");
    }

    public void ShowFullScreenAd()
    {
        if (AdvPlaIsReady())
        {
            Debug.Log("显示插屏,预加载插屏");
            ATFullVideoAd.Instance.showFullVideoAd(AdUtils.GetAdSlotId(EnumClass.AdType.fullvideo));
        }else
        {
            Debug.Log("没有插屏，加载插屏");
            // This path only loads, so showing the ad takes another call once it is ready.
            LoadFullScreenAd();
        }
    }
}

internal class FullVideoCallBack : ATInterstitialAdListener
{
    public void onInterstitialAdClick(string placementId, ATCallbackInfo callbackInfo)
    {
        Debug.Log("Developer callback onFullVideoAdClick :" + placementId);
    }

    public void onInterstitialAdClose(string placementId, ATCallbackInfo callbackInfo)
    {
        Debug.Log("Developer callback onFullVideoAdClose :" + placementId);
        JSONObject jsonObject = new JSONObject();

        jsonObject.AddField("adType", EnumClass.AdType.fullvideo.ToString());
        // Each close carries is_complete true; failed plays and failed shows only log and emit
        // nothing.
        jsonObject.AddField("is_complete", true);
        EventBus.GetInstance().Emit("--ad-close--", jsonObject);
    }

    public void onInterstitialAdEndPlayingVideo(string placementId, ATCallbackInfo callbackInfo)
    {
        Debug.Log("Developer callback onFullVideoAdEndPlayingVideo :" + placementId);
    }

    public void onInterstitialAdFailedToPlayVideo(string placementId, string code, string message)
    {
        Debug.Log("Developer callback onFullVideoAdFailedToPlayVideo :" + placementId + "--code:" + code + "--msg:" + message);
    }

    public void onInterstitialAdLoad(string placementId)
    {
        Debug.Log("Developer callback onFullVideoAdLoad :" + placementId);
    }

    public void onInterstitialAdLoadFail(string placementId, string code, string message)
    {
        Debug.Log("Developer callback onFullVideoAdLoadFail :" + placementId + "--code:" + code + "--msg:" + message);
    }

    public void onInterstitialAdShow(string placementId, ATCallbackInfo callbackInfo)
    {
        Debug.Log("Developer callback onFullVideoAdShow :" + placementId);
        // The sub_channel and adsource_price values from the callback are only logged here.
        Debug.Log("广告展示成功：当前广告平台：" + callbackInfo.sub_channel + "当前ecpm：" + callbackInfo.adsource_price);
    }

    public void onInterstitialAdStartPlayingVideo(string placementId, ATCallbackInfo callbackInfo)
    {
        Debug.Log("Developer callback onFullVideoAdStartPlayingVideo :" + placementId);
    }

    public void onInterstitialAdFailedToShow(string placementId)
    {
        Debug.Log("Developer callback onFullVideoAdFailedToShow :" + placementId);

    }
}
