/*
 * Forwards the TJAds.Api ad requests to an Android Java object that is loaded, given a callback
 * target and set up with banner, insert and splash units. This happens only after TJCfg data
 * arrives and only when ads are switched on. ADReady and ShowAD pick a unit for each TJAds.Type.
 * Insert and splash shows store their CallbackInfo in a field, and TJGdtDynamic_OnCallback later
 * parses the Java side's "unit|event" messages and runs the matching EventType on that stored
 * object. Reward types chain EventType.发放奖励 onto another event of the same CallbackInfo, and
 * reward2 does nothing.
 */
using System;
using UnityEngine;
using VELMENEX.DevKit;

namespace VELMENEX.SDK.TJGdtDynamic
{
	public class Manager : TJAds.Api
	{
		public string AppId;
		public string BannerKey;
		public string SplashKey;
		public string InsertKey;
		
		/// <summary>
		/// Set only by the Android branch of OnInit; while it is null, ADReady returns false for
		/// every type.
		/// </summary>
		private AndroidJavaObject jo;
		/// <summary>
		/// Each show replaces these, so replies from Java always reach the CallbackInfo of the most
		/// recent insert or splash show.
		/// </summary>
		private CallbackInfo insertCallback;
		private CallbackInfo splashCallback;
		
		public override void OnInit()
		{
			// The setup is deferred into this delegate and runs only when TJCfg.adOpen is true.
			TJCfg.WaitForData (delegate() {
				if(TJCfg.adOpen){
					switch(Application.platform){
					case RuntimePlatform.Android:
						jo = new AndroidJavaObject("com.tja.dynamic.Main");
						jo.Call("initLoad");
						// The method name passed here matches the public handler below and must
						// stay in step with it.
						jo.Call("setCallBack", "TJDK", "TJGdtDynamic_OnCallback");
						jo.Call("init", AppId);
						jo.Call("initBanner", AppId, BannerKey, 0, 0);
						jo.Call("initInsert", AppId, InsertKey);
						jo.Call("initSplash", AppId, SplashKey);
						break;
					}
				}
			});
		}
		
		private void Start()
		{
			DoInit();			
		}

		public void TJGdtDynamic_OnCallback(string str)
		{
			Debug.Log ("TJGdtDynamic_OnCallback = " + str);
			// Removes everything up to the first '='. "r=Splash|onADClosed" gives offset 2 and
			// leaves "Splash|onADClosed"; with no '=' the offset is 0 and nothing is cut.
			int offset = str.IndexOf('=') + 1;
			if (offset > 0 && offset < str.Length) {
				str = str.Substring (offset);
			}
			// Field 0 selects the ad unit and field 1 the event, so a message must carry at least
			// two fields.
			string[] arr = str.Split('|');
			switch (arr [0]) {
			case "Banner":
				//Banner类
				switch (arr [1]) {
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
				switch (arr [1]) {
				case "onADReceive":
					break;
					
				case "onNoAD":
					if (insertCallback != null) {
						insertCallback.Run (EventType.没有广告);
					}
					break;
					
				case "onADOpened":
					break;
					
				case "onADExposure":
					if (insertCallback != null) {
						insertCallback.Run (EventType.曝光);
						// After the first run the exposure entry is set to null, which the splash
						// branch does not do.
						insertCallback.Set (EventType.曝光, null);
					}
					break;
					
				case "onADClicked":
					break;
					
				case "onADClosed":
					if (insertCallback != null) {
						insertCallback.Run (EventType.关闭);
					}
					break;
					
				}
				break;
				
			case "IncentInsert":
				//IncentInsert类
				switch (arr [1]) {
				case "onADReceive":
					break;
					
				case "onNoAD":
					break;
					
				case "onADOpened":
					break;
					
				case "onADExposure":
					break;
					
				case "onADClicked":
					break;
					
				case "onADClosed":
					break;
					
				}
				break;

			case "Splash":
				//Splash类
				switch (arr [1]) {
				case "onADExposure":
					if (splashCallback != null) {
						splashCallback.Run (EventType.曝光);
					}
					break;
					
				case "onADClicked":
					break;
					
				case "onADClosed":
					if (splashCallback != null) {
						splashCallback.Run (EventType.关闭);
					}
					break;
					
				case "onNoAD":
					if (splashCallback != null) {
						splashCallback.Run (EventType.没有广告);
					}
					break;
				}
				break;

			case "Native":
				//Native类
				switch (arr [1]) {
				case "onADReceive":
					break;
					
				case "onNoAD":
					break;
					
				case "onADOpened":
					break;
					
				case "onADExposure":
					break;
					
				case "onADClicked":
					break;
					
				case "onADClosed":
					break;
					
				case "onADError":
					break;
				}
				break;
				
			}	
		}

		public override float AdsCounter(TJAds.Type type)
		{
			return TJAds.CfgRatio2Counter(type);
		}
		
		public override bool ADReady(TJAds.Param param, TJAds.Type type)
		{
			if(jo==null){
				return false;
			}
			
			switch(type)
			{
			case TJAds.Type.banner:
				return BannerReady();

			case TJAds.Type.normal:
				return InsertReady();

			case TJAds.Type.reward1:
				return SplashReady();

			case TJAds.Type.reward2:
				return false;

			// reward3 uses the same insert unit as normal, so its readiness comes from the same
			// Java query.
			case TJAds.Type.reward3:
				return InsertReady();
			}
			return false;
		}
		
		public override void ShowAD(TJAds.Param param, TJAds.Type type)
		{
			// The Add calls below go to the result of param.cbi.Clone(), not to param.cbi itself.
			CallbackInfo cbi = param.cbi.Clone();
			switch (type) {
			case TJAds.Type.banner:
				ShowBanner (cbi);
				break;
				
			case TJAds.Type.normal:
				ShowInsert (cbi);
				break;
				
			case TJAds.Type.reward1:
				// Reward after close: a Splash onADClosed message runs 关闭 on splashCallback, which
				// triggers this delegate.
				cbi.Add (EventType.关闭, delegate() {
					cbi.Run (EventType.发放奖励);
				});
				ShowSplash (cbi);
				break;
				
			case TJAds.Type.reward2:
				break;
				
			case TJAds.Type.reward3:
				// Same chain for the insert: the Insert onADClosed branch runs 关闭, and that leads
				// to 发放奖励.
				cbi.Add (EventType.关闭, delegate() {
					cbi.Run (EventType.发放奖励);
				});
				ShowInsert (cbi);
				break;
			}
		}
		
		public override void RemoveAD(TJAds.Param param, TJAds.Type type)
		{
			switch (type) {
			case TJAds.Type.banner:
				RemoveBanner ();
				break;
			}
		}

		
		private bool BannerReady()
		{
			return true;
		}
		
		private bool InsertReady()
		{
			return jo.Call<bool> ("isInsertReady");
		}
		
		private void RemoveBanner()
		{
			jo.Call ("closeBanner");
		}
		
		private void ShowBanner(CallbackInfo cbi)
		{
			// Exposure is signalled at once after showBanner, because the handler's Banner branch
			// runs nothing.
			jo.Call ("showBanner");
			if (cbi != null) {
				cbi.Run (EventType.曝光);
			}
		}
		
		private void ShowInsert(CallbackInfo cbi)
		{
			insertCallback = cbi;
			jo.Call ("showInsert");
		}
		
		private void ShowSplash(CallbackInfo cbi)
		{
			splashCallback = cbi;
			jo.Call ("showSplash");
		}
		
		private bool SplashReady()
		{
			return true;
		}
	}

}
