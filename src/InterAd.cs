/*
 * Loads and shows an interstitial ad for the instl slot, and reports clicks and impressions split
 * by whether the player is new. InterAd also derives from AdLoaderBase and gives instl as its ad
 * type there. LoadInterAd registers InterstitialCallback once and sends a request only when
 * nothing is cached. ShowInterAd shows a cached ad or starts a load instead. Closing the ad emits
 * --ad-close-- for instl with is_complete true, the same payload shape as the full-screen ad.
 */
using AnyThinkAds.Api;
using System.Collections.Generic;
using UnityEngine;

public class InterAd : AdLoaderBase,IPlatfromFeed
{
    /// <summary>
    /// Registered on the SDK during the first load; later loads reuse the same instance.
    /// </summary>
    private InterstitialCallback callback;
    public bool AdvPlaIsReady()
    {
        return ATInterstitialAd.Instance.hasInterstitialAdReady(AdUtils.GetAdSlotId(EnumClass.AdType.instl));
    }

    public EnumClass.AdvPlatfrom GetAdvPlatfrom()
    {
        return EnumClass.AdvPlatfrom.Topon;
    }

    /// <summary>
    /// Gives instl to the base class as this loader's type.
    /// </summary>
    protected override string getAdType()
    {
        return EnumClass.AdType.instl.ToString();
    }

    public void LoadInterAd()
    {
        if (AdvPlaIsReady())
        {
            // Returning here avoids a second request while an ad is cached.
            return;
        }
        if (callback == null)
        {
            callback = new InterstitialCallback();
            ATInterstitialAd.Instance.setListener(callback);
        }
        Dictionary<string, object> localExtra = new Dictionary<string, object>();
        // 激励视频是否作为插屏使用
        // UseRewardedVideoAsInterstitial => 1 || 0
        localExtra.Add("UseRewardedVideoAsInterstitial", "0");
        ATInterstitialAd.Instance.loadInterstitialAd(AdUtils.GetAdSlotId(EnumClass.AdType.instl), localExtra);
        // Counted each time a request is issued, not on success.
        MySentManager.GetInstance().reportAppLog("report_interstitial_loaded");
    }

    public void ShowInterAd()
    {
       
        if (AdvPlaIsReady())
        {
            Debug.Log("显示插屏");
            ATInterstitialAd.Instance.showInterstitialAd(AdUtils.GetAdSlotId(EnumClass.AdType.instl));
        }
        else
        {
            Debug.Log("没有插屏，加载插屏");
            // No ad is shown on this call; the load result arrives through the listener.
            LoadInterAd();
        }
    }
}

internal class InterstitialCallback : ATInterstitialAdListener
{
    public void onInterstitialAdClick(string placementId, ATCallbackInfo callbackInfo)
    {
        Debug.Log("Developer callback onInterstitialAdClick :" + placementId);
        MySentManager.GetInstance().reportAppLog("report_interstitial_click");
      

        // Player data is read from GameMain when the callback runs; an is_new_user of 1 counts as
        // a new user, and any other value as an old one.
        if (GameMain.GetInstance().GetGameData().playerInfo.is_new_user == 1)
        {
            MySentManager.GetInstance().reportAppLog("report_interstitial_click_new_user");
        }
        else
        {
            MySentManager.GetInstance().reportAppLog("report_interstitial_click_old_user");
        }
    }

    public void onInterstitialAdClose(string placementId, ATCallbackInfo callbackInfo)
    {
        Debug.Log("Developer callback onInterstitialAdClose :" + placementId);
        JSONObject jsonObject = new JSONObject();

        jsonObject.AddField("adType", EnumClass.AdType.instl.ToString());
        jsonObject.AddField("is_complete", true);
        // Listeners of --ad-close-- use adType to tell this payload apart from the fullvideo and
        // flow ones.
        EventBus.GetInstance().Emit("--ad-close--", jsonObject);
    }

    public void onInterstitialAdEndPlayingVideo(string placementId, ATCallbackInfo callbackInfo)
    {
        Debug.Log("Developer callback onInterstitialAdEndPlayingVideo :" + placementId);
    }

    public void onInterstitialAdFailedToPlayVideo(string placementId, string code, string message)
    {
        Debug.Log("Developer callback onInterstitialAdFailedToPlayVideo :" + placementId+ "--code:" + code + "--msg:" + message);
    }

    public void onInterstitialAdLoad(string placementId)
    {
        Debug.Log("Developer callback onInterstitialAdLoad :" + placementId);
    }

    public void onInterstitialAdLoadFail(string placementId, string code, string message)
    {
        Debug.Log("Developer callback onInterstitialAdLoadFail :" + placementId + "--code:" + code + "--msg:" + message);
    }

    public void onInterstitialAdShow(string placementId, ATCallbackInfo callbackInfo)
    {
        Debug.Log("Developer callback onInterstitialAdShow :" + placementId);


        MySentManager.GetInstance().reportAppLog("report_interstitial_show");
        // Same new and old user split as for clicks, reported after the total show count.
        if (GameMain.GetInstance().GetGameData().playerInfo.is_new_user == 1)
        {
            MySentManager.GetInstance().reportAppLog("report_interstitial_show_new_user");
        }
        else
        {
            MySentManager.GetInstance().reportAppLog("report_interstitial_show_old_user");
        }
        Debug.Log("广告展示成功：当前广告平台：" + callbackInfo.sub_channel + "当前ecpm：" + callbackInfo.adsource_price);
    }

    public void onInterstitialAdStartPlayingVideo(string placementId, ATCallbackInfo callbackInfo)
    {
        Debug.Log("Developer callback onInterstitialAdStartPlayingVideo :" + placementId);
    }

    public void onInterstitialAdFailedToShow(string placementId)
    {
        Debug.Log("Developer callback onInterstitialAdFailedToShow :" + placementId);

    }
}
