using System;
using System.Collections.Generic;
using AnyThinkAds.Api;

/// <summary>
/// Lazily created singleton that starts the TopOn SDK, preloads each ad type, shows the ads and
/// hands their close data to the caller.
/// </summary>
public class AdController
{
    private static AdController instance;

    public RewardAd rewardAd = new RewardAd();
    public InterAd interAd = new InterAd();
    public FlowAd flowAd = new FlowAd();
    public FullScreenAd fullScreenAd = new FullScreenAd();

    //每种广告关闭后的回调
    private Dictionary<string, Action<JSONObject>> closeCallbacks = new Dictionary<string, Action<JSONObject>>();

    public static AdController GetInstance()
    {
        if (instance == null)
        {
            instance = new AdController();
        }
        return instance;
    }

    private AdController()
    {
        EventBus.GetInstance().AddListener("--ad-close--", OnAdClose);
    }

    /// <summary>
    /// The SDK calls back inside a load, and the callbacks use GetInstance, so this runs after the
    /// instance exists.
    /// </summary>
    public void Init()
    {
        ATSDKAPI.initSDK(UnionAdConfigs.appId, UnionAdConfigs.appKey, new SDKResult());
        rewardAd.loadRewardAd();
        interAd.LoadInterAd();
        fullScreenAd.LoadFullScreenAd();
        flowAd.LoadFlowAd();
    }

    public void ShowRewardAd(Action<JSONObject> onClose, Action<string> onFail = null)
    {
        ShowAd(EnumClass.AdType.reward, rewardAd, rewardAd.showRewardAd, onClose, () => onFail?.Invoke("视频加载中"));
    }

    public void ShowFullScreenAd(Action<JSONObject> onClose)
    {
        ShowAd(EnumClass.AdType.fullvideo, fullScreenAd, fullScreenAd.ShowFullScreenAd, onClose, () => onClose?.Invoke(NotComplete(EnumClass.AdType.fullvideo)));
    }

    public void ShowInterAd(Action<JSONObject> onClose = null)
    {
        ShowAd(EnumClass.AdType.instl, interAd, interAd.ShowInterAd, onClose, () => onClose?.Invoke(NotComplete(EnumClass.AdType.instl)));
    }

    public void ShowFlowAd(int pos)
    {
        flowAd.ShowFlowAd(pos);
    }

    public void CloseFlowAd()
    {
        flowAd.DestroyFlowAd();
    }

    public EnumClass.AdvPlatfrom GetAdvPlatfrom(int network_firm_id)
    {
        switch (network_firm_id)
        {
            case 8:
                return EnumClass.AdvPlatfrom.Tencent;
            case 15:
                return EnumClass.AdvPlatfrom.Pangle;
            case 22:
                return EnumClass.AdvPlatfrom.Baidu;
            case 28:
                return EnumClass.AdvPlatfrom.Kuaishou;
            case 29:
                return EnumClass.AdvPlatfrom.Sigmob;
            default:
                return EnumClass.AdvPlatfrom.Topon;
        }
    }

    private void ShowAd(EnumClass.AdType adType, IPlatfromFeed ad, Action show, Action<JSONObject> onClose, Action onNotReady)
    {
        bool isReady = ad.AdvPlaIsReady();
        if (isReady)
        {
            // Set before the show, since the SDK may close the ad inside it.
            closeCallbacks[adType.ToString()] = onClose;
        }
        // With nothing ready, show starts a load instead.
        show();
        if (!isReady)
        {
            onNotReady();
        }
    }

    private JSONObject NotComplete(EnumClass.AdType adType)
    {
        JSONObject data = new JSONObject();
        data.AddField("adType", adType.ToString());
        data.AddField("is_complete", false);
        return data;
    }

    /// <summary>
    /// Hands the close data to the caller that showed the ad, then loads the next ad of that type.
    /// </summary>
    private void OnAdClose(object data)
    {
        JSONObject json = (JSONObject)data;
        string adType = json["adType"].str;
        if (closeCallbacks.TryGetValue(adType, out Action<JSONObject> onClose))
        {
            closeCallbacks.Remove(adType);
            onClose?.Invoke(json);
        }

        if (adType == EnumClass.AdType.reward.ToString())
        {
            rewardAd.loadRewardAd();
        }
        else if (adType == EnumClass.AdType.instl.ToString())
        {
            interAd.LoadInterAd();
        }
        else if (adType == EnumClass.AdType.fullvideo.ToString())
        {
            fullScreenAd.LoadFullScreenAd();
        }
        else if (adType == EnumClass.AdType.flow.ToString())
        {
            flowAd.LoadFlowAd();
        }
    }
}
