/*
 * Connects TJAds.Api to an Android Java object with banner, insert and incentive-video units, set
 * up as soon as OnInit runs. ADReady returns fixed answers per type, and ShowAD shows the matching
 * unit. For insert and video shows, the caller's CallbackInfo is stored so that
 * TJLestoreAD_OnCallback can run EventType entries when "unit|event" messages come back. reward1
 * grants EventType.发放奖励 after the video completes, while reward3 grants it after the insert
 * closes.
 */
using System;
using UnityEngine;
using VELMENEX.DevKit;

namespace VELMENEX.SDK.TJLestoreAD
{
	public class Manager : TJAds.Api
	{
		public string BannerKey;
		public string InsertKey;
		public string VideoKey;
		
		private AndroidJavaObject jo;
		/// <summary>
		/// These fields keep the latest insert and video callbacks, and each new show overwrites
		/// the previous one.
		/// </summary>
		private CallbackInfo insertCallback;
		private CallbackInfo videoCallback;
		
		public override void OnInit()
		{
			// Unlike the config-gated setups, this runs at once with no TJCfg check; on platforms
			// other than Android jo stays null.
			switch(Application.platform){
			case RuntimePlatform.Android:
				jo = new AndroidJavaObject("com.lenovo.Main");
				jo.Call("setCallBack", "TJDK", "TJLestoreAD_OnCallback");
				jo.Call("init");
				jo.Call("initBanner", BannerKey, 0, 0);
				jo.Call("initInsert", InsertKey);
				jo.Call("initIncent", VideoKey);
				break;
			}
		}
		
		private void Start()
		{
			DoInit();			
		}

		public void TJLestoreAD_OnCallback(string str)
		{
			Debug.Log("TJLestoreAD_OnCallback = "+str);
			// Strips a prefix through the first '='. "k=Incent|onADComplete" becomes
			// "Incent|onADComplete"; with no '=' the offset is 0 and nothing is removed.
			int offset = str.IndexOf('=')+1;
			if(offset>0 && offset<str.Length){
				str = str.Substring(offset);
			}
			// The unit name sits in arr[0] and the event in arr[1], so each message needs two
			// fields.
			string[] arr = str.Split('|');
			switch(arr[0])
			{
			case "Banner":
				//Banner类
				switch(arr[1])
				{
				case "onADReceive":
					break;
					
				case "onNoAD":
					break;
					
				case "onADExposure":
					break;
					
				case "onADClicked":
					break;
					
				case "onADClosed":
					break;

				}
				//Banner类
				break;
				
			case "Insert":
				//Insert类
				switch(arr[1])
				{
				case "onADReceive":
					break;
					
				case "onNoAD":
					if(insertCallback!=null){
						insertCallback.Run(EventType.没有广告);
					}
					break;
					
				case "onADOpened":
					break;
					
				case "onADExposure":
					if(insertCallback!=null){
						insertCallback.Run(EventType.曝光);
						insertCallback.Set(EventType.曝光, null);
					}
					break;
					
				case "onADClicked":
					break;
					
				case "onADClosed":
					if(insertCallback!=null){
						insertCallback.Run(EventType.关闭);
					}
					break;
					
				}
				break;
				
			case "Incent":
				//Incent类
				switch(arr[1])
				{
				case "onADReceive":
					break;
					
				case "onNoAD":
					if(videoCallback!=null){
						videoCallback.Run(EventType.没有广告);
					}
					break;
					
				// Completion runs 结束, which is the event that reward1 chains its reward onto.
				case "onADComplete":
					if(videoCallback!=null){
						videoCallback.Run(EventType.结束);
					}
					break;

				case "onADClicked":
					break;
					
				case "onADClosed":
					if(videoCallback!=null){
						videoCallback.Run(EventType.关闭);
					}
					break;
					
				}
				break;
				
			}
		}

		
		/// <summary>
		/// The answers are fixed per type and make no call to jo: banner, normal and reward3 are
		/// always ready, while reward1 and reward2 never are.
		/// </summary>
		public override bool ADReady(TJAds.Param param, TJAds.Type type)
		{
			switch(type)
			{
			case TJAds.Type.banner:
				return true;
				
			case TJAds.Type.normal:
				return true;
				
			case TJAds.Type.reward1:
				return false;
				
			case TJAds.Type.reward2:
				return false;
				
			case TJAds.Type.reward3:
				return true;
			}
			return false;
		}
		
		public override void ShowAD(TJAds.Param param, TJAds.Type type)
		{
			CallbackInfo cbi = param.cbi.Clone();
			switch(type)
			{
			case TJAds.Type.banner:
				ShowBanner(cbi);
				break;
				
			case TJAds.Type.normal:
				ShowInsert(cbi);
				break;
				
			case TJAds.Type.reward1:
				// The reward comes after completion: an Incent onADComplete message runs 结束 on
				// videoCallback, which triggers this delegate.
				cbi.Add(EventType.结束, delegate() {
					cbi.Run(EventType.发放奖励);
				});
				ShowVideo(cbi);
				break;
				
			case TJAds.Type.reward2:
				break;
				
			case TJAds.Type.reward3:
				// reward3 grants after an Insert onADClosed message runs 关闭.
				cbi.Add(EventType.关闭, delegate() {
					cbi.Run(EventType.发放奖励);
				});
				ShowInsert(cbi);
				break;
			}
		}
		
		public override void RemoveAD(TJAds.Param param, TJAds.Type type)
		{
			switch(type)
			{
			case TJAds.Type.banner:
				RemoveBanner();
				break;
			}
		}
		
		private void RemoveBanner()
		{
			jo.Call("closeBanner");
		}
		
		private void ShowBanner(CallbackInfo cbi)
		{
			jo.Call("showBanner");
			if(cbi!=null){
				cbi.Run(EventType.曝光);
			}
		}
		
		private void ShowInsert(CallbackInfo cbi)
		{
			insertCallback = cbi;
			jo.Call("showInsert");
		}
		
		private void ShowVideo(CallbackInfo cbi)
		{
			videoCallback = cbi;
			jo.Call("showIncent");
			// Exposure is reported straight after showIncent, while completion and close arrive
			// later through the callback handler.
			if(videoCallback!=null){
				videoCallback.Run(EventType.曝光);
			}
		}
		
		private bool VideoReady()
		{
			return jo.Call<bool>("isIncentReady");
		}
	}

}
