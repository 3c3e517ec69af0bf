/*
 * Base contract for an ad adapter. Every Init, Show, Load, Close, callback and readiness method is
 * virtual and, unless overridden, only logs an error asking for an override; the readiness checks
 * then return false, except IsSplashReady. Subclasses store the caller's Action<bool> for each ad
 * kind in the protected callback fields. They resolve it when a native event string, built from
 * the AdsTypes and AdsStates names, arrives in OnADCallBack. SetBannerPos only records banner
 * placement here for a subclass to pass on when it sets up the banner.
 */
using System;

namespace BelviNia.TJAndroid.Ads
{
    public class AdsBase : BelviNia.Tools.TJLogger
    {
        #region 变量
        /// <summary>
        /// Sent to the native side cast to int, so down is 0 and up is 1; reordering the members
        /// changes the numbers sent.
        /// </summary>
        public enum BannerPos { 
            down = 0, 
            up, 
        }

        /// <summary>
        /// The explicit values fix fill at 1 and wrap at 0 for the same int cast; bannerWidth
        /// defaults to fill.
        /// </summary>
        public enum BannerWidth {
            fill = 1,
            wrap = 0,
        }

        /// <summary>
        /// First field of an event string such as "Insert|onADClosed". The values are matched by a
        /// case-sensitive switch, so they must equal the native text exactly.
        /// </summary>
        public class AdsTypes
        {
            public const string splash = "Splash";
            public const string banner = "Banner";
            public const string insert = "Insert";
            public const string incentInsert = "IncentInsert";
            public const string incent = "Incent";
            public const string video = "Video";
            public const string native = "Native";
            public const string awake = "Awake";
            public const string lockAd = "Lock";
            public const string exit = "Exit";
        }

        /// <summary>
        /// Second field of that event string, naming what happened to the ad.
        /// </summary>
        public class AdsStates
        {
            public const string recive = "onADReceive";
            public const string noAD = "onNoAD";
            public const string open = "onADOpened";
            public const string exposure = "onADExposure";
            public const string complete = "onADComplete";
            public const string incomplete = "onADIncomplete";
            public const string clicked = "onADClicked";
            public const string closed = "onADClosed";
            public const string error = "onADError";
        }
        /// <summary>
        /// Each field holds the pending caller callback for one ad kind. AliGameAds sets it in the
        /// matching Show method and clears it right after calling it with true or false.
        /// </summary>
        protected Action<bool> splashCallBack;
        protected Action<bool> bannerCallBack;
        protected Action<bool> insertCallBack;
        protected Action<bool> incentInsertCallBack;
        protected Action<bool> incentCallBack;
        protected Action<bool> videoCallBack;
        protected Action<bool> nativeCallBack;
        protected UnityEngine.AndroidJavaObject jo;
        protected string[] mKey;

        /// <summary>
        /// Stays false unless a subclass sets it; the base IsSplashReady returns it.
        /// </summary>
        protected bool hasInit;
        /// <summary>
        /// AliGameAds sets this only when its Init receives a splash key.
        /// </summary>
        protected bool hasSplash;

        protected BannerPos bannerPos;
        protected BannerWidth bannerWidth = BannerWidth.fill;
        #endregion

        #region 方法
        /// <summary>
        /// Key positions are defined by each subclass; the base ignores them.
        /// </summary>
        public virtual void Init(params string[] key)
        {
            TJLogError("请重载 Init 方法");
        }

        public virtual void InitSuccess()
        {
            TJLogError("请重载 InitSuccess 方法");
        }

        public virtual void InitFail()
        {
            TJLogError("请重载 InitFail 方法");
        }

        public virtual void ShowSplash(Action<bool> ac = null)
        {
            TJLogError("请重载 ShowSplash 方法");
        }

        public virtual void ShowBanner(Action<bool> ac = null)
        {
            TJLogError("请重载 ShowBanner 方法");
        }

        /// <summary>
        /// Only records the value. AliGameAds reads it inside Init, so it has to be set before Init
        /// to affect the banner.
        /// </summary>
        public virtual void SetBannerPos(BannerPos pos)
        {
            this.bannerPos = pos;
        }

        /// <summary>
        /// Same as the overload above, but the width is also recorded.
        /// </summary>
        public virtual void SetBannerPos(BannerPos pos, BannerWidth width)
        {
            this.bannerPos = pos;
            this.bannerWidth = width;
        }

        public virtual void CloseBanner()
        {
            TJLogError("请重载 CloseBanner 方法");
        }
        public virtual void ShowNative(Action<bool> ac = null)
        {
            TJLogError("请重载 ShowNative 方法");
        }

        public virtual void CloseNative()
        {
            TJLogError("请重载 CloseNative 方法");
        }

        public virtual void ShowInsert(Action<bool> ac = null)
        {
            TJLogError("请重载 ShowInsert 方法");
        }

        public virtual void ShowIncentInsert(Action<bool> ac = null)
        {
            TJLogError("请重载 ShowIncentInsert 方法");
        }

        public virtual void ShowIncent(Action<bool> ac = null)
        {
            TJLogError("请重载 ShowIncentVideo 方法");
        }

        public virtual void ShowInsertVideo(Action<bool> ac = null)
        {
            TJLogError("请重载 ShowInsertVideo 方法");
        }

        public virtual void ShowAwake(Action<bool> ac = null)
        {
            TJLogError("请重载 ShowAwake 方法");
        }

        public virtual void LoadInsert()
        {
            TJLogError("请重载 LoadInsert 方法");
        }

        public virtual void LoadIncentInsert()
        {
            TJLogError("请重载 LoadIncentInsert 方法");
        }

        public virtual void LoadIncent()
        {
            TJLogError("请重载 LoadIncentVideo 方法");
        }

        public virtual bool IsBannerReady()
        {
            TJLogError("请重载 IsBannerReady 方法");
            return false;
        }

        public virtual bool IsInsertReady()
        {
            TJLogError("请重载 IsInsertReady 方法");
            return false;
        }

        public virtual bool IsIncentInsertReady()
        {
            TJLogError("请重载 IsIncentInsertReady 方法");
            return false;
        }

        public virtual bool IsIncentReady()
        {
            TJLogError("请重载 IsIncentReady 方法");
            return false;
        }

        /// <summary>
        /// Unlike the other readiness defaults, this one falls back to hasInit instead of false.
        /// </summary>
        public virtual bool IsSplashReady()
        {
            TJLogError("请重载 IsSplashReady 方法");
            return hasInit;
        }

        /// <summary>
        /// Receives the raw event string from the native side; the base only logs an error.
        /// </summary>
        public virtual void OnADCallBack(string ev)
        {
            TJLogError("请重载 OnADCallBack 方法");
        }

        public virtual void RemoveAd()
        {
            TJLogError("请重载 RemoveAd 方法");
        }
        #endregion
    }
}
