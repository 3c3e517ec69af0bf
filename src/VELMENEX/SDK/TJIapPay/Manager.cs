/*
 * Starts in-app purchases through an Android Java object and reports the outcome back. Purchase
 * stores the caller's CallbackInfo, and TJIapPay_OnCallback turns the result code into
 * EventType.发放奖励 or EventType.不发奖励. Setup runs at once, without waiting for config data.
 */
using System;
using UnityEngine;
using VELMENEX.DevKit;

namespace VELMENEX.SDK.TJIapPay
{
	public class Manager : TJIap.Api
	{
		public string AppId;
		public string WaresId;
		public string CpId;
		public string PublicKey;//需要自定义值
		public string PrivateKey;//需要自定义值

		private AndroidJavaObject jo;
		private CallbackInfo purchaseCallback;
		/// <summary>
		/// Orientation codes for init; the portrait value is the one passed.
		/// </summary>
		private class Direction{
			public const int landscape = 0;
			public const int portrait = 1;
			public const int landscape_op = 6;//横屏(正序显示为横屏，反序显示为反向横屏)
		}

		public override void OnInit()
		{
			switch(Application.platform){
			case RuntimePlatform.Android:
				jo = new AndroidJavaObject("com.iapppay.Main");
				// setCallBack is called as a static Java method, unlike the instance calls that
				// follow.
				jo.CallStatic("setCallBack", "TJDK", "TJIapPay_OnCallback");
				jo.Call("setKey", PublicKey, PrivateKey);
				jo.Call("init", AppId, WaresId, Direction.portrait, CpId);
				break;
			}
		}

		private void Start()
		{
			DoInit();			
		}

		public void TJIapPay_OnCallback(string str)
		{
			Debug.Log("TJIapPay_OnCallback = "+str);
			string[] arr = str.Split ('|');
			switch (arr [0]) {
			case "0":
				//支付成功
				if (purchaseCallback != null) {
					purchaseCallback.Run(EventType.发放奖励);
				}
				break;
			// "1" has no break and falls through, so it is handled the same as "-1". Any other
			// code runs nothing.
			case "1":
				//查询不到商品
			case "-1":
				//支付失败
				if (purchaseCallback != null) {
					purchaseCallback.Run(EventType.不发奖励);
				}
				break;
			}
		}

		public override void Purchase(TJIap.Param param)
		{
			// Only the latest purchase's callback is kept; the price is turned into a string by
			// concatenation.
			purchaseCallback = param.cbi;
			jo.Call("pay", ""+param.product.price, param.product.name, param.product.description);
		}
	}

}
