/*
 * Acts as the scene-wide hub that game code calls for analytics, ads, sharing, payment, local
 * notifications and quitting, and it routes each call by Application.platform. On Android, calls
 * go to the per-SDK objects held in fields such as adsList, analyze, share and pay. On iOS, they
 * go to singletons such as TJHeyzap, ApplePay, TJUmengShare and LocalPush. Awake runs the Android
 * init steps or, on iOS, reads a JSON config and attaches one component per listed SDK type. For
 * each Android ad kind, an Is...Ready method rebuilds a list of ready adsList indices, and the
 * matching Show method reads that list right away to pick one SDK, then records the pick in a
 * cur...Index field so later callbacks and close calls reach the same SDK.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using DG.Tweening;
using BelviNia.TJAndroid.Ads;
using Newtonsoft.Json;
using LitJson;
using BelviNia.TJAndroid.Analyze;
using BelviNia.TJAndroid.UmShare;
using BelviNia.TJAndroid.Tools;
using BelviNia.Data;
using BelviNia.Tools;
using BelviNia.TJAndroid.Pay;
using BelviNia.LANLANIA;
using System.Reflection;
using System.Globalization;

public partial class LORVOTECBase : TJMonoLogger
{
    #region 第三方
	/// <summary>
	/// Every Android Analyze helper returns early while this is null, and OnDestroy only calls
	/// QuitGame on it when it is set; hasAnalyze reports whether it is set.
	/// </summary>
	protected BelviNia.TJAndroid.Analyze.TJAnalyze analyze;	// 友盟统计（Umeng Analyze）
    protected AnalyzeBase channelAnalyze;// 国内渠道分发平台的统计（指不是友盟进行统计，一般指包外进行统计）
    /// <summary>
    /// hasShare reports whether this is set; the Android branches of the Share and SetShare methods
    /// call it directly, so callers can test hasShare first.
    /// </summary>
    protected UMShareAndroid share;	// 友盟分享
	/// <summary>
	/// InitPay assigns a new PayBase; PayAndroid and QuitGame test it for null and, when it is
	/// absent, log or quit through TJTools instead.
	/// </summary>
	protected PayBase pay;			// 支付
    /// <summary>
    /// When this is null, or its extra dictionary has no entry for an ad type, the multi-SDK Show
    /// methods rotate among ready SDKs; when an entry exists, its value is parsed as a float show
    /// rate.
    /// </summary>
    public AdLocation adLocation;	// 后台控制广告展示地区
	#endregion
	
	#region 各个SDK统一管理

	protected AwakeAds awakeHint;	// 唤醒SDK已有功能提示
    /// <summary>
    /// Every ready list and every cur or turn index stores positions in this list. The Android ad
    /// methods branch on its count: zero means not ready, one means index 0 is used directly, and
    /// two or more run the selection logic.
    /// </summary>
    protected List<AdsBase> adsList = new List<AdsBase>();	// 获取当前集成的SDK列表
	
	/// <summary>
	/// Each ready list is cleared and refilled by its Is...Ready method and read immediately by its
	/// Show method, so it only reflects the latest check. With a single SDK the list is only
	/// rewritten when that SDK is ready, so a false check leaves the previous contents in place.
	/// </summary>
	protected List<int> bannerReadyList = new List<int>();		// Banner竞价列表
	protected List<int> insertReadyList = new List<int>();		// Insert竞价列表
	protected List<int> incentInsertReadyList = new List<int>();	// IncentInsert竞价列表
	protected List<int> incentReadyList = new List<int>();		// Incent竞价列表
	protected List<int> splashReadyList = new List<int>();		// Splash竞价列表
	
    /// <summary>
    /// A value of -1 means nothing of that kind has been shown yet. The Show methods set these,
    /// OnADCallBack uses them to send a callback of that kind back to the SDK that showed it, and
    /// CloseBanner and CloseNative use them to close the right SDK.
    /// </summary>
    protected int curBannerIndex = -1;		// 当前Banner索引
    protected int curInsertIndex = -1;		// 当前Insert索引
    protected int curIncentInsertIndex = -1;// 当前IncentInsert索引
    protected int curIncentIndex = -1;		// 当前Incent索引
	protected int curSplashIndex = -1;      // 当前Splash索引
    protected int curVideoIndex = -1;		// 当前Video索引
    protected int curNativeIndex = -1;		// 当前Native索引

    /// <summary>
    /// Turn indices point into the ready list, not into adsList. At -1 the first multi-SDK show
    /// picks a random start; after that each show advances by one and wraps to 0. Example: with
    /// three ready SDKs and a turn of 2, the next show makes it 3, which wraps to 0.
    /// </summary>
    protected int turnBannerIndex = -1;		// Banner轮询索引
    protected int turnInsertIndex = -1;		// Insert轮询索引
	protected int turnIncentInsertIndex = -1;	// IncentInsert轮询索引
    protected int turnIncentIndex = -1;		// Incent轮询索引
	protected int turnSplashIndex = -1;     // Splash轮询索引
    protected int turnVideoIndex = -1;		// Video轮询索引
    protected int turnNativeIndex = -1;		// Native轮询索引

	#endregion
	
	/// <summary>
	/// True once adsList holds at least one SDK; with none, every Android Is...Ready method returns
	/// false.
	/// </summary>
	public bool hasAds								// 当前是否存在可用第三方广告
	{
		get {return adsList.Count > 0; }
	}
	
		
	public bool hasShare								// 当前是否存在可用第三方分享
	{
		get {return share != null; }
	}
	
		
	public bool hasPay								// 当前是否存在可用第三方支付
	{
		get {return pay != null; }
	}
	
		
	public bool hasAnalyze								// 当前是否存在可用第三方统计平台
	{
		get {return analyze != null; }
	}
	
	/// <summary>
	/// On iOS, ReadConfig fills this from the streaming-assets JSON, and the top-level keys are
	/// used as SDK type names.
	/// </summary>
	public JsonData SDKConfig;		// 获取 SDK 配置信息
	
	private static LORVOTEC instance;
	
	public string sharePath { get; set; }
	
	/// <summary>
	/// Start positions of the five touches: Update captures them when any touch begins and compares
	/// against them when any touch ends. The length of 5 matches the five-finger gesture.
	/// </summary>
	private Vector2[] oldPosition = new Vector2[5];   // 打开控制台检测
	
	/// <summary>
	/// Lazily finds an existing LORVOTEC component in the scene, or creates a GameObject named
	/// after the type, adds the component and marks it DontDestroyOnLoad. An instance found in the
	/// scene is not marked, so its lifetime follows its scene.
	/// </summary>
	public static LORVOTEC Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType(typeof(LORVOTEC)) as LORVOTEC;
				
				if (instance == null)
				{
					GameObject go = new GameObject (typeof(LORVOTEC).Name);
					instance = go.AddComponent<LORVOTEC> ();
					DontDestroyOnLoad (go);
				}
			}		
			return instance;
		}
	}

    protected void Awake()
    {
		// Android runs the full SDK init and iOS only attaches components from the config file;
		// the editor and other platforms run neither, so no SDK objects exist there.
		if (Application.platform == RuntimePlatform.Android)
        {
            Init();
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            ReadConfig();
        }
    }
	
	public void Setup()
	{
		
	}

    private void Init()
    {	
		// Each step has its own try, so a throwing step only logs an error and the later steps
		// still run. The fixed order is console, SDK data dump, analytics, ad location, share,
		// ads, then pay.
		try {
			InitConsole();
		} catch (Exception e) {
			TJLogError("控制台初始化错误:" + e.Message);
		}
		
		try {
			ShowSDKData();
		} catch (Exception e) {
			TJLogError("打印数据错误:" + e.Message);
		}
		
		try {
			InitAnalyze();
		} catch (Exception e) {
			TJLogError("统计初始化错误:" + e.Message);
		}
		
		try {
			InitAdLocation();
		} catch (Exception e) {
			TJLogError("地区屏蔽初始化错误:" + e.Message);
		}
		
		try {
        	InitShare();
		} catch (Exception e) {
			TJLogError("分享初始化错误:" + e.Message);
		}
        	
		try {
			InitAds();
		} catch (Exception e) {
			TJLogError("广告初始化错误:" + e.Message);
		}
		
		try {
        	InitPay();
		} catch (Exception e) {
			TJLogError("支付初始化错误:" + e.Message);
		}

    }
	
	private void ReadConfig ()
	{
		// For each top-level key, the type is resolved by trying the bare name, then with the
		// BelviNia. prefix, then with BelviNia.LANLANIA., and a component of that type is added
		// unless one is already on this GameObject. After the loop, ApplePay, LocalPush and
		// TJWebView are added on every successful read.
		string configPath = Application.streamingAssetsPath + "/BelviNiaConfig.json";
		string data = ConfigUtil.ReadConfig (configPath);

		if (data != null)
		{
			this.SDKConfig = JsonMapper.ToObject (data);
			
			foreach (string sdkName in this.SDKConfig.Keys)
			{
				// Type.GetType with a name that is not assembly-qualified only searches the
				// calling assembly and mscorlib, so the listed SDK types must be found there.
				Type type = Type.GetType (sdkName);
				if (null == type)
				{
					type = Type.GetType("BelviNia." + sdkName);
				}
				
				if (null == type)
				{
					type = Type.GetType("BelviNia.LANLANIA." + sdkName);	
				}
				
				Component com = gameObject.GetComponent (type);
				if (null == com)
				{
					com = gameObject.AddComponent (type);						
				}
				else
				{
					// An existing component is kept and only its GameObject name is logged, so a
					// preattached SDK does not get a second copy.
					Debug.Log (com.name);	
				}
			}
			
			gameObject.AddComponent<ApplePay>();			
			gameObject.AddComponent<LocalPush>();	
			gameObject.AddComponent<TJWebView>();
		} else {
            // A null read skips every component, including ApplePay, LocalPush and TJWebView.
            Debug.LogError("confing read error!");
		}
	}

    private void InitConsole()
    {
        // The console only opens when TJConsole.CheckOpen allows it; the five-finger gesture in
        // Update can open it later regardless.
        if (TJConsole.CheckOpen())
        {
            TJConsole.Instance.OpenConsole();
            TJLog("初始化调试台完成");
        }
    }

	/// <summary>
	/// 打印渠道信息
	/// </summary>
	private void ShowSDKData ()
	{
		// Reflects over the public fields of SDKData and logs each one as "name: value", using
		// DataType's display name. The buffer is flushed before adding a line would bring it to
		// 1024 characters, which splits long output across several log calls.
		FieldInfo[] fields =  typeof(SDKData).GetFields ();
		string ret = "\n#################### 以下是SDK信息 ####################\n";		

		foreach (FieldInfo field in fields)
		{
			string tmp = string.Format("### {0}: {1}\n",
                    DataType.GetDataTypeName(field.Name),
                    GetFieldValue(field.Name));
			// Example: with 1000 characters buffered and a 40-character line, the 1000 are logged
			// first and the new line starts a fresh buffer.
			if (ret.Length + tmp.Length >= 1024)
			{
                TJLog(ret);
				ret = string.Empty;
			}
			ret += tmp;
		}

		ret += "#################### 以上是SDK信息 ####################\n";
		TJLog(ret);
	}

	private string GetFieldValue(string valueName)
	{
		string value = null;
		if (null != typeof(SDKData).GetField(valueName))
		{
			// GetValue(null) reads the field as static. A field holding null throws on ToString,
			// and the try around ShowSDKData in Init logs that.
			value = typeof(SDKData).GetField(valueName).GetValue(null).ToString ();			
		}

		return value;
	}
	
	private bool HasFieldValue (string valueName)
	{
		// Only checks that SDKData declares a public field by that name; the value is not read.
		return typeof(SDKData).GetField(valueName) != null;
	}

    public void PayIOS(string goodID, Action<string, bool> callBack)
    {
        // In the editor this only logs the good ID and never invokes callBack; on Android and
        // other players it does nothing.
        if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
        {
            Debug.Log("LORVOTEC PayIOS goodID : " + goodID);
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            ApplePay.Instance.Pay(goodID, callBack);
        }
    }

    public void RestorePay(Action<string, bool> callBack)
    {
        // As with PayIOS, the editor only logs and callBack is not invoked.
        if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
        {
            Debug.Log("LORVOTEC RestorePay");
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            ApplePay.Instance.RestorePay(callBack);
        }
    }

    public void ShowIOSBanner(CallbackInfo cb = null)
    {
        // These wrappers forward straight to the TJHeyzap singleton with no platform check; the
        // protected ad methods below call them only from their iOS branches.
        TJHeyzap.Instance.ShowBanner(cb);
    }

    public void HideBanner()
    {
        TJHeyzap.Instance.HideBanner();
    }

    public bool IsVideoReady()
    {
        return TJHeyzap.Instance.IsVideoReady();
    }

    public void ShowVideo()
    {
        TJHeyzap.Instance.ShowVideo();
    }

    public bool IsIncentivizedReady()
    {
        return TJHeyzap.Instance.IsIncentivizedReady();
    }

    public void ShowIncentivized(CallbackInfo cb)
    {
        TJHeyzap.Instance.ShowIncentivized(cb);
    }

    public bool IsInterstitialReady()
    {
        return TJHeyzap.Instance.IsInterstitialReady();
    }

    public void ShowInterstitial(CallbackInfo cb)
    {
        TJHeyzap.Instance.ShowInterstitial(cb);
    }

    public void AuthorizePlatform(Platform platform, Action<string, int, Dictionary<string, string>> callBack)
    {
        // Forwarded to TJUmengShare with no platform check, so it reaches that singleton on any
        // platform it is called from.
        TJUmengShare.Instance.AuthorizePlatform(platform, callBack);
    }

    public void DeleteAuthorizePlatform(Platform platform, Action<string, int, Dictionary<string, string>> callBack)
    {
        TJUmengShare.Instance.DeleteAuthorizePlatform(platform, callBack);
    }

    public bool IsAuthorized(Platform platform)
    {
        return TJUmengShare.Instance.IsAuthorized(platform);
    }

    public void RemoveLocalNotification()
    {
        // The local notification wrappers also forward without checking the platform.
        LocalPush.Instance.CancelLocalNotification();
    }

    public void AddLocalNotification(int notifyTime, string message)
    {
        LocalPush.Instance.RegisterLocalNotification(notifyTime, message);
    }

    private void InitPay()
    {
        // Always creates a PayBase, so once Init reaches this step hasPay is true on Android; the
        // overload taking a callback further down is the separate iOS ApplePay init.
        pay = new PayBase();
	}

    protected void AnalyzeEvent(string event_name, Dictionary<string, string> dict = null)
    {
        // The event is always logged first. On Android it is sent to analyze, which is skipped
        // while analyze is null; on iOS it goes to the LANLANIA TJAnalyze singleton, and other
        // platforms only log. dict may be null.
        TJLog("统计事件:" + event_name);
		if (Application.platform == RuntimePlatform.Android)
        {
			if (null == this.analyze)
			{
				return;
			}
            this.analyze.Events(event_name, dict);
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            BelviNia.LANLANIA.TJAnalyze.Instance.Events(event_name, dict);
        }
    }

    protected void AnalyzeEventBegin(string event_name)
    {
        // Begin and end events follow the same platform split as AnalyzeEvent.
        TJLog("统计事件开始:" + event_name);
		if (Application.platform == RuntimePlatform.Android)
        {
			if (null == this.analyze)
			{
				return;
			}
            this.analyze.EventsBegin(event_name);
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            BelviNia.LANLANIA.TJAnalyze.Instance.EventsBegin(event_name);
        }
    }

    protected void AnalyzeEventEnd(string event_name)
    {
        TJLog("统计事件结束:" + event_name);
		if (Application.platform == RuntimePlatform.Android)
        {
			if (null == this.analyze)
			{
				return;
			}
            this.analyze.EventsEnd(event_name);
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            BelviNia.LANLANIA.TJAnalyze.Instance.EventsEnd(event_name);
        }
    }

    protected void AnalyzeStartLevel(string level)
    {
        // Level tracking is sent only on Android; on iOS and in the editor these level helpers
        // only log.
        TJLog("关卡开始:" + level);
		if (Application.platform == RuntimePlatform.Android)
        {
			if (null == this.analyze)
			{
				return;
			}
            this.analyze.AnalyzeStartLevel(level);
        }
    }

    protected void AnalyzeFinishLevel(string level)
    {
        TJLog("关卡成功:" + level);
		if (Application.platform == RuntimePlatform.Android)
        {
			if (null == this.analyze)
			{
				return;
			}
            this.analyze.AnalyzeFinishLevel(level);
        }
    }

    protected void AnalyzeFailLevel(string level)
    {
        TJLog("关卡失败:" + level);
		if (Application.platform == RuntimePlatform.Android)
        {
			if (null == this.analyze)
			{
				return;
			}
            this.analyze.AnalyzeFailLevel(level);
        }
    }

    protected void AnalyzePay(string price, string productDes, string productAmount = null)
    {
        // Unlike the event helpers, the pay, economy and quest helpers do not check the platform
        // and only need analyze to be set.
        TJLog("支付统计");
		if (null == this.analyze)
		{
			return;
		}
        this.analyze.Pay(price, productDes, productAmount);
    }

    protected void AnalyzeEconomy(string itemName, string itemAmount, string itemTotalPrice)
    {
        TJLog("游戏货币交易");
		if (null == this.analyze)
		{
			return;
		}
        this.analyze.Economy(itemName, itemAmount, itemTotalPrice);
    }

    protected void AnalyzeQuest(string questId, string questStatu, string questType)
    {

        TJLog("统计玩家任务、关卡数据");
		if (null == this.analyze)
		{
			return;
		}
        this.analyze.Quest(questId, questStatu, questType);
    }

    /// <summary>
    /// 广告内部回调
    /// </summary>
    /// <param name="result"></param>

    protected void OnADCallBack (string result)
    {	
		// Routes a native ad callback string to the SDK that handled that kind of ad, matched by
		// substring of result. Non-Android platforms ignore callbacks, and with a single SDK every
		// callback goes to index 0 regardless of kind.
		if (Application.platform == RuntimePlatform.Android)
        {
			TJLog("广告回调:" + result);
			if (adsList.Count == 1)
			{
                adsList[0].OnADCallBack(result);
			}
			else if (adsList.Count >= 2)
			{
                try
                {
                    // Order matters: IncentInsert is tested before Insert and before Incent
                    // because both shorter words are substrings of it. For example, a result such
                    // as "IncentInsertClose" would otherwise be sent to the Insert SDK.
                    if (result.Contains("Banner"))
                        adsList[curBannerIndex].OnADCallBack(result);
                    else if (result.Contains("IncentInsert"))
                        adsList[curIncentInsertIndex].OnADCallBack(result);
                    else if (result.Contains("Insert"))
                        adsList[curInsertIndex].OnADCallBack(result);
                    else if(result.Contains("Incent") || result.Contains("Splash"))
                        adsList[result.Contains("Splash") ? curSplashIndex : curIncentIndex].OnADCallBack(result);
                    else if (result.Contains("Video"))
                        adsList[curVideoIndex].OnADCallBack(result);
                    else if (result.Contains("Native"))
                        adsList[curNativeIndex].OnADCallBack(result);
                    else if (result.Contains("Awake"))
                        adsList.Find(item => item is GdtAds).OnADCallBack(result);
                }
                catch (Exception e)
                {
                    // A cur index still at -1 throws ArgumentOutOfRangeException, and Find
                    // returning null throws NullReferenceException; the catch logs either one
                    // instead of letting it propagate.
                    TJLogError(e.Message);
                }

			}
		}
    }

    // 是国际化渠道唤醒复用接口
    protected void OnADReciever(string param)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            // Expects "platform=result". The text before the first '=' is matched as a substring
            // of each SDK's full type name, and the first match receives the text after it, up to
            // any second '='. Example: "Gdt=BannerShow" goes to the first entry whose type name
            // contains "Gdt". A param without '=' throws at index 1.
            string platform = param.Split('=')[0];
            string result = param.Split('=')[1];
            TJLog("广告回调 platform: " + platform + ", result: " + result);
            int index = adsList.FindIndex(item => item.GetType().ToString().Contains(platform));
            if (index != -1)
            {
                try
                {
                    adsList[index].OnADCallBack(result);                    
                }
                catch (Exception e)
                {
                    TJLogError(e.Message);
                }
            }
        }
    }

    //用于处理Android发过来的日志信息等其他信息
    protected void OnRecieveLog(string logStr)
    {
        //搜索 Tjap
        int index = adsList.FindIndex(item => item.GetType().ToString() == typeof(TjapAds).ToString());
        //Tjap初始化状态
        if (logStr.Contains("initSuccess"))
        {
            // The init status arrives inside a log string. The target is the first adsList entry
            // whose runtime type name equals TjapAds exactly, and a missing entry makes both
            // branches do nothing.
            if (index >= 0)   adsList[index].InitSuccess();
        }
        else if (logStr.Contains("initFail"))
        {
            if (index >= 0)  adsList[index].InitFail();
        }
    }


    // 展示 原生
    protected void ShowNative(Action<bool> act = null)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            TJLog("展示 原生 广告");
            
            // Every GdtAds in adsList gets ShowNative, so curNativeIndex ends on the last one, and
            // that is the one CloseNative closes. With no GdtAds, act is never called.
            for (int i = 0; i < adsList.Count; i++)
            {
                if (adsList[i] is GdtAds)
                {
                    curNativeIndex = i;
                    adsList[i].ShowNative(act);
                }
            }
        }
    }
    

    protected void CloseNative()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            TJLog("关闭 原生 广告");
            
            // A value of -1 means ShowNative never found a GdtAds, so there is nothing to close.
            if (curNativeIndex >= 0)
            {
                adsList[curNativeIndex].CloseNative();
            }
        }
    }


    //判断横幅广告是否准备好
    protected bool IsBannerReady()
    {
        // The editor returns false, and Android rebuilds bannerReadyList. Every other platform,
        // iOS included, returns true without asking any SDK. Example: three SDKs with 0 and 2
        // ready give bannerReadyList [0, 2] and true.
        TJLog("判断 横幅 广告状态");
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
        {
            return false;
        }
		//Android平台下，广告判断后添加索引到bannerReadyList中
        if (Application.platform == RuntimePlatform.Android)
        {
			//有一个可用广告
            if (adsList.Count == 1)
            {
                bool isReady = adsList[0].IsBannerReady();
                if (isReady)
                {
                    bannerReadyList.Clear();
                    bannerReadyList.Add(0);
                }
                return isReady;
            }
			//有多个可用广告
            else if (adsList.Count >= 2)
            {
                // Cleared before the loop so an SDK that stopped being ready drops out; ShowBanner
                // relies on this fresh list.
                bannerReadyList.Clear();
                for (int index = 0; index < adsList.Count; index++)
                {
                    if (adsList[index].IsBannerReady())
                    {
                        bannerReadyList.Add(index);
                    }
                }
                return bannerReadyList.Count > 0;
            }
			else
				return false;
		}
		else
		{
			return true;
		}
    }
    //显示横幅广告
    protected void ShowBanner(Action<bool> act = null,CallbackInfo cb = null)
    {
		// In the editor nothing happens and act is never called.
		if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
		{

		}
		else if (Application.platform == RuntimePlatform.Android)
        {
            if (IsBannerReady())
			{
				// The single-ready case shows directly and leaves turnBannerIndex unchanged.
				if (bannerReadyList.Count == 1)
				{
					curBannerIndex = bannerReadyList[0];
					adsList[curBannerIndex].ShowBanner(act);
				}
				if (bannerReadyList.Count >= 2)
				{
					//没有后台竞价模式则随机转换
					if (adLocation == null || !adLocation.GetAdExtraDic().ContainsKey(AdLocation.AdType.banner))
                    {
						//轮询点增加
                        if (turnBannerIndex == -1)
                        {
							//turnBannerIndex 为-1，则随机轮询点
                            turnBannerIndex = UnityEngine.Random.Range(0, bannerReadyList.Count);
                        }
                        else
                        {
							//轮询点增加
                            turnBannerIndex++;
                            // The wrap also covers a ready list that shrank since the last show: a
                            // turn of 2 moving to 3 with only two ready SDKs becomes 0.
                            if (turnBannerIndex >= bannerReadyList.Count)
                            {
                                turnBannerIndex = 0;
                            }
                        }
                        // 找到另一个可用广告，进行关闭操作
                        if (curBannerIndex != -1 && bannerReadyList[turnBannerIndex] != curBannerIndex)
                        {
                            // Only the banner path closes the previous SDK before switching, so
                            // the earlier SDK's banner comes down when a different SDK takes over;
                            // the same SDK picked again is not closed.
                            adsList[curBannerIndex].CloseBanner();
                        }
						//当前ad平台
                        curBannerIndex = bannerReadyList[turnBannerIndex];
                    }
                    else
                    {
						//关闭当前操作
						if (curBannerIndex != -1)
						{
							adsList[curBannerIndex].CloseBanner();
						}
						
						//显示的概率，如果超出比率，则取另外一个可用平台的广告
						float showRate = float.Parse(adLocation.GetAdExtraDic()[AdLocation.AdType.banner].ToString(), CultureInfo.InvariantCulture);
						float random = UnityEngine.Random.Range(0, 1f);
						
						//当前可用ad平台的索引
						int gdtIndex=adsList.FindIndex(item => item.GetType().ToString() == typeof(GdtAds).ToString());
						int yixinIndex=adsList.FindIndex(item => item.GetType().ToString() == typeof(YixinAds).ToString());
						// curIndex is the larger of the two adsList positions, or -1 when neither
						// type is present. The branches below use adsList positions 0 and 1
						// directly, not bannerReadyList. Example: GdtAds at 0 and YixinAds at 1
						// give curIndex 1; then a random of 0.3 under a rate of 0.7 picks 0, and a
						// random of 0.9 picks 1.
						int curIndex=Mathf.Max(gdtIndex,yixinIndex);
						
						//控制显示比率
						if (random <= showRate)
						{
							//比率在0~0.so，则点亮当前可用的平台，这是在做逻辑备份，对于一个平台报错的时候，如果当前两个平台可以，则会随机显示，
							//有限显示random的值小于showRate的比率的平台，这样最大程度上保证了其中一个平台显示
							//这里只对GDT、Yixin作出了比率调整
							if (curIndex == -1 || curIndex == 1)
							{
								// When curIndex is 2 or more and random falls within the rate,
								// neither branch matches and curBannerIndex keeps whatever it held
								// before.
								curBannerIndex=0;
							}
							else if (curIndex == 0)
							{
								curBannerIndex=1;
							}
						}
						else
						{
							//比率超出则取另外一个adlist平台
							curBannerIndex = curIndex == -1 ? 1 : curIndex;
						}
					}
                    // Runs after either selection mode, so both modes end in a single show call on
                    // the chosen index.
                    adsList[curBannerIndex].ShowBanner(act);
                }
            }
            else
            {
                // act receives false at once so a waiting caller still gets a result; setting act
                // to null only drops this method's own reference.
                TJLogError("无可用横幅");
                // 立刻回调状态
                if (act != null)
                {
                    act(false);
                    act = null;
                }
            }
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // iOS ignores act and reports through cb instead.
            ShowIOSBanner(cb);
        }
    }
    //关闭横幅广告
    protected void CloseBanner()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
			// With one SDK, index 0 is closed even if no banner was shown. With several, only the
			// SDK recorded by the last ShowBanner is closed, and -1 skips the call.
			if (adsList.Count == 1)
			{
				adsList[0].CloseBanner();
			}
			else if (adsList.Count >= 2)
			{
                if (curBannerIndex >= 0)
                {
                    adsList[curBannerIndex].CloseBanner();
                }
			}
		}
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            HideBanner();
        }
    }

    // 展示 唤醒 广告
    protected void ShowAwake(Action<bool> act = null)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
			TJLog("展示 唤醒 广告");
            // Every GdtAds receives the same act, so several SDKs of that type could each report
            // through it.
            for (int i = 0; i < adsList.Count; i++)
            {
                if (adsList[i] is GdtAds)
                {
                    adsList[i].ShowAwake(act);
                }
                
            }
        }
    }
    
    // 移除广告
    protected void RemoveAd()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
			TJLog("移除广告");
            // Unlike ShowAwake, this stops after the first GdtAds.
            for (int i = 0; i < adsList.Count; i++)
            {
                if (adsList[i] is GdtAds)
                {
                    adsList[i].RemoveAd();
                    break;
                }
                
            }
        }
    }


    //判断插屏广告是否准备好
    protected bool IsInsertReady()
    {
        // Same rebuild pattern as IsBannerReady but for insertReadyList. iOS asks TJHeyzap for
        // interstitial readiness, and other platforms return false rather than true.
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
        {
            return false;

        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            if (adsList.Count == 1)
            {
                bool isReady = adsList[0].IsInsertReady();
                if (isReady)
                {
                    insertReadyList.Clear();
                    insertReadyList.Add(0);
                }
                return isReady;
            }
            else if (adsList.Count >= 2)
            {
                insertReadyList.Clear();
                for (int index = 0; index < adsList.Count; index++)
                {
                    if (adsList[index].IsInsertReady())
                    {
                        insertReadyList.Add(index);
                    }
                }
                return insertReadyList.Count > 0;
            }
            else
                return false;
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return IsInterstitialReady();
        }
        return false;
    }

    //判断incentinsert广告类型
    protected bool IsIncentInsertReady()
	{
        // On iOS this reports interstitial readiness, which matches ShowIncentInsert's iOS path
        // showing an interstitial.
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
        {
            return false;

        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            if (adsList.Count == 1)
            {
				bool isReady = adsList[0].IsIncentInsertReady();
				if (isReady)
                {
                    incentInsertReadyList.Clear();
					incentInsertReadyList.Add(0);
                }
                return isReady;
            }
            else if (adsList.Count >= 2)
            {
                incentInsertReadyList.Clear();
				for (int index = 0; index < adsList.Count; index++)
                {
					if (adsList[index].IsIncentInsertReady())
                    {
						incentInsertReadyList.Add(index);
                    }
                }
				return incentInsertReadyList.Count > 0;
            }
            else
                return false;
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return IsInterstitialReady();
        }
        return false;
	}
    
    
    
    //判断是否插屏广告准备好
    protected bool IsInsertReady(Type type)
    {
        // Compares full type names, so only an SDK of exactly that runtime type matches, not a
        // subclass; insertReadyList is left untouched.
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
        {
			return false;
		}
		else if (Application.platform == RuntimePlatform.Android)
        {
            // 寻找对应广告
            int index = adsList.FindIndex(item => item.GetType().ToString() == type.ToString());
            // 有可用广告
            if (index >= 0)
            {
                return adsList[index].IsInsertReady();
            }
            return false;
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return IsInterstitialReady();
        }
        return false;

	}

    
    //弹出插屏广告
    protected void ShowInsert(Action<bool> act = null,CallbackInfo cb = null)
    {
        // Unlike ShowBanner, switching to another SDK does not close anything first, and the rate
        // is read from the inters key.
        if (Application.platform == RuntimePlatform.Android)
        {
            if (IsInsertReady())
            {
                if (insertReadyList.Count == 1)
                {
                    curInsertIndex = insertReadyList[0];
                    adsList[curInsertIndex].ShowInsert(act);
                }
                else if (insertReadyList.Count >= 2)
                {
					//没有后台竞价模式则随机转换
					if (adLocation == null || !adLocation.GetAdExtraDic().ContainsKey(AdLocation.AdType.inters))
                    {
                        if (turnInsertIndex == -1)
                        {
                            turnInsertIndex = UnityEngine.Random.Range(0, insertReadyList.Count);
                        }
                        else
                        {
                            turnInsertIndex++;
                            if (turnInsertIndex >= insertReadyList.Count)
                            {
                                turnInsertIndex = 0;
                            }
                        }
                        curInsertIndex = insertReadyList[turnInsertIndex];
                    }
                    else
                    {
						//显示的概率，如果超出比率，则取另外一个可用平台的广告
						float showRate = float.Parse(adLocation.GetAdExtraDic()[AdLocation.AdType.inters].ToString(), CultureInfo.InvariantCulture);
						float random = UnityEngine.Random.Range(0, 1f);
						
						//当前可用ad平台的索引
						int gdtIndex=adsList.FindIndex(item => item.GetType().ToString() == typeof(GdtAds).ToString());
						int yixinIndex=adsList.FindIndex(item => item.GetType().ToString() == typeof(YixinAds).ToString());
						int curIndex=Mathf.Max(gdtIndex,yixinIndex);
						
						//控制显示比率
						if (random <= showRate)
						{
							//比率在0~0.so，则点亮当前可用的平台，这是在做逻辑备份，对于一个平台报错的时候，如果当前两个平台可以，则会随机显示，
							//有限显示random的值小于showRate的比率的平台，这样最大程度上保证了其中一个平台显示
							//这里只对GDT、Yixin作出了比率调整
							if (curIndex == -1 || curIndex == 1)
							{
								curInsertIndex=0;
							}
							else if (curIndex == 0)
							{
								curInsertIndex=1;
							}
						}
						else
						{
							//比率超出则取另外一个adlist平台
							curInsertIndex = curIndex == -1 ? 1 : curIndex;
						}
                    }
                    adsList[curInsertIndex].ShowInsert(act);
                }
            }
            else
            {
                TJLogError("无可用插屏");
                // 立刻回调状态
                if (act != null)
                {
                    act(false);
                    act = null;
                }
            }
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            ShowInterstitial(cb);
        }

	}

    //弹出incentinsert原生插屏广告
	protected void ShowIncentInsert(Action<bool> act = null,CallbackInfo cb = null)
	{
        if (Application.platform == RuntimePlatform.Android)
        {
			if (IsIncentInsertReady())
			{
				if (incentInsertReadyList.Count == 1)
				{
					// The selection below mirrors ShowInsert step for step but uses its own turn
					// and cur indices.
					curIncentInsertIndex = incentInsertReadyList[0];
					adsList[curIncentInsertIndex].ShowIncentInsert(act);
				}
				else if (incentInsertReadyList.Count >= 2)
				{
					//没有后台竞价模式则随机转换
					if (adLocation == null || !adLocation.GetAdExtraDic().ContainsKey(AdLocation.AdType.inters))
					{
						if (turnIncentInsertIndex == -1)
						{
							turnIncentInsertIndex = UnityEngine.Random.Range(0, incentInsertReadyList.Count);
						}
						else
						{
							turnIncentInsertIndex++;
							if (turnIncentInsertIndex >= incentInsertReadyList.Count)
							{
								turnIncentInsertIndex = 0;
							}
						}
						curIncentInsertIndex = incentInsertReadyList[turnIncentInsertIndex];
					}
					else
					{
                        //显示的概率，如果超出比率，则取另外一个可用平台的广告
						float showRate = float.Parse(adLocation.GetAdExtraDic()[AdLocation.AdType.inters].ToString(), CultureInfo.InvariantCulture);
						float random = UnityEngine.Random.Range(0, 1f);
						
						//当前可用ad平台的索引
						int gdtIndex=adsList.FindIndex(item => item.GetType().ToString() == typeof(GdtAds).ToString());
						int yixinIndex=adsList.FindIndex(item => item.GetType().ToString() == typeof(YixinAds).ToString());
						int curIndex=Mathf.Max(gdtIndex,yixinIndex);
						
						//控制显示比率
						if (random <= showRate)
						{
							//比率在0~0.so，则点亮当前可用的平台，这是在做逻辑备份，对于一个平台报错的时候，如果当前两个平台可以，则会随机显示，
							//有限显示random的值小于showRate的比率的平台，这样最大程度上保证了其中一个平台显示
							//这里只对GDT、Yixin作出了比率调整
							if (curIndex == -1 || curIndex == 1)
							{
								curIncentInsertIndex=0;
							}
							else if (curIndex == 0)
							{
								curIncentInsertIndex=1;
							}
						}
						else
						{
							//比率超出则取另外一个adlist平台
							curIncentInsertIndex = curIndex == -1 ? 1 : curIndex;
						}
					}
					adsList[curIncentInsertIndex].ShowIncentInsert(act);
				}
			}
			else
            {
                // 立刻回调状态
                if (act != null)
                {
                    act(false);
                    act = null;
                }
                TJLogError("无可用插屏");
            }
		}
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            ShowInterstitial(cb);
        }

	}

    //弹出指定平台的插屏广告
    protected void ShowInsert(Type type, Action<bool> act = null, CallbackInfo cb = null)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (IsInsertReady(type))
            {
                // Repeats the lookup from IsInsertReady(type), so the insert ready list and turn
                // index play no part here.
                curInsertIndex = adsList.FindIndex(item => item.GetType().ToString() == type.ToString());
                adsList[curInsertIndex].ShowInsert(act);
            }
            else
            {
                // 立刻回调状态
                if (act != null)
                {
                    act(false);
                    act = null;
                }
                TJLogError("无可用插屏");
            }
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            ShowInterstitial(cb);
        }
    }
    
    

   //判断是否激励视频广告准备好
	protected bool IsIncentReady()
	{
        // Same rebuild pattern for incentReadyList; iOS reports incentivized readiness from
        // TJHeyzap.
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
        {
			return false;
		}
		else if (Application.platform == RuntimePlatform.Android)
        {
			if (adsList.Count == 1)
            {
				bool isReady = adsList[0].IsIncentReady();
				if (isReady)
                {
                    incentReadyList.Clear();
					incentReadyList.Add(0);
                }
                return isReady;

            }
			else if (adsList.Count >= 2)
            {
                incentReadyList.Clear();
				for (int index = 0; index < adsList.Count; index++)
                {
					if (adsList[index].IsIncentReady())
                    {
						incentReadyList.Add(index);
                    }
                }
				return incentReadyList.Count > 0;
            }
            else
                return false;
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return IsIncentivizedReady();
        }
        return false;
	}
    

    //弹出激励视频广告
	protected void ShowIncent(Action<bool> act = null, CallbackInfo cb = null)
	{
        if (Application.platform == RuntimePlatform.Android)
        {
			if (IsIncentReady())
			{
				if (incentReadyList.Count == 1)
				{
					curIncentIndex = incentReadyList[0];
					adsList[curIncentIndex].ShowIncent(act);						
				}
				else if (incentReadyList.Count >= 2)
				{					
					// 获取联网模式,判断后台广告策略模式
					//没有后台竞价模式则随机转换
					if (adLocation == null || !adLocation.GetAdExtraDic().ContainsKey(AdLocation.AdType.splash))
					{
						if (turnIncentIndex == -1)
						{
							turnIncentIndex = UnityEngine.Random.Range(0, incentReadyList.Count);
						}
						else
						{
							turnIncentIndex++;
							if (turnIncentIndex >= incentReadyList.Count)
							{
								turnIncentIndex = 0;
							}
						}
						curIncentIndex = incentReadyList[turnIncentIndex];
					}
					else
					{
						//显示的概率，如果超出比率，则取另外一个可用平台的广告
						float showRate = float.Parse(adLocation.GetAdExtraDic()[AdLocation.AdType.splash].ToString(), CultureInfo.InvariantCulture);
						float random = UnityEngine.Random.Range(0, 1f);
						
						//当前可用ad平台的索引
						int gdtIndex=adsList.FindIndex(item => item.GetType().ToString() == typeof(GdtAds).ToString());
						int yixinIndex=adsList.FindIndex(item => item.GetType().ToString() == typeof(YixinAds).ToString());
						int curIndex=Mathf.Max(gdtIndex,yixinIndex);
						
						//控制显示比率
						if (random <= showRate)
						{
							//比率在0~0.so，则点亮当前可用的平台，这是在做逻辑备份，对于一个平台报错的时候，如果当前两个平台可以，则会随机显示，
							//有限显示random的值小于showRate的比率的平台，这样最大程度上保证了其中一个平台显示
							//这里只对GDT、Yixin作出了比率调整
							if (curIndex == -1 || curIndex == 1)
							{
								curIncentIndex=0;
							}
							else if (curIndex == 0)
							{
								curIncentIndex=1;
							}
						}
						else
						{
							//比率超出则取另外一个adlist平台
							curIncentIndex = curIndex == -1 ? 1 : curIndex;
						}

					}
					adsList[curIncentIndex].ShowIncent(act);
				}
            }
            else
            {               
                TJLogError("无可用激励视频");

                // Fallback chain: with no incentive ad, try splash, then insert. act is handed on
                // so the fallback's SDK reports the result, and act is only called directly with
                // false when every kind is unavailable.
                if (IsSplashReady())
                {
                    ShowSplash(act);
                }
                else if (IsInsertReady())
                {
                    ShowInsert(act);
                }
                //都无可用广告，立刻回调
                else if (act != null)
                {
                    act(false);
                    act = null;
					
                }
            }
		}
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            ShowIncentivized(cb);
        }
	}
    
    //判断是否开屏广告准备好
	protected bool IsSplashReady()
	{
        // On iOS this returns incentivized readiness, which matches ShowSplash's iOS path showing
        // an incentivized ad.
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
        {
			return false;
		}
		else if (Application.platform == RuntimePlatform.Android)
        {
			if (adsList.Count == 1)
            {
				bool isReady = adsList[0].IsSplashReady();
				if (isReady)
                {
                    splashReadyList.Clear();
					splashReadyList.Add(0);
                }
                return isReady;
			}
			else if (adsList.Count >= 2)
            {
                splashReadyList.Clear();
				for (int index = 0; index < adsList.Count; index++)
                {
					if (adsList[index].IsSplashReady())
                    {
						splashReadyList.Add(index);
                    }
                }
				return splashReadyList.Count > 0;
            }
            else
                return false;
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return IsIncentivizedReady();
        }
        return false;
	}

    //弹出开屏广告
	protected void ShowSplash(Action<bool> act = null,CallbackInfo cb = null)
	{
        if (Application.platform == RuntimePlatform.Android)
        {
			if (IsSplashReady())
			{
				if (splashReadyList.Count == 1)
				{
					curSplashIndex = splashReadyList[0];
					adsList[curSplashIndex].ShowSplash(act);	
				}
				else if (splashReadyList.Count >= 2)
				{					
					// 获取联网模式,判断后台广告策略模式
					//没有后台竞价模式则随机转换
					if (adLocation == null || !adLocation.GetAdExtraDic().ContainsKey(AdLocation.AdType.splash))
					{
						if (turnSplashIndex == -1)
						{
							turnSplashIndex = UnityEngine.Random.Range(0, splashReadyList.Count);
						}
						else
						{
							turnSplashIndex++;
							if (turnSplashIndex >= splashReadyList.Count)
							{
								turnSplashIndex = 0;
							}
						}
						curSplashIndex = splashReadyList[turnSplashIndex];
						
						
					}
					else
					{
						//显示的概率，如果超出比率，则取另外一个可用平台的广告
						float showRate = float.Parse(adLocation.GetAdExtraDic()[AdLocation.AdType.splash].ToString(), CultureInfo.InvariantCulture);
						float random = UnityEngine.Random.Range(0, 1f);
						
						//当前可用ad平台的索引
						int gdtIndex=adsList.FindIndex(item => item.GetType().ToString() == typeof(GdtAds).ToString());
						int yixinIndex=adsList.FindIndex(item => item.GetType().ToString() == typeof(YixinAds).ToString());
						int curIndex=Mathf.Max(gdtIndex,yixinIndex);
						
						//控制显示比率
						if (random <= showRate)
						{
							//比率在0~0.so，则点亮当前可用的平台，这是在做逻辑备份，对于一个平台报错的时候，如果当前两个平台可以，则会随机显示，
							//有限显示random的值小于showRate的比率的平台，这样最大程度上保证了其中一个平台显示
							//这里只对GDT、Yixin作出了比率调整
							if (curIndex == -1 || curIndex == 1)
							{
								curSplashIndex=0;
							}
							else if (curIndex == 0)
							{
								curSplashIndex=1;
							}
						}
						else
						{
							//比率超出则取另外一个adlist平台
							curSplashIndex = curIndex == -1 ? 1 : curIndex;
						}
					}
                    adsList[curSplashIndex].ShowSplash(act);
                }
            }
            else
            {
                TJLogError("无可用开屏");
                // Splash falls back only to insert; act is passed through, or called with false
                // when insert is also not ready.
                if (IsInsertReady())
                {
                    ShowInsert(act);
                }
                //都无可用广告，立刻回调
                else if (act != null)
                {
                    act(false);
                    act = null;

                }

            }
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            ShowIncentivized(cb);
        }

	}


    // 支付接口，统一iOS\Android接口
    protected void Pay(string moneyAmount, string productName, string productDesc, Action<bool> payCallBack = null, 
        string goodID = null, Action<string, bool> callBack = null)
    {

		// Android uses amount, name, description and payCallBack, while iOS uses only goodID and
		// callBack, so callers must supply the set for each platform. Other platforms do nothing.
		if (Application.platform == RuntimePlatform.Android)
        {
            PayAndroid(moneyAmount, productName, productDesc, payCallBack);
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            PayIOS(goodID, callBack);
        }
    }

    // iOS平台支付初始化
    protected void InitPay(Action<string, bool> callBack)
    {
        // Overloads the parameterless InitPay that Init calls; only iOS initializes ApplePay here.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            ApplePay.Instance.Init(callBack);
        }
    }

    // Android平台支付
    protected void PayAndroid(string moneyAmount, string productName, string productDesc, Action<bool> payCallBack)
    {
        TJLog("Android 支付金额:" + moneyAmount + ",商品名称:" + productName + ",商品描述:" + productDesc);
        // pay is null when the Android init never reached InitPay; then the call only logs and
        // payCallBack is never invoked.
        if (pay != null)
        {
            pay.Pay(moneyAmount, productName, productDesc, payCallBack);
        }
        else
        {
            TJLog("支付未初始化");
        }
    }

    /// <summary>
    /// 获取当前广告地址状态
    /// </summary>
    /// <returns></returns>
    protected AdLocation.AdLocState GetAdLocState()
    {
        // Returning UnUse when adLocation is missing lets callers handle a missing location config
        // the same as an unused one.
        if (adLocation != null)
        {
            return adLocation.GetAdLocState();
        }
        else
        {
            return AdLocation.AdLocState.UnUse;
        }
    }


    /// <summary>
    /// 外部设置location回调内容,从而可以避免一些相关行为产生
    /// </summary>
    /// <param name="act"></param>
    protected void SetAdLocCallBack(AdLocation.ConfigType configType, Action<string> act)
    {
        // Does nothing while adLocation is null, so a callback set before adLocation exists is
        // dropped.
        if (adLocation != null)
        {
            adLocation.SetCallBack(configType, act);
        }
    }

    /// <summary>
    /// 广告地域回调
    /// </summary>
    /// <param name="result"></param>
    protected void OnADLocCallBack(string result)
    {
        // The result is discarded when no adLocation exists.
        if (adLocation != null)
        {
            adLocation.OnADLocCallBack(result);
        }
    }



    // 当在Android平台关闭应用时，调用此函数退出游戏
    protected void QuitGame()
    {
        TJLog("准备退出游戏");
        // On Android, exit goes through pay.OnExitGame when a pay object exists and otherwise
        // through TJTools. Elsewhere Application.Quit is called, which Unity ignores in the
        // editor.
        if (Application.platform == RuntimePlatform.Android)
        {
            if (pay != null)
            {
                pay.OnExitGame();
            }
            else
            {
                TJTools.Instance.QuitGame();
            }
        }
        else
        {
            Application.Quit();
        }
    }
    

    public void RestartGame()
    {
		TJLog("重启游戏");
		// Only Android restarts; other platforms just log.
		if (Application.platform == RuntimePlatform.Android)
        {
            TJTools.Instance.RestartApp();
        }
    }

    protected void OnDestroy()
    {
        // Unity calls this when the component's GameObject is destroyed, including at application
        // quit for the DontDestroyOnLoad instance, which is when analytics gets its quit call.
        TJLog("终结游戏");
        // 退出统计
        if (analyze != null)
        {
            analyze.QuitGame();
        }
    }


    protected void Share(string title, string content, string imagePath, string url,
        Action<bool> shareCallBack = null, Action closeCallBack = null)
    {
        // The editor only logs. Android calls share directly and never uses closeCallBack. iOS
        // opens the share panel with the arguments in content, imagePath, title, url order.
        if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
        {
            Debug.Log(string.Format("LORVOTEC Share title : {0} , content : {1}, imagePath : {2}, url : {3}", title, content, imagePath, url));
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            share.Share(title, content, imagePath, url, shareCallBack);
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            TJUmengShare.Instance.ShowSharePanel(content,imagePath, title, url, shareCallBack, closeCallBack);
        }

    }

    protected void Share(string title, string content, string imagePath, string url, bool isSame,
        Action<bool> act = null)
    {
        // isSame only reaches the Android share; iOS ignores it and passes no close callback.
        if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
        {
            Debug.Log(string.Format("LORVOTEC Share title : {0} , content : {1}, imagePath : {2}, url : {3}", title, content, imagePath, url));
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            share.Share(title, content, imagePath, url, isSame, act);
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            TJUmengShare.Instance.ShowSharePanel(content,imagePath,title,url, act, null);
        }
    }
    
	protected void Share(Platform platform, string title, string content, string imagePath, string url,
        Action<bool> act = null)
    {
        // Shares straight to one platform; iOS uses DirectShare rather than the panel.
        if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
        {
            Debug.Log(string.Format("LORVOTEC Share platform : {0}, title : {1} , content : {2}, imagePath : {3}, url : {4}",
				platform.ToString(), title, content, imagePath, url));
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            share.Share(platform,title, content, imagePath, url, act);
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            TJUmengShare.Instance.DirectShare(platform, content, imagePath, title, url, act);
        }
    }
    
    protected void SetShare(Platform platform, string title, string content, string imagePath, string url)
    {
        // Only Android stores the preset share content; iOS and the editor just log.
        if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
        {
            Debug.Log(string.Format("LORVOTEC SetShare platform : {0}, title : {1} , content : {2}, imagePath : {3}, url : {4}",
				platform.ToString(), title, content, imagePath, url));
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            share.SetShare(platform, title, content, imagePath, url);
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            //ios function is null
            Debug.Log("iOS Fuction is null");
        }
    }

    
    void Update()
    {
        //检测5指触碰
        if (Input.touchCount == 5)
        {
            //记录坐标
            if (Input.GetTouch(0).phase == TouchPhase.Began || Input.GetTouch(1).phase == TouchPhase.Began 
                || Input.GetTouch(2).phase == TouchPhase.Began || Input.GetTouch(3).phase == TouchPhase.Began 
                || Input.GetTouch(4).phase == TouchPhase.Began)
            {
                // When any touch begins, all five start positions are overwritten, so the baseline
                // is the moment the last finger landed.
                for (int i = 0; i < oldPosition.Length; i++)
                {
                    oldPosition[i] = Input.GetTouch(i).position;
                }

            }
            //判断方向
            if (Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetTouch(1).phase == TouchPhase.Ended 
                || Input.GetTouch(2).phase == TouchPhase.Ended || Input.GetTouch(3).phase == TouchPhase.Ended 
                || Input.GetTouch(4).phase == TouchPhase.Ended)
            {
                float[] offY = new float[5];
                for (int i = 0; i < oldPosition.Length; i++)
                {
                    // Touches are paired by index, so this treats GetTouch(i) as the same finger
                    // at start and end. Screen y grows upward, so a downward swipe gives a
                    // negative offset.
                    offY[i] = Input.GetTouch(i).position.y - oldPosition[i].y;
                }
                //如果5指都向下滑动，激活控制台
                if (offY[0] < 0 && offY[1] < 0 && offY[2] < 0 && offY[3] < 0 && offY[4] < 0)
                {
                    // All five offsets must be below zero; one finger moving up or staying still
                    // cancels the gesture.
                    TJConsole.Instance.OpenConsole();
                }
 
            }
        }
    }
}
