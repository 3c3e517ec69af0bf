/*
 * Drives the Tjap Java object, which here offers only splash ads. Init registers a log callback
 * and an ad callback on LORVOTEC and starts init, but readiness comes later: InitSuccess or
 * InitFail sets hasInit, and IsSplashReady reports just that flag. ShowSplash stores a one-shot
 * callback, which OnADCallBack settles.
 */
using System;

namespace BelviNia.TJAndroid.Ads
{
    /// <summary>
    /// Tjap：开屏；初始化结果以日志经 LORVOTEC.OnRecieveLog 回来，广告结果经 LORVOTEC.OnADCallBack 回来
    /// </summary>
    public class TjapAds : AdsBase
    {
        public override void Init(string[] key)
        {
            // A missing app id stops here without creating jo, and hasInit keeps its previous
            // value.
            if (key.Length == 0 || key[0] == null)
            {
                TJLogError("初始化错误");
                return;
            }
            jo = new UnityEngine.AndroidJavaObject("com.tjap.Main");
            jo.Call("setLogCallBack", "LORVOTEC", "OnRecieveLog");
            jo.Call("setCallBack", "LORVOTEC", "OnADCallBack");
            // hasInit is not set here, so splash reports not ready until InitSuccess is called.
            jo.Call("init", key[0]);
        }

        public override void InitSuccess()
        {
            TJLog("Tjap 初始化成功");
            hasInit = true;
        }

        public override void InitFail()
        {
            TJLogError("Tjap 初始化失败");
            // A failure after an earlier success turns splash readiness back off.
            hasInit = false;
        }

        public override bool IsSplashReady()
        {
            return hasInit;
        }

        public override void ShowSplash(Action<bool> ac)
        {
            TJLog("展示开屏广告");
            splashCallBack = ac;
            jo.Call("showSplash");
        }

        /// <summary>
        /// "Splash|状态"：关闭回调 true，无广告或出错回调 false
        /// </summary>
        public override void OnADCallBack(string str)
        {
            TJLog("广告回调: " + str);
            string[] strs = str.Split(new char[] { '|' });
            string state = strs.Length > 1 ? strs[1] : string.Empty;
            switch (strs[0])
            {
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
                            // Unlike GdtAds, a missing splash gets no fallback; the caller just
                            // receives false.
                            if (splashCallBack != null) { splashCallBack(false); splashCallBack = null; }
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

                // Any other type is ignored after it is logged.
                default:
                    break;
            }
        }
    }
}
