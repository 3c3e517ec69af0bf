// Stand-in for the channel SDK's iOS wrappers (Heyzap ads, Umeng share, local push, Apple pay,
// web view, Game Center) and the rate-app tool: each logs what it was asked and gives the plain
// answer: no ad, not authorized, unpaid.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace BelviNia.LANLANIA
{
    public class TJHeyzap : MonoSingleton<TJHeyzap>
    {
        public void ShowBanner(CallbackInfo cb)
        {
            Debug.Log("TJHeyzap.ShowBanner: 没有广告");
        }

        public void HideBanner()
        {
            Debug.Log("TJHeyzap.HideBanner");
        }

        public bool IsVideoReady()
        {
            return false;
        }

        public void ShowVideo()
        {
            Debug.Log("TJHeyzap.ShowVideo: 没有广告");
        }

        public bool IsIncentivizedReady()
        {
            return false;
        }

        public void ShowIncentivized(CallbackInfo cb)
        {
            Debug.Log("TJHeyzap.ShowIncentivized: 没有广告");
        }

        public bool IsInterstitialReady()
        {
            return false;
        }

        public void ShowInterstitial(CallbackInfo cb)
        {
            Debug.Log("TJHeyzap.ShowInterstitial: 没有广告");
        }
    }

    public class TJUmengShare : MonoSingleton<TJUmengShare>
    {
        public void AuthorizePlatform(Platform platform, Action<string, int, Dictionary<string, string>> callBack)
        {
            Debug.Log("TJUmengShare.AuthorizePlatform " + platform);
            callBack("未授权", 0, new Dictionary<string, string>());
        }

        public void DeleteAuthorizePlatform(Platform platform, Action<string, int, Dictionary<string, string>> callBack)
        {
            Debug.Log("TJUmengShare.DeleteAuthorizePlatform " + platform);
            callBack("未授权", 0, new Dictionary<string, string>());
        }

        public bool IsAuthorized(Platform platform)
        {
            return false;
        }

        public void ShowSharePanel(string content, string imagePath, string title, string url, Action<bool> shareCallBack, Action closeCallBack)
        {
            Debug.Log("TJUmengShare.ShowSharePanel " + title);
            shareCallBack?.Invoke(false);
            closeCallBack?.Invoke();
        }

        public void DirectShare(Platform platform, string content, string imagePath, string title, string url, Action<bool> act)
        {
            Debug.Log("TJUmengShare.DirectShare " + platform + " " + title);
            act?.Invoke(false);
        }
    }

    public class LocalPush : MonoSingleton<LocalPush>
    {
        public void CancelLocalNotification()
        {
            Debug.Log("LocalPush.CancelLocalNotification");
        }

        public void RegisterLocalNotification(int notifyTime, string message)
        {
            Debug.Log("LocalPush.RegisterLocalNotification " + notifyTime + " " + message);
        }
    }

    public class ApplePay : MonoBehaviour
    {
        public static ApplePay Instance;

        void Awake()
        {
            Instance = this;
        }

        public void Init(Action<string, bool> callBack)
        {
            Debug.Log("ApplePay.Init");
            callBack(string.Empty, false);
        }

        public void Pay(string goodID, Action<string, bool> callBack)
        {
            Debug.Log("ApplePay.Pay " + goodID + ": 未支付");
            callBack(goodID, false);
        }

        public void RestorePay(Action<string, bool> callBack)
        {
            Debug.Log("ApplePay.RestorePay: 未支付");
            callBack(string.Empty, false);
        }
    }

    public class TJWebView : MonoBehaviour
    {
    }
}

namespace BelviNia.GameCenter
{
    public static class TJGameCenter
    {
        public static void AuthenticateGameCenter(CallbackInfo cb)
        {
            Debug.Log("TJGameCenter.AuthenticateGameCenter: 未登录");
        }

        public static void LoadAchievements(Action<IAchievement[]> onDone)
        {
            onDone?.Invoke(new IAchievement[0]);
        }

        public static void ReportProgress(string achievementId, double progress, Action<bool> onDone)
        {
            Debug.Log("TJGameCenter.ReportProgress " + achievementId + " " + progress);
            onDone?.Invoke(false);
        }

        public static void ShowAchievements()
        {
            Debug.Log("TJGameCenter.ShowAchievements");
        }

        public static void ReportScore(string leaderboardId, long score)
        {
            Debug.Log("TJGameCenter.ReportScore " + leaderboardId + " " + score);
        }

        public static void ShowLeardBoard()
        {
            Debug.Log("TJGameCenter.ShowLeardBoard");
        }
    }
}

namespace BelviNia.Rate
{
    public static class RateApp
    {
        public enum Channel
        {
            AppStore,
            Android,
        }

        public static void RateGame(Channel channel)
        {
            Debug.Log("RateApp.RateGame " + channel);
        }

        public static void RateGameAndroid(string marketName, string marketPackageName, string downloadUrl)
        {
            Debug.Log("RateApp.RateGameAndroid " + marketName + " " + marketPackageName + " " + downloadUrl);
        }
    }
}
