/*
 * Drives the Gdt Java object for six ad kinds plus the awake page. Init creates the object and
 * sends each non-null key; each Show method stores a one-shot callback and asks Java to show the
 * ad. OnADCallBack receives the type|state strings that Java sends to LORVOTEC and settles the
 * stored callback for that type. Each callback field holds at most one pending request and is
 * cleared once answered, so a result reaches only the latest caller, and only once. When no incent
 * video or splash is available, the pending callback is handed to LORVOTECBase.Instance so it can
 * try another kind.
 */
using System;

namespace BelviNia.TJAndroid.Ads
{
    /// <summary>
    /// 广点通：横幅、插屏、激励视频、开屏、原生与唤醒页，结果经 LORVOTEC.OnADCallBack 回来
    /// </summary>
    public class GdtAds : AdsBase
    {
        /// <summary>
        /// Holds the pending ShowAwake callback; the other callback fields are inherited from
        /// AdsBase.
        /// </summary>
        private Action<bool> awakeCallBack;

        // key: appId, banner, insert, incent, splash, native, incentInsert
        public override void Init(string[] key)
        {
            // Without an app id nothing is created or registered, and hasInit keeps its previous
            // value.
            if (key.Length == 0 || key[0] == null)
            {
                TJLogError("初始化错误");
                return;
            }
            jo = new UnityEngine.AndroidJavaObject("com.tj.gdt.Main");
            jo.Call("setCallBack", "LORVOTEC", "OnADCallBack");
            jo.Call("init", key[0]);
            // Only null skips a slot; an empty string is still sent to Java.
            if (key.Length > 1 && key[1] != null)
            {
                // Banner setup also reads the base's bannerPos and bannerWidth, cast to int, so
                // those values must be set before Init is called.
                jo.Call("initBanner", key[0], key[1], (int)bannerPos, (int)bannerWidth);
            }
            // Index i maps to inits[i - 2]: key[2] is insert, key[3] incent, key[4] splash, key[5]
            // native and key[6] incent insert; keys past index 6 are ignored.
            string[] inits = { "initInsert", "initIncent", "initSplash", "initNative", "initIncentInsert" };
            // Example: with five keys and key[3] null, the loop runs for i = 2, 3 and 4 and sends
            // only initInsert and initSplash.
            for (int i = 2; i < key.Length && i - 2 < inits.Length; i++)
            {
                if (key[i] != null)
                {
                    jo.Call(inits[i - 2], key[0], key[i]);
                }
            }
            // Splash counts as available only when key[4] was given; IsSplashReady checks this
            // flag before asking Java.
            hasSplash = key.Length > 4 && key[4] != null;
            // This is set even if some ad kinds were skipped; readiness for each kind is asked of
            // Java separately.
            hasInit = true;
        }

        public override bool IsBannerReady()
        {
            // Each readiness check is a live call into Java; nothing is cached on this side.
            return jo.Call<bool>("isBannerReady");
        }

        public override bool IsInsertReady()
        {
            return jo.Call<bool>("isInsertReady");
        }

        public override bool IsIncentInsertReady()
        {
            return jo.Call<bool>("isIncentInsertReady");
        }

        public override bool IsIncentReady()
        {
            return jo.Call<bool>("isIncentReady");
        }

        public override bool IsSplashReady()
        {
            // The && short-circuits, so Java is never asked about splash when no splash key was
            // set up.
            return hasSplash && jo.Call<bool>("isSplashReady");
        }

        public override void ShowBanner(Action<bool> ac)
        {
            TJLog("展示 Banner 广告");
            // This overwrites any pending banner callback, and the replaced callback is never
            // called; every Show method below behaves the same way.
            bannerCallBack = ac;
            jo.Call("showBanner");
        }

        public override void CloseBanner()
        {
            TJLog("关闭 Banner 广告");
            // Closing does not touch bannerCallBack; a pending callback is settled only by a later
            // message.
            jo.Call("closeBanner");
        }

        public override void ShowInsert(Action<bool> ac)
        {
            TJLog("展示插屏广告");
            insertCallBack = ac;
            jo.Call("showInsert");
        }

        public override void ShowIncentInsert(Action<bool> ac)
        {
            TJLog("展示激励插屏广告");
            incentInsertCallBack = ac;
            jo.Call("showIncentInsert");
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

        public override void ShowNative(Action<bool> ac)
        {
            TJLog("展示原生广告");
            nativeCallBack = ac;
            jo.Call("showNative");
        }

        public override void CloseNative()
        {
            TJLog("关闭原生广告");
            jo.Call("closeNative");
        }

        public override void ShowAwake(Action<bool> ac)
        {
            TJLog("展示唤醒页");
            awakeCallBack = ac;
            jo.Call("showAwake");
        }

        public override void RemoveAd()
        {
            TJLog("移除广告");
            // This only forwards to Java; pending callbacks on this side are kept.
            jo.Call("removeAd");
        }

        /// <summary>
        /// "类型|状态"：展示完成（横幅、原生为曝光，激励视频、激励插屏为完成，其余为关闭）回调 true，出错回调 false；
        /// 无广告回调 false，激励视频改展示可用的插屏，开屏改展示可用的激励视频
        /// </summary>
        public override void OnADCallBack(string str)
        {
            TJLog("广告回调: " + str);
            // Example: an input with no '|' splits into one part, so state is empty and a known
            // type ends in its default log line.
            string[] strs = str.Split(new char[] { '|' });
            string state = strs.Length > 1 ? strs[1] : string.Empty;
            // A type that is not handled below is dropped after the first log line.
            switch (strs[0])
            {
                case AdsTypes.banner:
                    switch (state)
                    {
                        case AdsStates.recive:
                            TJLog("收到Banner广告");
                            break;

                        case AdsStates.noAD:
                            TJLog("无Banner广告");
                            // Every settle step calls the callback and then clears it, so a
                            // repeated noAD or error after a result does nothing.
                            if (bannerCallBack != null) { bannerCallBack(false); bannerCallBack = null; }
                            break;

                        case AdsStates.exposure:
                            TJLog("曝光Banner广告");
                            if (bannerCallBack != null) { bannerCallBack(true); bannerCallBack = null; }
                            break;

                        // Clicks and closes are only logged; for a banner, exposure alone counts
                        // as success.
                        case AdsStates.clicked:
                            TJLog("点击Banner广告");
                            break;

                        case AdsStates.closed:
                            TJLog("关闭Banner广告");
                            break;

                        case AdsStates.error:
                            TJLog("Banner广告出错");
                            if (bannerCallBack != null) { bannerCallBack(false); bannerCallBack = null; }
                            break;

                        default:
                            TJLog("其它Banner回调：" + state);
                            break;
                    }
                    break;

                case AdsTypes.insert:
                    switch (state)
                    {
                        case AdsStates.recive:
                            TJLog("收到插屏广告");
                            break;

                        case AdsStates.noAD:
                            TJLog("无插屏广告");
                            if (insertCallBack != null) { insertCallBack(false); insertCallBack = null; }
                            break;

                        // Insert success waits for closed rather than exposure, so the caller gets
                        // true only once the ad is gone.
                        case AdsStates.exposure:
                            TJLog("曝光插屏广告");
                            break;

                        case AdsStates.clicked:
                            TJLog("点击插屏广告");
                            break;

                        case AdsStates.closed:
                            TJLog("关闭插屏广告");
                            if (insertCallBack != null) { insertCallBack(true); insertCallBack = null; }
                            break;

                        case AdsStates.error:
                            TJLog("插屏广告出错");
                            if (insertCallBack != null) { insertCallBack(false); insertCallBack = null; }
                            break;

                        default:
                            TJLog("其它插屏回调：" + state);
                            break;
                    }
                    break;

                case AdsTypes.incentInsert:
                    switch (state)
                    {
                        case AdsStates.noAD:
                            TJLog("无激励插屏广告");
                            if (incentInsertCallBack != null) { incentInsertCallBack(false); incentInsertCallBack = null; }
                            break;

                        case AdsStates.exposure:
                            // Incent insert has no closed case, so a closed message falls to
                            // default and is only logged; success needs complete.
                            TJLog("曝光激励插屏广告");
                            break;

                        case AdsStates.complete:
                            TJLog("完成激励插屏广告");
                            if (incentInsertCallBack != null) { incentInsertCallBack(true); incentInsertCallBack = null; }
                            break;

                        case AdsStates.error:
                            TJLog("激励插屏广告出错");
                            if (incentInsertCallBack != null) { incentInsertCallBack(false); incentInsertCallBack = null; }
                            break;

                        default:
                            TJLog("其它激励插屏回调：" + state);
                            break;
                    }
                    break;

                case AdsTypes.incent:
                    switch (state)
                    {
                        case AdsStates.recive:
                            TJLog("收到激励视频广告");
                            break;

                        case AdsStates.noAD:
                            TJLog("无激励视频广告");
                            if (incentCallBack != null)
                            {
                                // The callback is taken and cleared before the fallback, so a
                                // later incent message cannot call it too; if the fallback stores
                                // it as insertCallBack, the insert's result settles it once.
                                Action<bool> ac = incentCallBack;
                                incentCallBack = null;
                                // This goes through LORVOTECBase.Instance rather than this object;
                                // if no insert is ready, the caller gets false at once.
                                if (LORVOTECBase.Instance.IsInsertReady())
                                {
                                    LORVOTECBase.Instance.ShowInsert(ac);
                                }
                                else
                                {
                                    ac(false);
                                }
                            }
                            break;

                        case AdsStates.exposure:
                            TJLog("曝光激励视频广告");
                            break;

                        // Closing the video is only logged; without complete, the callback stays
                        // pending until a later message arrives or the next ShowIncent replaces
                        // it.
                        case AdsStates.closed:
                            TJLog("关闭激励视频广告");
                            break;

                        case AdsStates.complete:
                            TJLog("完成激励视频广告");
                            // Example: if exposure, complete and closed arrive in turn, only
                            // complete calls back, with true, and clears the callback.
                            if (incentCallBack != null) { incentCallBack(true); incentCallBack = null; }
                            break;

                        case AdsStates.error:
                            TJLog("激励视频广告出错");
                            if (incentCallBack != null) { incentCallBack(false); incentCallBack = null; }
                            break;

                        default:
                            TJLog("其它激励视频回调：" + state);
                            break;
                    }
                    break;

                case AdsTypes.splash:
                    switch (state)
                    {
                        case AdsStates.exposure:
                            TJLog("曝光开屏广告");
                            break;

                        case AdsStates.closed:
                            TJLog("关闭开屏广告");
                            if (splashCallBack != null) { splashCallBack(true); splashCallBack = null; }
                            break;

                        case AdsStates.noAD:
                            TJLog("无开屏广告");
                            if (splashCallBack != null)
                            {
                                // This is the same hand-off as the incent noAD case, but to an
                                // incent video through LORVOTECBase.Instance; if that video also
                                // finds no ad, its own noAD case may pass the callback on to an
                                // insert.
                                Action<bool> ac = splashCallBack;
                                splashCallBack = null;
                                if (LORVOTECBase.Instance.IsIncentReady())
                                {
                                    LORVOTECBase.Instance.ShowIncent(ac);
                                }
                                else
                                {
                                    ac(false);
                                }
                            }
                            break;

                        case AdsStates.error:
                            TJLog("开屏广告出错");
                            if (splashCallBack != null) { splashCallBack(false); splashCallBack = null; }
                            break;

                        default:
                            TJLog("其它开屏回调：" + state);
                            break;
                    }
                    break;

                case AdsTypes.native:
                    switch (state)
                    {
                        // Native success is exposure, as for banner; a closed message falls to
                        // default and is only logged.
                        case AdsStates.noAD:
                            TJLog("无原生广告");
                            if (nativeCallBack != null) { nativeCallBack(false); nativeCallBack = null; }
                            break;

                        case AdsStates.exposure:
                            TJLog("曝光原生广告");
                            if (nativeCallBack != null) { nativeCallBack(true); nativeCallBack = null; }
                            break;

                        case AdsStates.error:
                            TJLog("原生广告出错");
                            if (nativeCallBack != null) { nativeCallBack(false); nativeCallBack = null; }
                            break;

                        default:
                            TJLog("其它原生回调：" + state);
                            break;
                    }
                    break;

                case AdsTypes.awake:
                    switch (state)
                    {
                        case AdsStates.noAD:
                            TJLog("无唤醒页");
                            if (awakeCallBack != null) { awakeCallBack(false); awakeCallBack = null; }
                            break;

                        case AdsStates.closed:
                            TJLog("关闭唤醒页");
                            if (awakeCallBack != null) { awakeCallBack(true); awakeCallBack = null; }
                            break;

                        case AdsStates.error:
                            TJLog("唤醒页出错");
                            if (awakeCallBack != null) { awakeCallBack(false); awakeCallBack = null; }
                            break;

                        default:
                            TJLog("其它唤醒页回调：" + state);
                            break;
                    }
                    break;

                default:
                    break;
            }
        }
    }
}
