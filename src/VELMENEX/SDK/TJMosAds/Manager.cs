/*
 * Adapts a native Android ad SDK to TJAds.Api. Start creates the native object, passes "TJDK" and
 * TJMosAds_OnCallback as the event receiver, initialises with the inspector keys and prepares
 * banner and insert ads. TJAds.Type values are sent to banner, insert or splash calls: reward1 and
 * reward2 both use the splash path, and reward3 uses the insert path. Show calls store the
 * caller's CallbackInfo, which the native callback later runs with the matching event.
 */
using VELMENEX.DevKit;
using UnityEngine;


namespace VELMENEX.SDK.TJMosAds
{
    public class Manager : TJAds.Api
    {
        public string AppId;
        public string SecretKey;
        public string Channel;
        AndroidJavaObject jo;
        /// <summary>
        /// Callback from the latest insert show; it stays in place and is run by later insert
        /// events until the next show replaces it.
        /// </summary>
        CallbackInfo insertCallback;
        /// <summary>
        /// Callback from the latest splash show, also used by reward1 through ShowVideo.
        /// </summary>
        CallbackInfo splashCallback;
        // Use this for initialization
        void Start()
        {
            jo = new AndroidJavaObject("com.yixin.ads.Main");
            jo.Call("setCallBack", "TJDK", "TJMosAds_OnCallback");
            jo.Call("init", AppId, SecretKey, Channel);
            jo.Call("initBanner", 0, 0);
            jo.Call("initInsert");
        }
        public void TJMosAds_OnCallback(string str)
        {
            Debug.Log("TJMosAds_OnCallback = " + str);
            // Messages look like "Kind|event"; for example "Insert|onADClosed" runs the insert
            // callback with EventType.关闭. Banner events and insert onADReceive only log, and
            // unknown kinds or events do nothing.
            string[] ss = str.Split(new char[] { '|' });
            switch (ss[0])
            {
                case "Banner":
                    switch (ss[1])
                    {
                        case "onADReceive":
                            break;
                        case "onNoAD":
                            break;
                        case "onADExposure":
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
                                // Insert onNoAD, onADExposure and onADClosed map to 没有广告, 曝光 and
                                // 关闭.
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
                        // Splash events map the same way, except that clicks run nothing.
                        case "onADExposure":
                            if (splashCallback != null)
                            {
                                splashCallback.Run(DevKit.EventType.曝光);
                            }
                            break;
                        case "onADClicked":
                            break;
                        case "onADClosed":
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
            }
        }
        public override float AdsCounter(TJAds.Type type)
        {
            // The count comes from the shared config ratio for the ad type.
            return TJAds.CfgRatio2Counter(type);
        }
        /// <summary>
        /// banner, normal and reward3 ask the native SDK; reward1 and reward2 report ready through
        /// SplashReady, which always returns true; any other type returns false.
        /// </summary>
        public override bool ADReady(TJAds.Param param, TJAds.Type type)
        {
            switch (type)
            {

                case TJAds.Type.banner:
                    return BannerReady();
                case TJAds.Type.normal://插屏
                    return InsertReady();
                case TJAds.Type.reward1://视频
                    return VideoReady();
                case TJAds.Type.reward2://开屏
                    return SplashReady();
                case TJAds.Type.reward3://看视频得奖励
                    return InsertReady();
            }
            return false;
        }
        /// <summary>
        /// Banner shows take no callback, while the other types store param.cbi as given; unlisted
        /// types do nothing.
        /// </summary>
        public override void ShowAD(TJAds.Param param, TJAds.Type type)
        {
            switch (type)
            {

                case TJAds.Type.banner:
                    ShowBanner();
                    break;
                case TJAds.Type.normal://插屏
                    ShowInsert(param.cbi);
                    break;
                case TJAds.Type.reward1://视频
                    ShowVideo(param.cbi);
                    break;
                case TJAds.Type.reward2://开屏
                    ShowSplash(param.cbi);
                    break;
                case TJAds.Type.reward3://看视频得奖励
                    ShowInsert(param.cbi);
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

        private bool BannerReady()
        {
            return jo.Call<bool>("isBannerReady");
        }

        private bool InsertReady()
        {
            return jo.Call<bool>("isInsertReady");
        }

        private void RemoveBanner()
        {
            jo.Call("closeBanner");
        }

        private void ShowBanner()
        {
            jo.Call("showBanner");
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
        /// Video goes through the splash ad and shares its callback field.
        /// </summary>
        private void ShowVideo(CallbackInfo cbi)
        {
            ShowSplash(cbi);
        }

        /// <summary>
        /// Splash readiness is never asked from the native side.
        /// </summary>
        private bool SplashReady()
        {
            return true;
        }

        private bool VideoReady()
        {
            return SplashReady();
        }
    }
}
