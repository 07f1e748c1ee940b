/*
 * Bridges the game to the Android side and to an HTTP backend through one registry of reply
 * handlers. A native call, an HTTP POST or a native network request first registers a callback
 * pair under a key from Constant.GetEventKey. It then carries that key as "handler". The reply,
 * native or built by SendPost, is a JSON envelope with "handler" and either "data" or "error", and
 * OnMessageReceive routes it to the matching callback. The file also gates reward videos by daily
 * counts, a countdown and the next video's price. It wraps ad, login, sharing and permission calls
 * to a UnityBridge Java class.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Networking;

public class MySentManager : MonoBehaviour
{
    /// <summary>
    /// 单例
    /// </summary>
    public static MySentManager GetInstance()
    {
        // Returns null until Init has run; a later Init on another instance replaces the one
        // returned.
        return _instance;
    }

    /// <summary>
    /// Holds one success/fail callback pair. Either may be null, in which case the matching Invoke
    /// call does nothing.
    /// </summary>
    private class Handler
    {
        /// <summary>
        /// When true, OnMessageReceive drops this handler after its first reply; when false it
        /// stays registered and answers every reply carrying the same key.
        /// </summary>
        public readonly bool autoRemove; //是否响应一次后自动移除
        private readonly Action<JSONObject> _cbSuccess;
        private readonly Action<string> _cbFail;

        public Handler(Action<JSONObject> cbSuccess = null, Action<string> cbFail = null, bool autoRemove = true)
        {
            this._cbSuccess = cbSuccess;
            this._cbFail = cbFail;
            this.autoRemove = autoRemove;
        }

        public void Invoke(JSONObject data = null)
        {
            _cbSuccess?.Invoke(data);
        }

        public void ErrorInvoke(string error)
        {
            _cbFail?.Invoke(error);
        }
    }

    /// <summary>
    /// Sent as the "handler" value by RequestInstallPersmission and TaskJump instead of a freshly
    /// registered key.
    /// </summary>
    private string _strNativeTaskSuccessHandlerKey; //Handler Key
    private static MySentManager _instance = null;
    /// <summary>
    /// Static, so registrations are shared by all instances and outlive any one of them.
    /// </summary>
    private static readonly Dictionary<string, Handler> _eventDictionary = new Dictionary<string, Handler>();

    /// <summary>
    /// 初始化 
    /// </summary>
    public void Init()
    {
        // Must run before GetInstance is used. It also renames the object to a fixed name.
        _instance = this;
        gameObject.name = "MySentManager";
    }

    /// <summary>
    /// 消息回调 
    /// </summary>
    /// <param name="ags"></param>
    public void OnMessageReceive(params object[] ags)
    {
        //解析消息
        JSONObject obj = new JSONObject(ags[0].ToString());
        //获取Handler Key
        string handlerKey = obj["handler"].str;
        //查找消息对应的监听者
        if (_eventDictionary.TryGetValue(handlerKey, out Handler handler))
        {
            //获取error标识位,如果error标识位没有，则data必需有
            if (!obj.HasField("error"))
            {
                // Without an "error" field the reply counts as success and its "data" field goes
                // to the success callback.
                handler.Invoke(obj["data"]);
            }
            else
            {
                // Any "error" field makes it a failure, even if "data" is present too.
                handler.ErrorInvoke(obj["error"].str);
            }

            // Removal happens after the callback returns. A second reply with the same one-shot
            // key then reaches the exception below.
            if (handler.autoRemove)
            {
                _eventDictionary.Remove(handlerKey);
            }
        }
        else
        {
            // A reply whose key was never registered, or was already removed, throws instead of
            // being ignored.
            throw new Exception("SentManager-------msg has no corresponding handler.");
        }
    }

    /// <summary>
    /// 添加消息监听
    /// </summary>
    /// <param name="cbSuccess">成功回调</param>
    /// <param name="cbFail">失败回调</param>
    /// <param name="autoRemove">是否响应一次后自动移除</param>
    public string AddMessageHandler(Action<JSONObject> cbSuccess = null, Action<string> cbFail = null,
        bool autoRemove = true)
    {
        string handlerKey = Constant.GetEventKey(); //监听者名字 
        Handler handler = new Handler(cbSuccess, cbFail, autoRemove);
        // Dictionary.Add throws if GetEventKey ever returns a key that is still registered.
        _eventDictionary.Add(handlerKey, handler);
        // The caller must send this key as the reply's "handler" for the callbacks to be reached.
        return handlerKey;
    }

    /// <summary>
    /// 获取与后端的请求基础bean
    /// </summary>
    /// <returns></returns>
    public string GetReqBaseBean()
    {
        // Static Java call through AndroidJavaClass, so it only works in an Android player.
        return new AndroidJavaClass("com.teldalin.game.xxgy.UnityBridge").CallStatic<string>("getRequestBody");
    }

    /// <summary>
    /// 获取android设备id
    /// </summary>
    /// <returns></returns>
    public string GetAndroidId()
    {
        return new AndroidJavaClass("com.teldalin.game.xxgy.UnityBridge").CallStatic<string>("getAndroidId");
    }

    /// <summary>
    /// 默认发送消息到android
    /// </summary>
    /// <param name="actionName"></param>
    /// <param name="cbSuccess"></param>
    /// <param name="cbFail"></param>
    /// <param name="data"></param>
    public void CallAndroidNativeAsyncFunc(string actionName, Action<JSONObject> cbSuccess = null,
        Action<string> cbFail = null,
        JSONObject data = null)
    {
        // Registered as a one-shot handler before posting, so the native reply can find it.
        string handlerKey = AddMessageHandler(cbSuccess, cbFail); //监听
        JSONObject obj = new JSONObject();
        obj.AddField("action_name", actionName);
        obj.AddField("handler", handlerKey);
        if (data != null)
        {
            // The message looks like {"action_name": name, "handler": key, "params_data": data};
            // params_data is left out when data is null.
            obj.AddField("params_data", data);
        }

        new AndroidJavaClass("com.teldalin.game.xxgy.UnityBridge").CallStatic("postMessage", obj.ToString());
    }

    /// <summary>
    /// Returns the price of the next reward video. It falls back to 10 when the video is not ready;
    /// ADVideo compares the result against 10 and 20.
    /// </summary>
    public double GetNextVideoEcpm()
    {
        //视频是否准备好
        if (AdController.GetInstance().rewardAd.AdvPlaIsReady())
        {
            //下一个视频的ecpm
            // Without "adInfo" in the status the price is unknown and counts as not ready.
            return AdController.GetInstance().rewardAd.checkAdStatus()?.adsource_price ?? 10L;
        }
        else
        {
            // The fallback of 10 falls in ADVideo's 5-second countdown band (at least 10, below
            // 20).
            return 10L;
        }
    }
        
    /// <summary>
    /// 展示视频广告
    /// </summary>
    /// <param name="data"></param>
    /// <param name="cbComplete"></param>
    /// <param name="cbFail"></param>
    public void ADVideo(JSONObject data, Action<JSONObject> cbComplete = null, Action<string> cbFail = null)
    {
        //达到最大时长
        if (GameMain.GetInstance().GetGameData().gameConfig.ecpm_config.used_times >= GameMain.GetInstance()
                .GetGameData().gameConfig.ecpm_config.day_limit)
        {
            // The daily cap is checked first, so once used_times reaches day_limit no countdown or
            // ad is started.
            GameCtrl.GetInstance().OpenToastUI("视频观看已达上限，请明天再播！", "");

            cbFail?.Invoke("视频观看已达上限，请明天再播！");
            return;
        }


        // The price check only runs when no video is pending and a reward ad is ready. For
        // example, with used_times 12, day_times 10 and a price of 8 the call fails with a
        // 10-second countdown. A price of 15 gives 5 seconds, and 25 lets the ad play.
        if (!GameMain.GetInstance().isClickVideo && isReadyToShow(EnumClass.AdType.reward.ToString()))
        {
            //判断是否超过最低价次数，(当前最小的ecpm)
            if (GameMain.GetInstance().GetGameData().gameConfig.ecpm_config.used_times >=
                GameMain.GetInstance().GetGameData().gameConfig.ecpm_config.day_times &&
                GetNextVideoEcpm() < 20)
            {
                // Marks a video as pending. A completed video clears it again; until then later
                // calls take the else branch below.
                GameMain.GetInstance().isClickVideo = true;
                //开启倒计时弹窗显示
                if (GetNextVideoEcpm() < 10)
                {
                    GameMain.GetInstance().SetDownTime(10);
                }
                else if (GetNextVideoEcpm() < 20)
                {
                    GameMain.GetInstance().SetDownTime(5);
                }

                // StartDownTime is called after SetDownTime, so the toast shows the value just
                // chosen.
                GameMain.GetInstance().StartDownTime();

                GameCtrl.GetInstance()
                    .OpenToastUI(string.Format("广告播放过于频繁，请稍后{0}s后再试", GameMain.GetInstance().downTime), "");

                cbFail?.Invoke("视频未看");
                return;
            }
        } 
        else
        {
            // This branch also runs when the reward ad is not ready. If no countdown is running it
            // falls through and ShowRewardAd is called anyway.
            if (GameMain.GetInstance().downTime > 0)
            {
                GameCtrl.GetInstance()
                 .OpenToastUI(string.Format("广告播放过于频繁，请稍后{0}s后再试", GameMain.GetInstance().downTime), "");

                cbFail?.Invoke("视频未看");
                return;
            }
        }

        // The result carries "is_complete". cbFail is also handed to AdController.ShowRewardAd as
        // its second argument.
        AdController.GetInstance().ShowRewardAd(res1 =>
        {
            if (res1["is_complete"].b) //发放奖励
            {
                // The pending flag and the daily and sign-in counters change only for a completed
                // video.
                GameMain.GetInstance().isClickVideo = false;
                //视频看完回调
                GameMain.GetInstance().GetGameData().gameConfig.ecpm_config.used_times++;
                
                GameMain.GetInstance().GetGameData().gameConfig.sign_config.ad_count++;
                
                GameMain.GetInstance().SetWindFallTimeInterval();
                Debug.Log("视频广告已看完");

                // Reports the watch to condition/update with the player's token, uid and the
                // caller's "pos", or "pos_unknown" when data has none.
                JSONObject obj1 = new JSONObject();
                obj1.AddField("token", GameMain.GetInstance().GetGameData().playerInfo.token);
                obj1.AddField("uid", GameMain.GetInstance().GetGameData().playerInfo.uid);
                obj1.AddField("type", "ad");
                obj1.AddField("pos", (data.HasField("pos") ? data["pos"].str : "pos_unknown"));
                // This condition report has no success callback. Its failure is only logged, as
                // the video was watched.
                PostRequest("condition/update", obj1, null, jo =>
                {
                    Debug.Log("condition/update fail: " + jo);
                });
                
                //添加额外数据
                res1.AddField("token", GetUserToken());
                // The ad result is reused as the reward request body: identity, group, pos and ad
                // transaction fields are added and is_complete is removed.
                res1.AddField("uid", GetUID());
                res1.AddField("group", GameMain.GetInstance().GetGameData().playerInfo.group);
                res1.AddField("pos", (data.HasField("pos") ? data["pos"].str : "pos_unknown"));
                res1.AddField("trans_uuid",ADManager.GetInstance().Trans_uuid2);
                res1.AddField("slot_id",ADManager.GetInstance().Slot_id);
                res1.RemoveField("is_complete");
                
                // For positions Constant.ADVideoIsSpecial accepts, no reward request is sent and
                // cbComplete gets an empty object.
                if (!Constant.ADVideoIsSpecial(res1["pos"].ToString()))
                {
                    // On success cbComplete receives the server's "data" field. A failed request
                    // is reported as a video not watched, though the counters above were already
                    // raised.
                    PostRequest("game/ad/ecpm/reward", res1, json => { cbComplete?.Invoke(json["data"]); }, jo =>
                    {
                        cbFail?.Invoke("视频未看");
                    });
                }
                else
                {
                    cbComplete?.Invoke(new JSONObject());
                }
            }
            else
            {
                // An incomplete video changes no counters and leaves the pending flag set.
                Debug.Log("视频广告未看完");
                cbFail?.Invoke("视频未看完");
            }
        }, cbFail);
    }
    
    
    /// <summary>
    /// Plays a full-screen ad with none of ADVideo's limits, counters or server calls; only
    /// is_complete decides which callback runs.
    /// </summary>
    public void ShowFullVideoAd(JSONObject data, Action cbComplete = null, Action<string> cbFail = null)
    {
        // Only a completion callback is given, so a failure reported by AdController reaches
        // neither cbComplete nor cbFail from here.
        AdController.GetInstance().ShowFullScreenAd((res1) =>
        {
            Debug.Log(res1.ToString());
            if (res1["is_complete"].b) //发放奖励
            {
                Debug.Log("全屏视频广告已看完(不是激励视频)");
            
                cbComplete?.Invoke();
            }
            else
            {
                Debug.Log("全屏视频广告未看完");
                cbFail?.Invoke("全屏视频广告未看完");
            }
        });

      
    }
    

    /// <summary>
    /// 自定义游戏数据上报
    /// </summary>
    /// <param name="pos"></param>
    public void reportAppLog(string pos)
    {
        JSONObject paramData;
        // While isApprove is false the event carries the native request body; otherwise it carries
        // an empty object.
        if (!GameMain.GetInstance().isApprove)
        {
            paramData = new JSONObject(GetReqBaseBean());
        }
        else
        {
            paramData = new JSONObject();
        }

        // pos is used as the event name.
        TDManager.GetInstance().OnEvent(pos, paramData);
    }

    /// <summary>
    /// 申请apk安装权限
    /// </summary>
    /// <param name="pos"></param>
    public void RequestInstallPersmission(string pos)
    {
        JSONObject data = new JSONObject();
        data.AddField("pos", pos);
        JSONObject obj = new JSONObject();
        obj.AddField("action_name", "requestInstallPersmission");
        // No handler is registered here. A reply can only be dispatched if something is registered
        // under this key, otherwise OnMessageReceive throws.
        obj.AddField("handler", _strNativeTaskSuccessHandlerKey);
        obj.AddField("params_data", data);
        new AndroidJavaClass("com.teldalin.game.xxgy.UnityBridge").CallStatic("postMessage", obj.ToString());
    }

    /// <summary>
    /// 本地找任务匹配
    /// </summary>
    /// <param name="cbSuccess"></param>
    public void CheckDownloadTaskFromLocal(Action<JSONObject> cbSuccess)
    {
        // Registered as a one-shot handler with no failure callback, so an error reply is consumed
        // silently.
        CallAndroidNativeAsyncFunc("checkDownloadTaskFromLocal", cbSuccess, null);
    }

    /// <summary>
    /// 分享app
    /// </summary>
    /// <param name="type"></param>
    /// <param name="imagePath"></param>
    public void ShareApp(int type, string imagePath)
    {
        JSONObject data = new JSONObject();
        data.AddField("icon", imagePath);
        data.AddField("type", type);
        // content_type is always 2 here; only icon and type vary.
        data.AddField("content_type",
            2);
        CallAndroidNativeAsyncFunc("shareApp", null, null, data);
    }

    /// <summary>
    /// 复制
    /// </summary>
    /// <param name="text"></param>
    public void CopyText(string text)
    {
        JSONObject data = new JSONObject();
        data.AddField("text", text);
        // The reply, if any, consumes a one-shot handler with no callbacks.
        CallAndroidNativeAsyncFunc("copyText", null, null, data);
    }

    /// <summary>
    /// 保存截图到相册
    /// </summary>
    /// <param name="imagePath"></param>
    public void SaveImageToAlbum(string imagePath)
    {
        JSONObject data = new JSONObject();
        data.AddField("pic_path", imagePath);
        CallAndroidNativeAsyncFunc("saveImageToAlbum", null, null, data);
    }

    /// <summary>
    /// 是否准备好加载广告(弹窗/插屏/信息流/激励视频/原生/bonner)
    /// </summary>
    /// <param name="adType"></param>
    public bool isReadyToShow(string adType)
    {
        // 审核通过后是false,show 后 返回false ，如果不加判断，不会重新加载，所以这里审核状态下固定返回 false
        if (GameMain.GetInstance().isApprove)
        {
            return false;
        }

        // adType is matched against the enum member names. Any other string, including a
        // differently cased one, falls through to false.
        if (adType.Equals(EnumClass.AdType.instl.ToString()))
        {
            return AdController.GetInstance().interAd.AdvPlaIsReady();
        }

        if (adType.Equals(EnumClass.AdType.flow.ToString()))
        {
            return AdController.GetInstance().flowAd.AdvPlaIsReady();
        }

        if (adType.Equals(EnumClass.AdType.reward.ToString()))
        {
            return AdController.GetInstance().rewardAd.AdvPlaIsReady();
        }

        if (adType.Equals(EnumClass.AdType.fullvideo.ToString()))
        {
            return AdController.GetInstance().fullScreenAd.AdvPlaIsReady();
        }

        return false;
    }

    /// <summary>
    /// 加密数据
    /// </summary>
    /// <param name="str"></param>
    public string GetEncrypteMsgBody(string str)
    {
        // SendPost uses this for request bodies when Constant.IsEncrypte is true;
        // GetDecrypteMsgBody is used for the response.
        return new AndroidJavaClass("com.teldalin.game.xxgy.UnityBridge").CallStatic<string>("getencrypteMsgBody", str);
    }

    /// <summary>
    /// 解密数据
    /// </summary>
    /// <param name="str"></param>
    public string GetDecrypteMsgBody(string str)
    {
        return new AndroidJavaClass("com.teldalin.game.xxgy.UnityBridge").CallStatic<string>("getdecrypteMsgBody", str);
    }

    /// <summary>
    /// 获取当前广告平台
    /// </summary>
    /// <returns></returns>
    public string GetAdPlatform()
    {
        // Always the same fixed platform name.
        return "Topon";
    }
    /// <summary>
    /// Calls the Java method taskJump directly, not postMessage. The handler key travels in the
    /// same flat object as the action fields.
    /// </summary>
    public void TaskJump(string action_type, string action, string pos) {
        Debug.Log("TaskJump, action_type: " + action_type + ", action: " + action + ", pos: " + pos);
        JSONObject data = new JSONObject();
        data.AddField("action_type", action_type);
        data.AddField("action",action);
        data.AddField("pos",pos);
        data.AddField("handler", _strNativeTaskSuccessHandlerKey);
        // The payload is flat, e.g. {"action_type": ..., "action": ..., "pos": ..., "handler":
        // ...}, with no params_data wrapper.
        new AndroidJavaClass("com.teldalin.game.xxgy.UnityBridge").CallStatic("taskJump", data.ToString());
    }

    /// <summary>
    ///  墨橙星球
    /// </summary>
    public void ShowMgxq(Action<JSONObject> cbSuccess)
    {
    }

    /// <summary>
    /// 穿山甲错定投
    /// </summary>
    public void ShowCBD()
    {
    }

    /// <summary>
    /// 闲玩
    /// </summary>
    public void ShowXianWan()
    {
    }
    /// <summary>
    /// android端的Toast
    /// </summary>
    /// <param name="data"></param>
    public void ShowToastMsg(string data)
    {
    }

    /// <summary>
    /// 返回uid
    /// </summary>
    /// <returns></returns>
    public string GetUID()
    {
        // Read straight from the current game data on each call.
        return GameMain.GetInstance().GetGameData().playerInfo.uid;
    }
       

    /// <summary>
    /// Returns a new empty object on each call.
    /// </summary>
    public JSONObject GetConfig()
    {
        return new JSONObject();
    }

    /// <summary>
    /// 获取用户信息
    /// </summary>
    /// <returns></returns>
    public GameData.PlayerInfo GetUserInfo()
    {
        // The live playerInfo reference is returned, so changes made by the caller affect game
        // data.
        return GameMain.GetInstance().GetGameData().playerInfo;
    }

    /// <summary>
    /// 振动
    /// </summary>
    /// <param name="time"></param>
    public void SetVibrator(long time)
    {
    }

    /// <summary>
    /// 获取用户token
    /// </summary>
    /// <returns></returns>
    public string GetUserToken()
    {
        // Used as the "token" field of the reward request in ADVideo.
        return GameMain.GetInstance().GetGameData().playerInfo.token;
    }

    /// <summary>
    /// 判断是否开启权限
    /// </summary>
    /// <returns></returns> 
    public bool IsAdPermission()
    {
        return new AndroidJavaClass("com.teldalin.game.xxgy.UnityBridge").CallStatic<bool>("isAdPermission");
    }

    /// <summary>
    /// 检测是否有应用权限
    /// </summary>
    /// <returns></returns>
    public bool IsActiveAppAdPermission()
    {
        return new AndroidJavaClass("com.teldalin.game.xxgy.UnityBridge").CallStatic<bool>("isActiveAppAdPermission");
    }

    /// <summary>
    /// 请求权限
    /// </summary>
    /// <returns></returns>
    public void RequestActivePersmission(string pos)
    {
        new AndroidJavaClass("com.teldalin.game.xxgy.UnityBridge").CallStatic("requestActivePersmission", pos);
    }

    /// <summary>
    /// 是否登陆
    /// </summary>
    /// <returns></returns>
    public bool IsLogin()
    {
        // Always true, whatever the login state.
        return true;
    }

    /// <summary>
    /// 上传用户解锁进度
    /// </summary>
    /// <param name="level"></param>
    public void SetMaxLevel(int level)
    {
        // Unlike most calls here, this passes an int straight to Java with no handler, so no reply
        // is awaited.
        new AndroidJavaClass("com.teldalin.game.xxgy.UnityBridge").CallStatic("setMaxLevel", level);
    }

    /// <summary>
    /// 退出app
    /// </summary>
    public void AppExit()
    {
        new AndroidJavaClass("com.teldalin.game.xxgy.UnityBridge").CallStatic("appExit");
    }

    /// <summary>
    /// 删除账户
    /// </summary>
    public void RemoveAccount(Action<JSONObject> cbSuccess = null, Action<string> cbFail = null)
    {
        // One-shot handler; the result arrives later through OnMessageReceive.
        CallAndroidNativeAsyncFunc("removeAccount", cbSuccess, cbFail);
    }

    /// <summary>
    /// 登出
    /// </summary>
    public void LogOut(Action<JSONObject> cbSuccess = null, Action<string> cbFail = null)
    {
        CallAndroidNativeAsyncFunc("logOut", cbSuccess, cbFail);
    }

    /// <summary>
    /// 插屏广告
    /// </summary>
    public void ShowInsterAd(string pos, Action<JSONObject> cbClose)
    {
        // Skipped entirely while isApprove is true; in that case cbClose is never called.
        Debug.Log("----------------ShowInsterAd--pos " + pos);
        if (!GameMain.GetInstance().isApprove)
            AdController.GetInstance().ShowInterAd(cbClose);
    }

    /// <summary>
    /// 插屏广告(有pos的上报)
    /// </summary>
    public void ShowInsterAd(string pos = "")
    {
        // The pos argument is neither logged nor passed on. A call with only a string resolves to
        // this overload.
        Debug.Log("----------------ShowInsterAd--pos ");
        if (!GameMain.GetInstance().isApprove)
          AdController.GetInstance().ShowInterAd();
    }

    /// <summary>
    /// 信息流广告
    /// </summary>
    public void ShowFlowAd(string data = "")
    {
        // Always shows the flow ad at index 0.
        if (!GameMain.GetInstance().isApprove)
          AdController.GetInstance().ShowFlowAd(0);
    }

    /// <summary>
    /// 关闭信息流广告
    /// </summary>
    public void HideFlowAd(string data = "")
    {
        if (!GameMain.GetInstance().isApprove)
          AdController.GetInstance().CloseFlowAd();
    }


    /// <summary>
    /// 间隔广告
    /// </summary>
    public void ShowBannerAd(string data = "")
    {
    }


    /// <summary>
    /// 关闭间隔广告
    /// </summary>
    public void HideBannerAd(string data = "")
    {
    }

    /// <summary>
    /// 展示启动页广告
    /// </summary>
    public void ShowSplashAd(string data = "")
    {
    }


    /// <summary>
    /// 关闭启动页
    /// </summary>
    public void HideSplash()
    {
    }

    /// <summary>
    /// 对接java的日志上报功能
    /// </summary>
    /// <param name="eventName"></param>
    /// <param name="data"></param>
    public void ReportAppLog(string eventName, string data = null)
    {
    }

    /// <summary>
    /// 红包开关
    /// </summary>
    /// <param name="data"></param>
    /// <returns></returns>
    public string IsRedConfig(string data)
    {
        return new AndroidJavaClass("com.teldalin.game.xxgy.UnityBridge").CallStatic<string>("isRedConfig", data);
    }

    /// <summary>
    /// 巨量投放
    /// </summary>
    /// <returns></returns>
    public bool IsSpread()
    {
        // True only for the exact, case-sensitive platform value "juliang".
        return GameMain.GetInstance().GetGameData().playerInfo.platform == "juliang";
    }

    /// <summary>
    /// 执行WX登录
    /// </summary>
    public void LoginWX()
    {
        // The outcome is broadcast on EventBus rather than returned; the failure event carries no
        // error text.
        CallAndroidNativeAsyncFunc("loginWx",
            res => { EventBus.GetInstance().Emit(EventDef.WX_LOGIN_SUCCESS, res); },
            err => { EventBus.GetInstance().Emit(EventDef.WX_LOGIN_FAIL); });
    }

    /// <summary>
    /// 访问网络
    /// </summary>
    /// <param name="url"></param>
    /// <param name="data"></param>
    /// <param name="cbSuccess"></param>
    /// <param name="cbFail"></param>
    public void PostRequest(string url, JSONObject data, Action<JSONObject> cbSuccess = null,
        Action<string> cbFail = null)
    {
        // The request body is never logged here, only whether it is null.
        Debug.Log("PostRequest, url: " + url + ", data: " + (data == null ? "null" : "<hidden>")+"   ts "  );
        // The route is appended to Constant.URL(), so "condition/update" is sent to the base
        // address followed by that path.
        StartCoroutine(SendPost(Constant.URL() + url, data, cbSuccess, cbFail));
    }

    private IEnumerator SendPost(string url, JSONObject data, Action<JSONObject> cbSuccess = null,
        Action<string> cbFail = null)
    {
        UploadHandlerRaw raw;
        // data.ToString() is called in both branches, so data must not be null.
        if (Constant.IsEncrypte())
        {
            raw = new UploadHandlerRaw(Encoding.UTF8.GetBytes(GetEncrypteMsgBody(data.ToString())));
        }
        else
        {
            raw = new UploadHandlerRaw(Encoding.UTF8.GetBytes(data.ToString()));
        }

        Debug.Log("SendPost, url: " + url+", data: "+raw);

        UnityWebRequest unityWeb = new UnityWebRequest(url, "POST")
        {
            uploadHandler = raw,
            downloadHandler = new DownloadHandlerBuffer()
        };
        unityWeb.SetRequestHeader("Content-Type", "application/json;charset=utf-8");

        yield return unityWeb.SendWebRequest();
        // The handler is registered only after the response arrives. That is still before
        // OnMessageReceive runs below, so the reply finds it.
        string handlerKey = AddMessageHandler(cbSuccess, cbFail); //监听
        if (unityWeb.isDone)
        {
            // A transport error wins over the status code; only an error-free reply with status
            // 200 counts as success.
            if (unityWeb.error == null)
            {
                if (unityWeb.responseCode == 200)
                {
                    string result;
                    if (Constant.IsEncrypte())
                    {
                        result = GetDecrypteMsgBody(unityWeb.downloadHandler.text);
                    }
                    else
                    {
                        result = unityWeb.downloadHandler.text;
                    }

                    Debug.Log("SendPost success, URL: " + url + ", response: " + result);

                    // Wrapping the result in the same envelope as native replies lets
                    // OnMessageReceive dispatch HTTP and native replies alike.
                    JSONObject obj = new JSONObject();
                    obj.AddField("handler", handlerKey);
                    // The response text is parsed as JSON and passed on whole as "data".
                    obj.AddField("data", new JSONObject(result));
                    OnMessageReceive(obj.ToString());
                }
                else
                {
                    Debug.Log("SendPost fail, URL: " + url + ", responseCode: [" + unityWeb.responseCode + "]");
                    JSONObject obj = new JSONObject();
                    obj.AddField("handler", handlerKey);
                    // A non-200 status without a transport error is reported as the bracketed
                    // code, e.g. "[404]".
                    obj.AddField("error", "[" + unityWeb.responseCode + "]");
                    OnMessageReceive(obj.ToString());
                }
            }
            else
            {
                Debug.Log("SendPost fail, URL: " + url + ", error: " + unityWeb.error);
                JSONObject obj = new JSONObject();
                obj.AddField("handler", handlerKey);
                obj.AddField("error", unityWeb.error);
                OnMessageReceive(obj.ToString());
            }
        }
        // The request and its handlers are released once the reply is handed on.
        unityWeb.Dispose();
    }

    /// <summary>
    /// Sends the request through the native side as a requestNet action with the route in
    /// route_path. The reply returns through OnMessageReceive like any native reply.
    /// </summary>
    private void AndroidPostRequest(string url, JSONObject data, Action<JSONObject> cbSuccess = null,
        Action<string> cbFail = null)
    {
        string handlerKey = AddMessageHandler(cbSuccess, cbFail); //监听
        JSONObject obj = new JSONObject();
        obj.AddField("action_name", "requestNet");
        obj.AddField("route_path", url);
        obj.AddField("handler", handlerKey);
        if (data != null)
        {
            obj.AddField("params_data", data);
        }

        new AndroidJavaClass("com.teldalin.game.xxgy.UnityBridge").CallStatic("postMessage", obj.ToString());
    }

    /// <summary>
    /// 加载图片
    /// </summary>
    /// <param name="url"></param>
    /// <param name="onComplete"></param>
    public void LoadImageByURL(string url, Action<Sprite> onComplete)
    {
        StartCoroutine(LoadImage(url, onComplete));
    }

    private IEnumerator LoadImage(string url, Action<Sprite> onComplete)
    {
        // Start time for the duration log below, which is rounded up to whole milliseconds.
        float startTime = Time.time;
        UnityWebRequest unityWeb = new UnityWebRequest(url, "GET")
        {
            downloadHandler = new DownloadHandlerTexture(),
        };
        yield return unityWeb.SendWebRequest();
        if (unityWeb.isDone)
        {
            if (unityWeb.error == null)
            {
                if (unityWeb.responseCode == 200)
                {
                    Debug.Log("LoadImage success, URL: " + url + ", used time: " +
                              Math.Ceiling((Time.time - startTime) * 1000) + "ms");
                    Texture2D downloadedTexture = ((DownloadHandlerTexture)unityWeb.downloadHandler).texture;

                    // The sprite covers the whole texture with a centred pivot.
                    Sprite sprite = Sprite.Create(downloadedTexture,
                        new Rect(0, 0, downloadedTexture.width, downloadedTexture.height), new Vector2(0.5f, 0.5f));
                    onComplete?.Invoke(sprite);
                }
                else
                {
                    // Failures are only logged; onComplete is not called, so callers get no
                    // signal.
                    Debug.Log("LoadImage fail，URL: " + url + ", responseCode: [" + unityWeb.responseCode + "]");
                }
            }
            else
            {
                Debug.Log("LoadImage fail，URL: " + url + ", error: " + unityWeb.error);
            }
        }
        // Runs on both the success and failure paths, after the sprite has been created from the
        // texture.
        unityWeb.Dispose();
    }

    public void InstallApk(AndroidJavaObject obj, string path)
    {
        // Passes the Java object and the path to installAPK unchanged.
        new AndroidJavaClass("com.teldalin.game.xxgy.UnityBridge").CallStatic("installAPK", obj, path);
    }
}
