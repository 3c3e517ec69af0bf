// Stand-in for the channel SDK's Android wrappers (TJTools, UMShareAndroid, PayBase, the Android
// analytics, the mini-ad icon service): each passes its call to the device stand-in
// (AndroidJavaObject), which records it and answers what the host set.
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

namespace BelviNia.TJAndroid.Tools
{
    public class TJTools
    {
        private static TJTools instance;
        private AndroidJavaObject jo = new AndroidJavaObject("com.tj.tools.Main");

        public static TJTools Instance
        {
            get { return instance ?? (instance = new TJTools()); }
        }

        public void OpenUrl(string url)
        {
            jo.Call("openUrl", url);
        }

        public void OpenApp(string packageName)
        {
            jo.Call("openApp", packageName);
        }

        public void OpenApp(string packageName, string activityName)
        {
            jo.Call("openApp", packageName, activityName);
        }

        public void ShowToast(string message)
        {
            jo.Call("showToast", message);
        }

        public void CopyString(string message)
        {
            jo.Call("copyString", message);
        }

        public void QuitGame()
        {
            Application.Quit();
        }

        public void RestartApp()
        {
            jo.Call("restartApp");
        }
    }
}

namespace BelviNia.TJAndroid.UmShare
{
    // A share answers through OnShareResult: "200" is shared, anything else is not.
    public class UMShareAndroid
    {
        private AndroidJavaObject jo = new AndroidJavaObject("com.umeng.share.Main");
        private Action<bool> shareCallBack;

        public UMShareAndroid(string appKey)
        {
            jo.Call("init", appKey);
        }

        public void Share(string title, string content, string imagePath, string url, Action<bool> act)
        {
            shareCallBack = act;
            jo.Call("share", title, content, imagePath, url);
        }

        public void Share(string title, string content, string imagePath, string url, bool isSame, Action<bool> act)
        {
            shareCallBack = act;
            jo.Call("share", title, content, imagePath, url, isSame);
        }

        public void Share(Platform platform, string title, string content, string imagePath, string url, Action<bool> act)
        {
            shareCallBack = act;
            jo.Call("shareTo", platform.ToString(), title, content, imagePath, url);
        }

        public void SetShare(Platform platform, string title, string content, string imagePath, string url)
        {
            jo.Call("setShare", platform.ToString(), title, content, imagePath, url);
        }

        public void OnShareResult(string result)
        {
            if (shareCallBack != null)
            {
                Action<bool> act = shareCallBack;
                shareCallBack = null;
                act(result == "200");
            }
        }
    }
}

namespace BelviNia.TJAndroid.Pay
{
    // No payment server is reachable: every payment answers unpaid.
    public class PayBase
    {
        private AndroidJavaObject jo = new AndroidJavaObject("com.tj.pay.Main");

        public void Pay(string moneyAmount, string productName, string productDesc, Action<bool> payCallBack)
        {
            jo.Call("pay", moneyAmount, productName, productDesc);
            if (payCallBack != null)
            {
                payCallBack(false);
            }
        }

        public void OnPayResult(string result)
        {
            Debug.Log("PayBase.OnPayResult " + result + ": 未支付");
        }

        public void OnLoginGame()
        {
            jo.Call("login");
        }

        public void OnSwitchAccount()
        {
            jo.Call("switchAccount");
        }

        public void OnExitGame()
        {
            BelviNia.TJAndroid.Tools.TJTools.Instance.QuitGame();
        }
    }
}

namespace BelviNia.TJAndroid.Analyze
{
    public class AnalyzeBase
    {
        protected AndroidJavaObject jo;

        public void Events(string eventName, Dictionary<string, string> dict = null)
        {
            jo.Call("onEvent", eventName, JsonConvert.SerializeObject(dict));
        }

        public void EventsBegin(string eventName)
        {
            jo.Call("onEventBegin", eventName);
        }

        public void EventsEnd(string eventName)
        {
            jo.Call("onEventEnd", eventName);
        }

        public void AnalyzeStartLevel(string level)
        {
            jo.Call("startLevel", level);
        }

        public void AnalyzeFinishLevel(string level)
        {
            jo.Call("finishLevel", level);
        }

        public void AnalyzeFailLevel(string level)
        {
            jo.Call("failLevel", level);
        }

        public void Pay(string price, string productDes, string productAmount)
        {
            jo.Call("pay", price, productDes, productAmount);
        }

        public void Economy(string itemName, string itemAmount, string itemTotalPrice)
        {
            jo.Call("economy", itemName, itemAmount, itemTotalPrice);
        }

        public void Quest(string questId, string questStatu, string questType)
        {
            jo.Call("quest", questId, questStatu, questType);
        }

        public void QuitGame()
        {
            jo.Call("quitGame");
        }
    }

    public class TJAnalyze : AnalyzeBase
    {
        public TJAnalyze(string appKey, string channel)
        {
            jo = new AndroidJavaObject("com.umeng.analytics.Main");
            jo.Call("init", appKey, channel);
        }
    }
}

namespace BelviNia.TJAndroid.TJMiniAd
{
    public enum ADTYPE
    {
        icon,
    }

    public class IconData
    {
        public Sprite iconSprite;
    }

    public class TJMain
    {
        private static TJMain instance;
        private AndroidJavaObject jo = new AndroidJavaObject("com.tj.miniad.Main");

        public static TJMain Instance
        {
            get { return instance ?? (instance = new TJMain()); }
        }

        public bool isIconReady()
        {
            return jo.Call<bool>("isIconReady");
        }

        // The icon's art is a blank placeholder.
        public IconData GetIconData()
        {
            return new IconData { iconSprite = Sprite.Create(new Texture2D(64, 64), new Rect(0, 0, 64, 64), new Vector2(0.5f, 0.5f)) };
        }

        public void ShowIconEvent()
        {
            jo.Call("showIconEvent");
        }

        public void ClickIconEvent()
        {
            jo.Call("clickIconEvent");
        }

        public void FreshAdData(ADTYPE type)
        {
            jo.Call("freshAdData", type.ToString());
        }

        public void FreshIcon()
        {
            jo.Call("freshIcon");
        }
    }
}
