/*
 * Adapts one Android Java ad class to AdsBase. Init creates the AndroidJavaObject once and gives
 * it its callback target, then initialises each ad unit whose key is present. The Show methods
 * store the caller's callback and ask the Java side to show. OnADCallBack later receives
 * "Type|State" strings and resolves the stored callback with true or false before clearing it. A
 * failed incentive video falls back to an interstitial, and a failed splash falls back to an
 * incentive video, both through LORVOTECBase.Instance, which receives the original callback. Init
 * must run first, because every other Java call here uses jo.
 */
using System;
namespace BelviNia.TJAndroid.Ads
{
    public class AliGameAds : AdsBase
    {
        public AliGameAds()
        {
        }
        #region AdSDK

        /// <summary>
        /// key[0] is passed to init and as the first argument of every unit init. key[1] to key[4]
        /// are the banner, insert, incentive and splash keys, each skipped when absent or null. For
        /// example, {"A", null, "I"} runs init and initInsert only.
        /// </summary>
        public override void Init(string[] key)
        {
            // Created only once, so a repeated Init reuses the object and its callback
            // registration and just re-runs the unit inits.
            if (jo == null)
            {
                jo = new UnityEngine.AndroidJavaObject("com.aligame.Main");
                jo.Call("setCallBack", "LORVOTEC", "OnADReciever");
            }
            
            if (key.Length > 0 && key[0] != null)
            {
                jo.Call("init", key[0]);
            }
            else{
                // A missing key[0] stops Init here, before any unit is set up.
                TJLogError("初始化错误");
                return;
            }
            if (key.Length > 1 && key[1] != null)
            {
                // Banner position and width are read now and sent as ints (down 0, up 1; wrap 0,
                // fill 1), so SetBannerPos must come before Init.
                jo.Call("initBanner", key[0], key[1], (int)bannerPos, (int)bannerWidth);
            }
            if (key.Length > 2 && key[2] != null)
            {
                jo.Call("initInsert", key[0], key[2]);
            }
            if (key.Length > 3 && key[3] != null)
            {
                jo.Call("initIncent", key[0], key[3]);
            }
            if (key.Length > 4 && key[4] != null)
            {
                jo.Call("initSplash", key[0], key[4]);
                // Set only when a splash key is given; nothing in this class clears it.
                hasSplash = true;
            }
        }

        public override void ShowBanner(Action<bool> ac)
        {
            TJLog("展示 Banner 广告");
            // A second call before the first one resolves replaces the stored callback, so only
            // the latest caller is answered; the other Show methods behave the same way.
            bannerCallBack = ac;
            jo.Call("showBanner");
        }

        public override void CloseBanner()
        {
            TJLog("关闭 Banner 广告");
            jo.Call("closeBanner");
        }

        public override void ShowInsert(Action<bool> ac)
        {
            TJLog("展示插屏广告");
            insertCallBack = ac;
            jo.Call("showInsert");
        }

        public override void ShowIncent(Action<bool> ac)
        {
            TJLog("展示激励视频广告");
            incentCallBack = ac;
            jo.Call("showIncent");
        }

        public override void ShowSplash(Action<bool> ac)
        {
            TJLog("展示开屏广告");
            splashCallBack = ac;
            jo.Call("showSplash");
        }

        /// <summary>
        /// Returns true without asking the Java side.
        /// </summary>
        public override bool IsBannerReady()
        {
            TJLog("检测Banner状态");
            return true;
        }

        public override bool IsInsertReady()
        {
            TJLog("检测插频状态");
            // Asks the Java object directly on each call; nothing is cached.
            var isReady = jo.Call<bool>("isInsertReady");
            TJLog(isReady?"插屏已加载":"插屏没加载好");
            return isReady;
        }

        public override bool IsIncentReady()
        {
            TJLog("检测激励插频状态");
            var isReady = jo.Call<bool>("isIncentReady");
            TJLog(isReady?"激励视频已加载":"激励视频没加载好");
            return isReady;
        }

        public override void OnADCallBack(string str)
        {
            TJLog("广告回调: "+ str);
            // strs[0] is an AdsTypes value and strs[1] an AdsStates value; a splash onNoAD also
            // carries a reason in strs[2]. For example, "Insert|onADClosed" calls
            // insertCallBack(true) and clears it. Unknown types fall to the empty default.
            string[] strs = str.Split(new char[] { '|' });
            switch (strs[0])
            {
                case AdsTypes.banner:
                    switch (strs[1])
                    {
                        case AdsStates.recive:
                            TJLog("收到Banner广告");
                            break;

                        case AdsStates.noAD:
                            TJLog("无Banner广告");
                            if (bannerCallBack != null) { bannerCallBack(false); bannerCallBack = null; }
                            break;

                        // Banner success is reported on exposure, not on receipt, and failure only
                        // on onNoAD.
                        case AdsStates.exposure:
                            TJLog("曝光Banner广告");
                            if (bannerCallBack != null) { bannerCallBack(true); bannerCallBack = null; }
                            break;

                        case AdsStates.clicked:
                            TJLog("点击Banner广告");
                            break;

                        case AdsStates.closed:
                            TJLog("关闭Banner广告");
                            break;

                        default:
                            TJLog("其它Banner回调：" + strs[1]);
                            break;
                    }
                    break;

                case AdsTypes.insert:
                    switch (strs[1])
                    {
                        case AdsStates.recive:
                            TJLog("收到插屏广告");
                            break;

                        case AdsStates.noAD:
                            TJLog("无插屏广告");
                            if (insertCallBack != null) { insertCallBack(false); insertCallBack = null; }
                            break;

                        case AdsStates.open:
                            TJLog("打开插屏广告");
                            break;

                        case AdsStates.exposure:
                            TJLog("曝光插屏广告");
                            break;

                        case AdsStates.clicked:
                            TJLog("点击插屏广告");
                            break;

                        // The interstitial reports success only when it closes, so the caller
                        // carries on after the ad is dismissed. Open, exposure and click only log.
                        case AdsStates.closed:
                            TJLog("关闭插屏广告");
                            if (insertCallBack != null) { insertCallBack(true); insertCallBack = null; }
                            break;

                        default:
                            TJLog("其它插屏回调：" + strs[1]);
                            break;
                    }
                    break;

                case AdsTypes.incent:
                    switch (strs[1])
                    {
                        case AdsStates.recive:
                            TJLog("收到激励视频广告");
                            break;

                        case AdsStates.noAD:
                            TJLog("无激励视频广告");
                            if (incentCallBack != null)
                            {
                                // The callback is copied because the field is cleared below. The
                                // copy is handed to LORVOTECBase.Instance.ShowInsert when an
                                // interstitial is ready; otherwise the caller gets false at once.
                                Action<bool> ac = incentCallBack;
                                
                                if (LORVOTECBase.Instance.IsInsertReady())
                                {
                                    LORVOTECBase.Instance.ShowInsert(ac);
                                }
                                else
                                {
                                    incentCallBack(false);
                                }
                                // Cleared in both branches, so later incentive events from this
                                // show no longer reach the caller.
                                incentCallBack = null;
                            }
                            break;

                        case AdsStates.open:
                            TJLog("打开激励视频广告");
                            break;

                        case AdsStates.exposure:
                            TJLog("曝光激励视频广告");
                            break;

                        case AdsStates.clicked:
                            TJLog("点击激励视频广告");
                            break;

                        case AdsStates.closed:
                            TJLog("关闭激励视频广告");
                            break;

                        // Only completion counts as success. A close without onADComplete logs and
                        // leaves the callback pending.
                        case AdsStates.complete:
                            TJLog("完成激励视频广告");
                            if (incentCallBack != null) { incentCallBack(true); incentCallBack = null; }
                            break;

                        default:
                            TJLog("其它激励插屏回调：" + strs[1]);
                            break;
                    }
                    break;

                case AdsTypes.splash:
                    switch (strs[1])
                    {
                        case AdsStates.exposure:
                            TJLog("曝光开屏广告");
                            break;

                        case AdsStates.clicked:
                            TJLog("点击开屏广告");
                            break;

                        case AdsStates.closed:
                            TJLog("关闭开屏广告");
                            // The splash reports success when it closes; exposure and click only
                            // log.
                            if (splashCallBack != null) { splashCallBack(true); splashCallBack = null; }
                            break;

                        case AdsStates.noAD:
                            // The only place strs[2] is read.
                            TJLog("无开屏广告：" + strs[2]);
                            if (splashCallBack != null)
                            {
                                // Same hand-off as the incentive case: the splash callback goes to
                                // an incentive video if LORVOTECBase.Instance reports one ready;
                                // otherwise it receives false.
                                Action<bool> ac = splashCallBack;
                                if(LORVOTECBase.Instance.IsIncentReady())
                                {
                                    LORVOTECBase.Instance.ShowIncent(ac);
                                }else{
                                    splashCallBack(false);
                                }
                                splashCallBack = null;
                            }
                            break;

                        default:
                            break;
                    }
                    break;

                default:
                    break;
            }
        }
        #endregion
    }
}
