/*
 * Routes TJIap purchases to the current Android Unity activity. OnInit runs only on Android: it
 * takes the activity, registers TJMzOfflineGame_OnCallback, initialises with the inspector keys
 * and logs in. Purchase stores the caller's callback and asks the activity to pay. The first '|'
 * field of the result decides the outcome: "0" runs 发放奖励, "1" or "-1" run 不发奖励, and anything else
 * runs nothing.
 */
using VELMENEX.DevKit;
using UnityEngine;

namespace VELMENEX.SDK.TJMzOfflineGame
{
    public class Manager : TJIap.Api
    {
        public string AppId;
        public string AppKey;
        public string AppSecret;
        AndroidJavaObject jo;
        /// <summary>
        /// Only the latest purchase's callback is kept, so a second Purchase before a result
        /// arrives replaces the first one.
        /// </summary>
        CallbackInfo purchaseCallback;

        public override void OnInit()
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                }
                jo.Call("setCallBack", "TJDK", "TJMzOfflineGame_OnCallback");
                jo.Call("init", AppId, AppKey, AppSecret);
                jo.Call("login");
            }
        }
        void Start()
        {
            DoInit();
        }

        public void TJMzOfflineGame_OnCallback(string str)
        {

            Debug.Log("TJMzOfflineGame_OnCallback = " + str);
            string[] ss = str.Split(new char[] { '|' });
            switch (ss[0])
            {
                case "0":
                    if (purchaseCallback != null)
                    {
                        purchaseCallback.Run(DevKit.EventType.发放奖励);
                    }
                    break;
                case "1":
                case "-1":
                    if (purchaseCallback != null)
                    {
                        purchaseCallback.Run(DevKit.EventType.不发奖励);
                    }
                    break;
            }
        }

        public override void Purchase(TJIap.Param param)
        {
            purchaseCallback = param.cbi;
            // The price is turned into text by concatenating it with string.Empty, and the name
            // and description follow it.
            jo.Call("pay", string.Empty + param.product.price, param.product.name, param.product.description);
        }
    }
}
