/*
 * Loads and displays a native feed ad for the flow slot through the ad SDK, laying out each
 * element in screen pixels. LoadFlowAd registers a shared listener once, requests an ad sized to
 * the screen width and reports a load event. ShowFlowAd renders only when an ad is ready;
 * otherwise it starts a load, so the ad appears only on a later call. The view built by ShowFlowAd
 * is kept for DestroyFlowAd. ATNativeCallbackListener logs SDK events and reports impressions and
 * clicks.
 */
using AnyThinkAds.Api;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
 public class FlowAd : IPlatfromFeed
{
    /// <summary>
    /// Created on the first load and then reused; it is set on the SDK before the request goes out.
    /// </summary>
    private ATNativeCallbackListener callbackListener;

    //这是SDK进行渲染的ViewGroup
    private ATNativeAdView anyThinkNativeAdView;
    public bool AdvPlaIsReady()
    {
        return ATNativeAd.Instance.hasAdReady(AdUtils.GetAdSlotId(EnumClass.AdType.flow));
    }

    /// <summary>
    /// Cleans the view last stored by ShowFlowAd for the flow slot.
    /// </summary>
    public void DestroyFlowAd()
    {
        Debug.Log("Developer cleanView native....");
        ATNativeAd.Instance.cleanAdView(AdUtils.GetAdSlotId(EnumClass.AdType.flow), anyThinkNativeAdView);
    }

    public EnumClass.AdvPlatfrom GetAdvPlatfrom()
    {
        return EnumClass.AdvPlatfrom.Topon;
    }

    public void LoadFlowAd()
    {
        // Skips the request while an ad is already cached.
        if (AdvPlaIsReady())
        {
            return;
        }
        if (callbackListener == null)
        {
            // 添加信息流广告回调，需要在加载或者展示广告前注册
            callbackListener = new ATNativeCallbackListener();
            ATNativeAd.Instance.setListener(callbackListener);
        }

        //信息流的加载额外参数，可以通过此参数设置广告大小
        Dictionary<string, object> localExtra = new Dictionary<string, object>();
        ATSize atSize = new ATSize(Screen.width , 100);
        localExtra.Add("AdaptiveHeight", "1");
        localExtra.Add(ATNativeAdLoadingExtra.kATNativeAdLoadingExtraNativeAdSizeStruct, atSize);
        // 加载信息流广告
        ATNativeAd.Instance.loadNativeAd(AdUtils.GetAdSlotId(EnumClass.AdType.flow), localExtra);
        // Reported each time a request is issued, not when loading succeeds; the listener logs
        // success separately.
        MySentManager.GetInstance().reportAppLog("report_flowad_load");
    }

    public void ShowFlowAd(int posVertical = 0)
    {
        if (AdvPlaIsReady())
        {
            Debug.Log("信息流的 位置  是  :" + posVertical);
            Debug.Log("Developer show native....");
            ATNativeConfig nativeConfig = new ATNativeConfig();
            string nativePropertyTextColor = "#ffffff";
            string nativePropertyDescTextColor = "#000000";
            int width = Screen.width;
            int height = Screen.height;
            int adWidth = Screen.width;
            int adHeight = 0;
            int fs = 20;
            // Positions are in screen pixels; x is 0 because the ad spans the full width.
            int x = width - adWidth;
            int y = 0;
            // A nonzero posVertical lifts the ad by that many pixels, minus 20, from the bottom
            // edge.
            if (posVertical != 0)
            {
                // Both branches use 38% of the screen height. Example: height 2000 gives adHeight
                // 760, with y at 1240 for posVertical 0 and 1060 for posVertical 200.
                adHeight = (int)(Screen.height * 0.38f);
                y = height - adHeight - posVertical+20;
            }
            else
            {
                adHeight = (int)(Screen.height * 0.38f);
                y = height - adHeight;
            }

            nativeConfig.parentProperty = new ATNativeItemProperty(x, y, adWidth, adHeight, nativePropertyTextColor, nativePropertyDescTextColor, fs);
             //广告logo
            x = 0;
            y = 0;
            int logoWidth = Screen.width / 10;
            int logoHeight = adHeight / 10;
            fs = 20;
            nativeConfig.adLogoProperty = new ATNativeItemProperty(x, y, logoWidth, logoHeight, nativePropertyTextColor, nativePropertyDescTextColor, fs);
             //cta
            x = 0;
            // The CTA fills roughly the bottom quarter: y is about three quarters of adHeight, and
            // the height is a quarter (190 for an adHeight of 760).
            y = (int)(adHeight / 1.3333334f);
            int ctaWidth = adWidth;
            int ctaHeight = (int)(adHeight / 4f);
            fs = 20;
            nativeConfig.ctaButtonProperty = new ATNativeItemProperty(x, y, ctaWidth, ctaHeight, "#ff21bcab", "#ffffff", fs);
            //desc
            x = (int)(adWidth / 5f);
            y = (int)(adHeight / 2f);
            int descWidth = (int)(adWidth / 1.2857143f);
            int descHeight = (int)(adHeight / 4.285714f);
            fs = 15;
            nativeConfig.descProperty = new ATNativeItemProperty(x, y, descWidth, descHeight, nativePropertyTextColor, "#777777", fs);
            //main image
            x = (int)(adWidth / 5f);
            y = 0;
            int imageWidth = (int)(adWidth / 1.2857143f);
            // The image height is about 48% of adHeight, which keeps it above the description
            // starting at half height.
            int imageHeight = (int)(adHeight / 2.0689654f);
            fs = 20;
            nativeConfig.mainImageProperty = new ATNativeItemProperty(x, y, imageWidth, imageHeight, nativePropertyTextColor, nativePropertyDescTextColor, fs);
            //小图标  app icon
            x = 0;
            // The icon and title share the left fifth, placed about a sixth and a third of
            // adHeight down, each a quarter of adHeight high.
            y = (int)(adHeight / 6f);
            int iconWidth = (int)(adWidth / 5f);
            int iconHeight = (int)(adHeight / 4f);
            fs = 20;
            nativeConfig.appIconProperty = new ATNativeItemProperty(x, y, iconWidth, iconHeight, nativePropertyTextColor, nativePropertyDescTextColor, fs);
            //标题
            x = 0;
            y = (int)(adHeight / 3f);
            int titleWidth = (int)(adWidth / 5f);
            int titleHeight = (int)(adHeight / 4f);
            fs = 17;
            nativeConfig.titleProperty = new ATNativeItemProperty(x, y, titleWidth, titleHeight, nativePropertyTextColor, nativePropertyDescTextColor, fs);
             //dislike
            x = Screen.width - 75;
            y = 0;
            int dislikeWidth = 75;
            int dislikeHeight = 75;
            nativeConfig.dislikeButtonProperty = new ATNativeItemProperty(x, y, dislikeWidth, dislikeHeight, "#00000000", nativePropertyDescTextColor, fs, true);

            // Stored so that DestroyFlowAd cleans this exact view.
            anyThinkNativeAdView = new ATNativeAdView(nativeConfig);

            Dictionary<string, string> nativeRenderLocalExtra = new Dictionary<string, string>();
            nativeRenderLocalExtra.Add("AdaptiveHeight", "1");
            nativeRenderLocalExtra.Add("Position", "Bottom");

            Debug.Log("Developer renderAdToScene--->");
            ATNativeAd.Instance.renderAdToScene(AdUtils.GetAdSlotId(EnumClass.AdType.flow), anyThinkNativeAdView, nativeRenderLocalExtra);
        }else
        {
            // When no ad is ready, only a load starts and nothing is shown on this call.
            LoadFlowAd();

        }
        
    }
}

internal class ATNativeCallbackListener : ATNativeAdListener
{
    public void onAdLoaded(string placementId)
    {
        //信息流广告请求成功回调
        Debug.Log("Topon--------信息流加载成功------:" + placementId);
        
    }

    public void onAdLoadFail(string placementId, string code, string message)
    {
        //信息流广告加载失败
        Debug.Log("Topon--------信息流加载失败------:" + placementId + "--code:" + code + "--msg:" + message);
    }

    public void onAdImpressed(string placementId, ATCallbackInfo callbackInfo)
    {
        Debug.Log("Topon--------信息流展示成功------:" + placementId);
        // An impression reports a show event and emits --ad-close-- with adType flow and no
        // is_complete field, so listeners of that event also see feed impressions.
        MySentManager.GetInstance().reportAppLog("report_flowad_show");
        JSONObject jsonObject = new JSONObject();

        jsonObject.AddField("adType", EnumClass.AdType.flow.ToString());
        EventBus.GetInstance().Emit("--ad-close--", jsonObject);

    }

    public void onAdClicked(string placementId, ATCallbackInfo callbackInfo)
    {
        Debug.Log("Topon--------信息流被点击------:" + placementId);
        // Only clicks are reported; the video and close-button callbacks just log.
        MySentManager.GetInstance().reportAppLog("report_flowad_click");
    }

    public void onAdVideoStart(string placementId)
    {
        Debug.Log("Topon--------信息流开始播放------:" + placementId);
    }

    public void onAdVideoEnd(string placementId)
    {
        Debug.Log("Topon--------信息流播放结束------:" + placementId);
    }

    public void onAdVideoProgress(string placementId, int progress)
    {
        Debug.Log("Developer onAdVideoProgress------:" + placementId);
    }

    public void onAdCloseButtonClicked(string placementId, ATCallbackInfo callbackInfo)
    {
        Debug.Log("Topon--------信息流关闭按钮被点击------:" + placementId);
      
    }
}
