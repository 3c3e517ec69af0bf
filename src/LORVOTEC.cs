using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using BelviNia.TJAndroid.Ads;
using BelviNia.LANLANIA;
using BelviNia.TJAndroid.Tools;
using BelviNia.TJAndroid.Pay;
using BelviNia.GameCenter;
using BelviNia.Rate;
/// <summary>
/// Tj sdk.
/// 游戏使用这个类调用sdk 的所有东西
/// </summary>
public class LORVOTEC : LORVOTECBase{

    /// <summary>
    /// A const is copied into every assembly that reads it, so callers see a new value only after
    /// they are rebuilt.
    /// </summary>
    public const string version = "2018111201";

    #region ios API

    /// <summary>
    /// 购买商品
    /// </summary>
    /// <param name="goodID">Good I.</param>
    /// <param name="callBack">Call back.</param>
    public new void PayIOS(string goodID, Action<string, bool> callBack)
    {
        // Each "new" member hides the base member of the same name and is chosen only through a
        // LORVOTEC-typed reference. The plain forwarders behave the same either way. The ones that
        // call TJLog first log only when called through LORVOTEC.
        base.PayIOS(goodID, callBack);
    }

    /// <summary>
    /// 恢复购买
    /// </summary>
    /// <param name="callBack">Call back.</param>
    public new void RestorePay(Action<string, bool> callBack)
    {
        base.RestorePay(callBack);
    }

    #endregion

    #region  广告

    /// <summary>
    /// Heyzap 广告 
    /// 广告Banner展示
    /// </summary>
    /// <param name="cb">Cb.</param>
    public void ShowIOSBanner(CallbackInfo cb = null)
    {
        // The Heyzap members go straight to the TJHeyzap singleton rather than through the base
        // class, so base-side banner handling does not apply to them.
        MonoSingleton<TJHeyzap>.Instance.ShowBanner(cb);
    }

    /// <summary>
    /// 广告Banner隐藏
    /// </summary>
    public void HideBanner() { MonoSingleton<TJHeyzap>.Instance.HideBanner(); }

    /// <summary>
    /// 广告视频是否准备好了
    /// </summary>
    /// <returns><c>true</c>, if video ready was ised, <c>false</c> otherwise.</returns>
    public bool IsVideoReady() { 
        
       return MonoSingleton<TJHeyzap>.Instance.IsVideoReady(); 
    }

    /// <summary>
    /// 广告 视频广告 展示 
    /// </summary>
    public void ShowVideo() { MonoSingleton<TJHeyzap>.Instance.ShowVideo(); }

    /// <summary>
    /// 广告激励视频是否准备好了
    /// </summary>
    /// <returns><c>true</c>, if incentivized ready was ised, <c>false</c> otherwise.</returns>
    public bool IsIncentivizedReady() { return MonoSingleton<TJHeyzap>.Instance.IsIncentivizedReady(); }

    /// <summary>
    /// 展示广告激励视频
    /// </summary>
    public void ShowIncentivized(CallbackInfo cb) { MonoSingleton<TJHeyzap>.Instance.ShowIncentivized(cb); }

    /// <summary>
    /// 广告插屏是否准备好了
    /// </summary>
    /// <returns><c>true</c>, if interstitial ready was ised, <c>false</c> otherwise.</returns>
    public bool IsInterstitialReady() { return MonoSingleton<TJHeyzap>.Instance.IsInterstitialReady(); }

    /// <summary>
    /// 广告展示插屏
    /// </summary>
    public void ShowInterstitial(CallbackInfo cb) { MonoSingleton<TJHeyzap>.Instance.ShowInterstitial(cb); }

    #endregion

    #region 分享

    /// <summary>
    ///授权第三方登录，可以获取到openid和token，也可以获取到昵称、头像、性别等相关信息，具体信息与对应的平台相关。
    /// </summary>
    /// <param name="platform">平台.</param>
    /// <param name="callBack">登录回调函数，info为获取到的用户信息，可以通过Dictionary来获取相关值，Message为登陆时候返回的信息，State表示状态码，成功为200.</param>
    public void AuthorizePlatform(Platform platform, Action<string, int, Dictionary<string, string>> callBack)
    {
        MonoSingleton<TJUmengShare>.Instance.AuthorizePlatform(platform, callBack);
    }

    /// <summary>
    /// 删除授权第三方登录，可以获取到openid和token，也可以获取到昵称、头像、性别等相关信息，具体信息与对应的平台相关。
    /// </summary>
    /// <param name="platform">平台.</param>
    /// <param name="callBack">删除授权回调函数，info为删除授权时候返回的信息,Message为登陆时候返回的信息,State表示状态码，成功为200.</param>
    public void DeleteAuthorizePlatform(Platform platform, Action<string, int, Dictionary<string, string>> callBack)
    {
        MonoSingleton<TJUmengShare>.Instance.DeleteAuthorizePlatform(platform, callBack);
    }

    /// <summary>
    /// 是否已经获得授权
    /// </summary>
    /// <returns><c>true</c> if this instance is authorized the specified platform; otherwise, <c>false</c>.</returns>
    /// <param name="platform">The platform.</param>
    public bool IsAuthorized(Platform platform)
    {
        return MonoSingleton<TJUmengShare>.Instance.IsAuthorized(platform);
    }

    #endregion

    #region 本地推送

    /// <summary>
    ///  取消本地推送
    /// </summary>
    public void RemoveLocalNotification()
    {
        MonoSingleton<LocalPush>.Instance.CancelLocalNotification();

    }
    /// <summary>
    /// 发送本地推送
    /// </summary>
    /// <param name="notifyTime">Notify time.</param>
    /// <param name="message">Message.</param>
    public void AddLocalNotification(int notifyTime, string message)
    {
        MonoSingleton<LocalPush>.Instance.RegisterLocalNotification(notifyTime, message);

    }


    #endregion

    #region analyze API
    /// <summary>
    /// 统计事件
    /// </summary>
    /// <param name="event_name">Event name.</param>
    /// <param name="dict">Dict.</param>
    public new void AnalyzeEvent(string event_name, Dictionary<string, string> dict = null)
    {
        base.AnalyzeEvent(event_name, dict);
    }
    public new void AnalyzeEventBegin(string event_name)
    {
        base.AnalyzeEventBegin(event_name);
    }
    public new void AnalyzeEventEnd(string event_name)
    {
        base.AnalyzeEventEnd(event_name);
    }
    public new void AnalyzeStartLevel(string level)
    {
        base.AnalyzeStartLevel(level);
    }
    public new void AnalyzeFinishLevel(string level)
    {
        base.AnalyzeFinishLevel(level);
    }
    public new void AnalyzeFailLevel(string level)
    {
        base.AnalyzeFailLevel(level);
    }
    public new void AnalyzePay(string price, string productDes, string productAmount = null)
    {
        base.AnalyzePay(price, productDes, productAmount);
    }
    public new void AnalyzeEconomy(string itemName, string itemAmount, string itemTotalPrice)
    {
        base.AnalyzeEconomy(itemName, itemAmount, itemTotalPrice);
    }
    public new void AnalyzeQuest(string questId, string questStatu, string questType)
    {
        base.AnalyzeQuest(questId, questStatu, questType);
    }
    #endregion

    #region android API

    /// <summary>
    /// Nothing in this class calls it. A private method taking one string can still be reached by
    /// name through Unity messaging, so keep the name and signature.
    /// </summary>
    private new void OnADCallBack(string result) { base.OnADCallBack(result); }
    public new void OnRecieveLog(string logStr) { base.OnRecieveLog(logStr); }


    /// <summary>
    /// banner是否准备好了
    /// </summary>
    /// <returns><c>true</c>, if banner ready was ised, <c>false</c> otherwise.</returns>
    public new bool IsBannerReady()
    {
        return base.IsBannerReady();
    }

    /// <summary>
    /// 展示加原生
    /// </summary>
    /// <param name="act">Act.</param>
    public new void ShowNative(Action<bool> act = null)
    {
        base.ShowNative(act);
    }

    /// <summary>
    /// 关闭Native
    /// </summary>
    public new void CloseNative()
    {
        base.CloseNative();
    }

    /// <summary>
    /// 展示预加载唤醒页
    /// </summary>
    /// <param name="act">Act.</param>
    public new void ShowAwake(Action<bool> act = null)
    {
        base.ShowAwake(act);
    }

    /// <summary>
    /// 移除所有广告
    /// </summary>
    public new void RemoveAd()
    {
        base.RemoveAd();
    }


    /// <summary>
    /// 发起支付
    /// </summary>
    /// <param name="moneyAmount">Money amount.</param>
    /// <param name="productName">Product name.</param>
    /// <param name="productDesc">Product desc.</param>
    /// <param name="payCallBack">Pay call back.</param>
    public new void PayAndroid(string moneyAmount, string productName, string productDesc, Action<bool> payCallBack)
    {
        base.PayAndroid(moneyAmount, productName, productDesc, payCallBack);
       
    }

    //支付结果回调
    private void OnPayResult(string result)
    {
        TJLog("支付回调:" + result);
        // Both entry points pass the raw result to the same pay handler, so either name can
        // deliver the payment outcome.
        pay.OnPayResult(result);
    }

    /// <summary>
    /// Has the same single-string shape as the other result handlers and is public, so it can also
    /// be reached by name.
    /// </summary>
    public void OnPayReciever(string result)
    {
        TJLog("OnPayReciever 支付回调:" + result);
        pay.OnPayResult(result);
    }
    /// <summary>
    /// 调用登录
    /// </summary>
    public void LoginPayAccount()
    {
        TJLog("登录");
        pay.OnLoginGame();
    }

    /// <summary>
    /// 切换账号调用此方法（支付SDK）
    /// </summary>
    public void SwitchPayAccount()
    {
        TJLog("切换账号");
        pay.OnSwitchAccount();
    }



    /// <summary>
    /// 广告屏蔽控制：Android获取广告位置状态，以便决定是否屏蔽广告
    /// </summary>
    /// <returns>The ad location status.</returns>
    public new AdLocation.AdLocState GetAdLocState()
    {
        return base.GetAdLocState();
    }

    /// <summary>
    /// 广告屏蔽控制：Android设置广告屏蔽回调回调
    /// </summary>
    public new void SetAdLocCallBack(AdLocation.ConfigType configType, Action<string> act)
    {
        base.SetAdLocCallBack(configType, act);
    }

    /// <summary>
    /// Private and uncalled here, like the other result handlers. Its name and string parameter are
    /// what a by-name message would target.
    /// </summary>
    private new void OnADLocCallBack(string result)
    {
       base.OnADLocCallBack(result);

    }




    /// <summary>
    /// 设置唤醒页几秒自动消失
    /// </summary>
    /// <param name="time"></param>
    public void SetAwakeTime(int time)
    {
        awakeHint.SetTime(time);
    }


    /// <summary>
    /// Awake results arrive as a raw string and are handed unchanged to awakeHint, which also holds
    /// the time set by SetAwakeTime.
    /// </summary>
    void OnAwakeResult(string result)
    {
        awakeHint.OnAwakeResult(result);
    }



    /// <summary>
    /// 根据url打开浏览器
    /// </summary>
    /// <param name="url">Url.</param>
    public void OpenUrl(string url)
    {
        TJTools.Instance.OpenUrl(url);
    }
    /// <summary>
    /// 根据包名启动应用
    /// </summary>
    /// <param name="packageName">Package name.</param>
    public void OpenApp(string packageName)
    {
        TJTools.Instance.OpenApp(packageName);
    }
    /// <summary>
    /// 根据包名和类名启动
    /// </summary>
    /// <param name="packageName">Package name.</param>
    /// <param name="activityName">Activity name.</param>
    public void OpenApp(string packageName, string activityName)
    {
        TJTools.Instance.OpenApp(packageName, activityName);
    }
    /// <summary>
    /// 显示提示
    /// </summary>
    /// <param name="message">Message.</param>
    public void ShowToast(string message)
    {
        TJTools.Instance.ShowToast(message);
    }

    public void CopyString(string message)
    {
        TJTools.Instance.CopyString(message);
    }

    public void RateGame(RateApp.Channel channel)
    {
        RateApp.RateGame(channel);
    }


    public void RateGameAndroid(string marketName, string marketPackageName, string downloadUrl)
    {
        RateApp.RateGameAndroid(marketName, marketPackageName, downloadUrl);
    }

    #endregion

    #region share API

    /// <summary>
    /// 分享
    /// </summary>
    /// <param name="title">Title.</param>
    /// <param name="content">Content.</param>
    /// <param name="imagePath">Image path.</param>
    /// <param name="url">URL.</param>
    /// <param name="shareCallBack">Share call back.</param>
    /// <param name="closeCallBack">Close call back.</param>
    public new void Share(string title, string content, string imagePath, string url, Action<bool> shareCallBack = null, Action closeCallBack = null)
    {
        base.Share(title, content, imagePath, url, shareCallBack, closeCallBack);
    }


    /// <summary>
    /// 分享
    /// </summary>
    /// <param name="title">Title.</param>
    /// <param name="content">Content.</param>
    /// <param name="imagePath">Image path.</param>
    /// <param name="url">URL.</param>
    /// <param name="isSame">If set to <c>true</c> is same.</param>
    /// <param name="act">Act.</param>
    public new void Share(string title, string content, string imagePath, string url, bool isSame, Action<bool> act = null)
    {
        base.Share(title, content, imagePath, url, isSame, act);
    }
    /// <summary>
    /// 按平台分享
    /// </summary>
    /// <param name="platform">Platform.</param>
    /// <param name="title">Title.</param>
    /// <param name="content">Content.</param>
    /// <param name="imagePath">Image path.</param>
    /// <param name="url">URL.</param>
    /// <param name="act">Act.</param>
    public new void Share(Platform platform, string title, string content, string imagePath, string url, Action<bool> act = null)
    {
        base.Share(platform, title, content, imagePath, url, act);
    }

    /// <summary>
    /// Sets the share.
    /// </summary>
    /// <param name="platform">Platform.</param>
    /// <param name="title">Title.</param>
    /// <param name="content">Content.</param>
    /// <param name="imagePath">Image path.</param>
    /// <param name="url">URL.</param>
    public new void SetShare(Platform platform, string title, string content, string imagePath, string url)
    {
        base.SetShare(platform, title, content, imagePath, url);
    }

    /// <summary>
    /// Raises the share result event.
    /// </summary>
    /// <param name="result">Result.</param>
    void OnShareResult(string result)
    {
        // The raw share result is forwarded unparsed. Interpreting success or failure is left to
        // the share object.
        share.OnShareResult(result);
    }



    #endregion

    #region GameCenter

    public void AuthenticateGameCenter(CallbackInfo cb = null)
    {
        TJGameCenter.AuthenticateGameCenter(cb);
    }

    public void LoadAchievements(Action<UnityEngine.SocialPlatforms.IAchievement[]> onDone = null)
    {
        TJGameCenter.LoadAchievements(onDone);
    }

    public void ReportProgress(string achievementId, double progress, Action<bool> onDone = null)
    {
        TJGameCenter.ReportProgress(achievementId, progress, onDone);
    }


    public void ShowAchievements()
    {
        TJGameCenter.ShowAchievements();
    }

    public void ReportScore(string leaderboardId, long score)
    {
        TJGameCenter.ReportScore(leaderboardId, score);
    }

    public void ShowLeaderboard()
    {
        TJGameCenter.ShowLeardBoard();
    }


    #endregion


    #region ad API


    /// <summary>
    /// 展示banner
    /// </summary>
    /// <param name="act">Act.</param>
    /// <param name="cb">Cb.</param>
    public new void ShowBanner(Action<bool> act = null, CallbackInfo cb = null)
    {
        // Logging happens here before forwarding, so the log line is written even if the base call
        // does nothing.
        TJLog("展示横幅广告");
        base.ShowBanner(act, cb);
    }

    /// <summary>
    /// 关闭banner
    /// </summary>
    public new void CloseBanner()
    {
        TJLog("关闭横幅广告");
        base.CloseBanner();
    }

    /// <summary>
    /// 判断插屏广告状态
    /// </summary>
    /// <returns></returns>
    public new bool IsInsertReady()
    {
        TJLog("判断插屏广告状态");
        return base.IsInsertReady();
    }
    /// <summary>
    /// 判断激励插屏广告状态
    /// </summary>
    /// <returns></returns>
    public new bool IsIncentInsertReady()
    {
        TJLog("判断激励插屏广告状态");
        return base.IsIncentInsertReady();
    }

    /// <summary>
    /// Type here is System.Type. The overload lets the base check readiness for a specific ad type
    /// instead of the default one.
    /// </summary>
    public new bool IsInsertReady(Type type)
    {
        TJLog("判断插屏广告状态");
        return base.IsInsertReady(type);
    }

    /// <summary>
    /// 展示插屏
    /// </summary>
    /// <param name="act">Act.</param>
    /// <param name="cb">Cb.</param>
    public new void ShowInsert(Action<bool> act = null, CallbackInfo cb = null)
    {
        TJLog("展示插屏");
        base.ShowInsert(act, cb);
    }
    /// <summary>
    /// 展示激励插屏
    /// </summary>
    /// <param name="act">Act.</param>
    /// <param name="cb">Cb.</param>
    public new void ShowIncentInsert(Action<bool> act = null, CallbackInfo cb = null)
    {
        TJLog("展示激励插屏");
        base.ShowIncentInsert(act, cb);
    }

    /// <summary>
    /// Overload of ShowInsert that takes a System.Type. Both callbacks are optional, and null means
    /// no notification.
    /// </summary>
    public new void ShowInsert(Type type, Action<bool> act = null, CallbackInfo cb = null)
    {
        TJLog("展示插屏");
        base.ShowInsert(type, act, cb);
    }

    /// <summary>
    /// 判断激励广告状态
    /// </summary>
    /// <returns></returns>
    public new bool IsIncentReady()
    {
        TJLog("判断激励广告状态");
        return base.IsIncentReady();
    }

    /// <summary>
    /// 展示激励广告
    /// </summary>
    /// <param name="act">Act.</param>
    /// <param name="cb">Cb.</param>
    public new void ShowIncent(Action<bool> act = null, CallbackInfo cb = null)
    {
        TJLog("展示激励广告");
        base.ShowIncent(act, cb);
    }


    /// <summary>
    /// 判断开屏广告状态
    /// </summary>
    /// <returns></returns>
    public new bool IsSplashReady()
    {
        TJLog("判断开屏广告状态");
        return base.IsSplashReady();
    }

    /// <summary>
    /// 展示开屏广告
    /// </summary>
    /// <param name="act">Act.</param>
    /// <param name="cb">Cb.</param>
    public new void ShowSplash(Action<bool> act = null, CallbackInfo cb = null)
    {
        TJLog("展示开屏广告");
        base.ShowSplash(act, cb);
    }

    #endregion

    #region base API

    /// <summary>
    /// 发起支付
    /// </summary>
    /// <param name="moneyAmount">Money amount.</param>
    /// <param name="productName">Product name.</param>
    /// <param name="productDesc">Product desc.</param>
    /// <param name="payCallBack">Android 支付callback</param>
    public new void Pay(string moneyAmount, string productName, string productDesc, Action<bool> payCallBack = null, string goodID = null, Action<string, bool> callBack = null)
    {
        // Carries both the Android callback and the iOS goodID and callback. Arguments that do not
        // apply can stay null, and the base decides which set is used.
        base.Pay(moneyAmount, productName, productDesc, payCallBack, goodID, callBack);
    }

    /// <summary>
    /// es支付对接ios预留接口
    /// </summary>
    public new void InitPay(Action<string, bool> callBack)
    {
        // The callback receives a string and a success flag, the same shape as PayIOS and
        // RestorePay.
        base.InitPay(callBack);
    }

    /// <summary>
    /// 退出游戏
    /// </summary>
    public new void QuitGame()
    {
        base.QuitGame();
    }

    /// <summary>
    /// 重启游戏
    /// </summary>
    public new void RestartGame()
    {
        base.RestartGame();
    }

    void OnDestroy()
    {
        // Unity invokes the OnDestroy it finds on the runtime type, which is this hiding one.
        // Without this call, the base teardown would never run.
        base.OnDestroy();
    }
    #endregion
}
