/*
 * Adapts a native Android ad SDK with banner, insert, splash and incentive ads to TJAds.Api. Start
 * calls DoInit, and OnInit creates the native object only on Android and registers
 * TJMosAdsDynamic_OnCallback for its events. ShowAD clones the caller's CallbackInfo and, for
 * reward types, hooks 发放奖励 onto a different event for each type: 结束 for reward1, 曝光 for reward2
 * and 关闭 for reward3. The clone is stored per ad kind and run by the native callback, and banner
 * and video shows also run 曝光 right after the show call.
 */
using VELMENEX.DevKit;
using UnityEngine;


namespace VELMENEX.SDK.TJMosAdsDynamic
{
    public class Manager : TJAds.Api
    {
        public string AppId;
        public string SecretKey;
        public string Channel;
        AndroidJavaObject jo;
        CallbackInfo bannerCallback;
        /// <summary>
        /// Each show of that kind replaces these callbacks, and native events for the kind keep
        /// running the stored one until then.
        /// </summary>
        CallbackInfo insertCallback;
        CallbackInfo splashCallback;
        CallbackInfo videoCallback;
        // Use this for initialization
        #region Unity框架入口方法


        public override void OnInit()
        {
            if (Application.platform == RuntimePlatform.Android)
            {                
                jo = new AndroidJavaObject("com.tjyx.dynamic.Main");
                jo.Call("initLoad");
                jo.Call("setCallBack", "TJDK", "TJMosAdsDynamic_OnCallback");
                jo.Call("init", AppId, SecretKey, Channel);
                jo.Call("initBanner", 0, 0);
                jo.Call("initInsert");
                jo.Call("initIncent");
            }
        }
        void Start()
        {
            DoInit(); 
        }

        public void TJMosAdsDynamic_OnCallback(string str)
        {
            Debug.Log("TJMosAdsDynamic_OnCallback = " + str);

            // Everything up to and including the first '=' is dropped. Example:
            // "x=Incent|onADComplete" becomes "Incent|onADComplete"; a string without '=' or
            // ending in '=' is kept whole.
            int index = str.IndexOf('=') + 1;
            if (index > 0 && index < str.Length)
            {
                str = str.Substring(index);
            }
            // The first field is the ad kind and the second the event.
            string[] ss = str.Split(new char[] { '|' });
            switch (ss[0])
            {
                case "Banner":
                    switch (ss[1])
                    {
                        case "onADReceive":
                            break;
                        case "onNoAD":
                            if(bannerCallback != null)
                            {
                                bannerCallback.Run(DevKit.EventType.没有广告);
                            }
                            break;
                        case "onADExposure":
                            if (bannerCallback != null)
                            {
                                bannerCallback.Run(DevKit.EventType.曝光);
                            }
                            break;
                    }
                    break;
                case "Insert":
                    switch (ss[1])
                    {
                        case "onADReceive":
                            break;
                        case "onNoAD":
                            if (insertCallback != null)
                            {
                                insertCallback.Run(DevKit.EventType.没有广告);
                            }
                            break;
                        case "onADExposure":
                            if (insertCallback != null)
                            {
                                insertCallback.Run(DevKit.EventType.曝光);
                            }
                            break;
                        case "onADClosed":
                            if (insertCallback != null)
                            {
                                insertCallback.Run(DevKit.EventType.关闭);
                            }
                            break;
                    }
                    break;
                case "Splash":
                    switch (ss[1])
                    {
                        // Splash exposure and clicks run nothing here.
                        case "onADExposure":
                            break;
                        case "onADClicked":
                            break;
                        // A closed splash runs 曝光 and then 关闭, so the reward2 grant hooked on 曝光
                        // fires only when the splash closes.
                        case "onADClosed":
                            if (splashCallback != null)
                            {
                                splashCallback.Run(DevKit.EventType.曝光);
                            }
                            if (splashCallback != null)
                            {
                                splashCallback.Run(DevKit.EventType.关闭);
                            }
                            break;
                        case "onNoAD":
                            if (splashCallback != null)
                            {
                                splashCallback.Run(DevKit.EventType.没有广告);
                            }
                            break;
                    }
                    break;
                case "Incent":
                    switch (ss[1])
                    {
                        case "onADReceive":
                            break;
                        case "onNoAD":
                            if (videoCallback != null)
                            {
                                videoCallback.Run(DevKit.EventType.没有广告);
                            }
                            break;
                        // onADComplete runs 结束, which grants the reward for reward1;
                        // onADIncomplete and clicks run nothing, so an unfinished video grants
                        // nothing here.
                        case "onADComplete":
                            if (videoCallback != null)
                            {
                                videoCallback.Run(DevKit.EventType.结束);
                            }
                            break;
                        case "onADIncomplete":
                            break;
                        case "onADClicked":
                            break;
                        case "onADClosed":
                            if (videoCallback != null)
                            {
                                videoCallback.Run(DevKit.EventType.关闭);
                            }
                            break;
                    }
                    break;
            }
        }
        #endregion

        #region 广告接口实现
        public override float AdsCounter(TJAds.Type type)
        {
            return TJAds.CfgRatio2Counter(type);
        }
        /// <summary>
        /// banner and reward2 always report ready; normal and reward3 ask the insert ad, reward1
        /// asks the incentive ad, and other types return false.
        /// </summary>
        public override bool ADReady(TJAds.Param param, TJAds.Type type)
        {
            switch (type)
            {

                case TJAds.Type.banner:
                    return true;
                case TJAds.Type.normal://插屏
                    return InsertReady();
                case TJAds.Type.reward1://视频
                    return VideoReady();
                case TJAds.Type.reward2://开屏
                    return true;
                case TJAds.Type.reward3://看视频得奖励
                    return InsertReady();
            }
            return false;
        }
        public override void ShowAD(TJAds.Param param, TJAds.Type type)
        {
            // The handlers below are added to the object returned by Clone, not to param.cbi.
            CallbackInfo callback = param.cbi.Clone();
            switch (type)
            {

                case TJAds.Type.banner:
                    ShowBanner(callback);
                    break;
                case TJAds.Type.normal://插屏
                    ShowInsert(callback);
                    break;
                case TJAds.Type.reward1://视频
                    callback.Add(DevKit.EventType.结束, () =>
                    {
                        callback.Run(DevKit.EventType.发放奖励);
                    });
                    ShowVideo(callback);
                    break;
                case TJAds.Type.reward2://开屏
                    // For reward2 the grant fires on 曝光, which the callback runs only on splash
                    // onADClosed.
                    callback.Add(DevKit.EventType.曝光, () =>//游戏内开屏奖励改到看完
                    {
                        callback.Run(DevKit.EventType.发放奖励);
                    });
                    ShowSplash(callback);
                    break;
                case TJAds.Type.reward3://看视频得奖励
                    // For reward3 the grant fires when the native side sends Insert|onADClosed.
                    callback.Add(DevKit.EventType.关闭, () =>
                    {
                        callback.Run(DevKit.EventType.发放奖励);
                    });
                    ShowInsert(callback);
                    break;
            }
        }
        /// <summary>
        /// Only banners can be removed; other types are ignored.
        /// </summary>
        public override void RemoveAD(TJAds.Param param, TJAds.Type type)
        {
            switch (type)
            {

                case TJAds.Type.banner:
                    RemoveBanner();
                    break;
            }
        }

        private bool InsertReady()
        {
            return jo.Call<bool>("isInsertReady");
        }

        private void RemoveBanner()
        {
            jo.Call("closeBanner");
        }

        /// <summary>
        /// 曝光 runs right after showBanner without waiting for a native event, and the callback is
        /// not stored.
        /// </summary>
        private void ShowBanner(CallbackInfo cbi)
        {
            jo.Call("showBanner");
            if(cbi!= null)
            {
                cbi.Run(DevKit.EventType.曝光);
            }
        }

        private void ShowInsert(CallbackInfo cbi)
        {
            insertCallback = cbi;
            jo.Call("showInsert");
        }

        private void ShowSplash(CallbackInfo cbi)
        {
            splashCallback = cbi;
            jo.Call("showSplash");
        }

        /// <summary>
        /// 曝光 runs as soon as showIncent returns, ahead of any native event; 结束 and 关闭 arrive later
        /// through the callback.
        /// </summary>
        private void ShowVideo(CallbackInfo cbi)
        {
            videoCallback = cbi;
            jo.Call("showIncent");
            if(videoCallback!= null)
            {
                videoCallback.Run(DevKit.EventType.曝光);
            }
        }

        /// <summary>
        /// Readiness of the incentive ad, used for reward1.
        /// </summary>
        private bool VideoReady()
        {
            return jo.Call<bool>("isIncentReady");
        }
        #endregion        
    }
}
