using System;

namespace BelviNia.TJAndroid.Ads
{
    /// <summary>
    /// 广点通：横幅、插屏、激励视频、开屏、原生与唤醒页，结果经 LORVOTEC.OnADCallBack 回来
    /// </summary>
    public class GdtAds : AdsBase
    {
        private Action<bool> awakeCallBack;

        // key: appId, banner, insert, incent, splash, native
        public override void Init(string[] key)
        {
            if (key.Length == 0 || key[0] == null)
            {
                TJLogError("初始化错误");
                return;
            }
            jo = new UnityEngine.AndroidJavaObject("com.tj.gdt.Main");
            jo.Call("setCallBack", "LORVOTEC", "OnADCallBack");
            jo.Call("init", key[0]);
            if (key.Length > 1 && key[1] != null)
            {
                jo.Call("initBanner", key[0], key[1], (int)bannerPos, (int)bannerWidth);
            }
            string[] inits = { "initInsert", "initIncent", "initSplash", "initNative" };
            for (int i = 2; i < key.Length && i - 2 < inits.Length; i++)
            {
                if (key[i] != null)
                {
                    jo.Call(inits[i - 2], key[0], key[i]);
                }
            }
            hasSplash = key.Length > 4 && key[4] != null;
            hasInit = true;
        }

        public override bool IsBannerReady()
        {
            return jo.Call<bool>("isBannerReady");
        }

        public override bool IsInsertReady()
        {
            return jo.Call<bool>("isInsertReady");
        }

        public override bool IsIncentReady()
        {
            return jo.Call<bool>("isIncentReady");
        }

        public override bool IsSplashReady()
        {
            return hasSplash && jo.Call<bool>("isSplashReady");
        }

        public override void ShowBanner(Action<bool> ac)
        {
            TJLog("展示 Banner 广告");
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
            jo.Call("removeAd");
        }

        /// <summary>
        /// "类型|状态"：展示完成（横幅、原生为曝光，激励视频为完成，其余为关闭）回调 true，无广告或出错回调 false
        /// </summary>
        public override void OnADCallBack(string str)
        {
            TJLog("广告回调: " + str);
            string[] strs = str.Split('|');
            string state = strs.Length > 1 ? strs[1] : string.Empty;
            switch (strs[0])
            {
                case AdsTypes.banner:
                    Result(ref bannerCallBack, state, AdsStates.exposure);
                    break;
                case AdsTypes.insert:
                    Result(ref insertCallBack, state, AdsStates.closed);
                    break;
                case AdsTypes.incent:
                    Result(ref incentCallBack, state, AdsStates.complete);
                    break;
                case AdsTypes.splash:
                    Result(ref splashCallBack, state, AdsStates.closed);
                    break;
                case AdsTypes.native:
                    Result(ref nativeCallBack, state, AdsStates.exposure);
                    break;
                case AdsTypes.awake:
                    Result(ref awakeCallBack, state, AdsStates.closed);
                    break;
            }
        }

        private static void Result(ref Action<bool> callBack, string state, string success)
        {
            if (callBack != null && (state == success || state == AdsStates.noAD || state == AdsStates.error))
            {
                Action<bool> ac = callBack;
                callBack = null;
                ac(state == success);
            }
        }
    }
}
