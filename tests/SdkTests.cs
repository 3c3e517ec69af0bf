/*
 * Drives the LORVOTEC facade on a chosen platform and checks the Java calls it records and the
 * text it logs. Fresh destroys any previous facade, sets Application.platform, builds a new one
 * through LORVOTEC.Instance and clears the call list, so each test sees only what it triggers.
 * Send delivers device answers as Unity messages to the object named LORVOTEC, and Ready sets the
 * answer a readiness query gets. Android tests compare AndroidJavaObject.calls, whose entries are
 * shaped like class.method(args), by order or membership. iOS and editor tests compare log lines
 * instead.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using BelviNia.Data;
using BelviNia.TJAndroid.Ads;
using BelviNia.TJAndroid.Tools;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;
using Loc = BelviNia.TJAndroid.Ads.AdLocation;

public class SdkTests : World
{
    // A new facade woken on the given platform (Awake picks Init or ReadConfig by platform).
    static LORVOTEC Fresh(RuntimePlatform platform = RuntimePlatform.Android)
    {
        // Destroying the old object first lets Instance create a new facade, and setting the
        // platform before Instance makes the wake-up see it.
        LORVOTEC old = Object.FindObjectOfType<LORVOTEC>();
        if (old != null)
        {
            Object.Destroy(old.gameObject);
        }
        Application.platform = platform;
        LORVOTEC sdk = LORVOTEC.Instance;
        // Startup calls are cleared so assertions see only later calls. B1 builds the facade
        // without Fresh to keep them.
        AndroidJavaObject.calls.Clear();
        return sdk;
    }

    static void Send(string method, string arg)
    {
        // Looks the facade up by object name, so its object must be named LORVOTEC.
        GameObject.Find("LORVOTEC").SendMessage(method, arg);
    }

    static void Ready(string key, bool ready = true)
    {
        // Keys are the Java class and method joined by a dot. Once the answers are cleared, every
        // readiness check reads as not ready.
        AndroidJavaObject.answers[key] = ready;
    }

    static List<string> Calls
    {
        get { return AndroidJavaObject.calls; }
    }

    [Fact]
    public void B1_AndroidStartSetsUpEveryService()
    {
        LORVOTEC sdk = null;
        // Built inline rather than with Fresh so the init calls stay in the list and the startup
        // log is captured.
        string log = Logs(() =>
        {
            Object.Destroy(Object.FindObjectOfType<LORVOTEC>()?.gameObject);
            AndroidJavaObject.calls.Clear();
            sdk = LORVOTEC.Instance;
        });
        Assert.Contains("### 广点通 AppId: YOUR_GDT_APP_ID", log);
        Assert.DoesNotContain("Error: ", log);
        Assert.Contains("com.umeng.analytics.Main.init(YOUR_UMENG_APP_KEY, YOUR_CHANNEL)", Calls);
        Assert.Contains("com.umeng.share.Main.init(YOUR_UMENG_APP_KEY)", Calls);
        Assert.Contains("com.tj.gdt.Main.init(YOUR_GDT_APP_ID)", Calls);
        Assert.Contains("com.aligame.Main.init(YOUR_ALIGAME_APP_ID)", Calls);
        Assert.Contains("com.tj.pay.Main.<init>()", Calls);
        // Unlike B2_RecieveLogSetsTjapInitState, which gives SDKData.TjapAppId a value, this start
        // makes no com.tjap call.
        Assert.DoesNotContain(Calls, c => c.StartsWith("com.tjap.Main"));
        Assert.True(sdk.hasAds && sdk.hasShare && sdk.hasPay && sdk.hasAnalyze);
        // The ad-location state stays UnInit until an OnADLocCallBack answer arrives, as B3 shows.
        Assert.Equal(Loc.AdLocState.UnInit, sdk.GetAdLocState());
    }

    [Fact]
    public void B2_OneReadyProviderShowsInsertAndReportsTheClose()
    {
        LORVOTEC sdk = Fresh();
        Ready("com.aligame.Main.isInsertReady");
        bool? shown = null;
        // Only one provider answers ready, so ShowInsert must pick it and leave the other
        // provider's showInsert uncalled.
        Assert.True(sdk.IsInsertReady());
        sdk.ShowInsert(r => shown = r);
        Assert.Contains("com.aligame.Main.showInsert()", Calls);
        Assert.DoesNotContain("com.tj.gdt.Main.showInsert()", Calls);
        // An AliGameAds answer carries the provider name before '=' and type|event after it.
        // onADClosed completes the insert with true.
        Send("OnADReciever", "AliGameAds=Insert|onADClosed");
        Assert.True(shown);

        // Nothing ready: answered at once.
        AndroidJavaObject.answers.Clear();
        sdk.ShowInsert(r => shown = r);
        Assert.False(shown);
        shown = null;
        // ShowIncentInsert follows the same rule as ShowInsert when nothing is ready.
        sdk.ShowIncentInsert(r => shown = r);
        Assert.False(shown);
    }

    [Fact]
    public void B2_TwoReadyProvidersTakeTurnsUnlessAdLocationSetsARate()
    {
        LORVOTEC sdk = Fresh();
        Ready("com.aligame.Main.isInsertReady");
        Ready("com.tj.gdt.Main.isInsertReady");
        // With both providers ready, two shows alternate, so each provider is shown exactly once
        // whichever one starts.
        sdk.ShowInsert();
        sdk.ShowInsert();
        Assert.Single(Calls, "com.aligame.Main.showInsert()");
        Assert.Single(Calls, "com.tj.gdt.Main.showInsert()");

        // GdtAds is at 0: a rate of 1 always takes the other provider, a rate of 0 GdtAds.
        Send("OnADLocCallBack", "extra:[{\"adType\":\"inters\",\"adRate\":\"1\"}]");
        // The inters entry sets the insert rate. Calls are cleared so only the shows after it
        // count.
        Calls.Clear();
        sdk.ShowInsert();
        sdk.ShowInsert();
        // Both shows go to the other provider, because a set rate replaces the turn-taking.
        Assert.Equal(2, Calls.FindAll(c => c == "com.aligame.Main.showInsert()").Count);
        Send("OnADLocCallBack", "extra:[{\"adType\":\"inters\",\"adRate\":\"0\"}]");
        Calls.Clear();
        sdk.ShowInsert();
        Assert.Contains("com.tj.gdt.Main.showInsert()", Calls);
    }

    [Fact]
    public void B2_NoIncentFallsBackToSplashThenInsert()
    {
        LORVOTEC sdk = Fresh();
        bool? shown = null;
        Ready("com.tj.gdt.Main.isSplashReady");
        Ready("com.aligame.Main.isInsertReady");
        // No incent provider is ready, so a ready splash is tried first. The splash close then
        // answers the incent callback with true.
        sdk.ShowIncent(r => shown = r);
        Assert.Contains("com.tj.gdt.Main.showSplash()", Calls);
        Send("OnADCallBack", "Splash|onADClosed");
        Assert.True(shown);

        Ready("com.tj.gdt.Main.isSplashReady", false);
        // Once the splash is no longer ready, the next fallback is an insert.
        sdk.ShowIncent(r => shown = r);
        Assert.Contains("com.aligame.Main.showInsert()", Calls);

        AndroidJavaObject.answers.Clear();
        shown = null;
        sdk.ShowIncent(r => shown = r);
        // With nothing ready at all, the answer is false at once.
        Assert.False(shown);

        // GdtAds' no-ad: an incent falls back to a ready insert, a splash to a ready incent.
        bool? incent = null;
        Ready("com.tj.gdt.Main.isIncentReady");
        sdk.ShowIncent(r => incent = r);
        Ready("com.aligame.Main.isInsertReady");
        Calls.Clear();
        Send("OnADCallBack", "Incent|onNoAD");
        Assert.Contains("com.aligame.Main.showInsert()", Calls);
        // The callback survives the fallback: the insert's close answers the original incent
        // request.
        Send("OnADReciever", "AliGameAds=Insert|onADClosed");
        Assert.True(incent);
        Ready("com.tj.gdt.Main.isSplashReady");
        Ready("com.tj.gdt.Main.isIncentReady", false);
        sdk.ShowSplash(r => shown = r);
        Ready("com.aligame.Main.isIncentReady");
        Calls.Clear();
        // The splash falls back to the AliGameAds incent, because the GdtAds incent was just
        // marked not ready.
        Send("OnADCallBack", "Splash|onNoAD");
        Assert.Contains("com.aligame.Main.showIncent()", Calls);
    }

    [Fact]
    public void B2_GdtResultsGoToTheProviderThatShowedThatType()
    {
        LORVOTEC sdk = Fresh();
        bool? incent = null, splash = null;
        Ready("com.aligame.Main.isIncentReady");
        // Each type is shown by a different provider. The GdtAds splash result must reach only the
        // splash callback, leaving incent null.
        sdk.ShowIncent(r => incent = r);
        Ready("com.tj.gdt.Main.isSplashReady");
        sdk.ShowSplash(r => splash = r);
        Assert.Contains("com.aligame.Main.showIncent()", Calls);
        Assert.Contains("com.tj.gdt.Main.showSplash()", Calls);

        Send("OnADCallBack", "Splash|onADClosed");
        Assert.True(splash);
        Assert.Null(incent);

        // Banner: GdtAds' not ready, AliGameAds' always is.
        sdk.ShowBanner();
        sdk.CloseBanner();
        Assert.Contains("com.aligame.Main.showBanner()", Calls);
        Assert.Contains("com.aligame.Main.closeBanner()", Calls);

        bool? native = null;
        sdk.ShowNative(r => native = r);
        // Native counts as shown on onADExposure rather than on a close.
        Send("OnADCallBack", "Native|onADExposure");
        Assert.True(native);
        sdk.CloseNative();
        bool? awake = null;
        sdk.ShowAwake(r => awake = r);
        Send("OnADCallBack", "Awake|onADClosed");
        Assert.True(awake);
        sdk.RemoveAd();
        // These four reach GdtAds without any readiness answer being set.
        foreach (string m in new[] { "showNative", "closeNative", "showAwake", "removeAd" })
        {
            Assert.Contains("com.tj.gdt.Main." + m + "()", Calls);
        }

        bool? incentInsert = null;
        Ready("com.tj.gdt.Main.isIncentInsertReady");
        sdk.ShowIncentInsert(r => incentInsert = r);
        Assert.Contains("com.tj.gdt.Main.showIncentInsert()", Calls);
        // IncentInsert completes on onADComplete.
        Send("OnADCallBack", "IncentInsert|onADComplete");
        Assert.True(incentInsert);
    }

    [Fact]
    public void B2_RecieveLogSetsTjapInitState()
    {
        // The id is restored in finally, and Fresh runs again there, so later tests get a facade
        // built with the original value.
        string tjap = SDKData.TjapAppId;
        SDKData.TjapAppId = "TJAP";
        try
        {
            LORVOTEC sdk = Fresh();
            // The initSuccess log message marks the tjap provider as started, so the splash below
            // goes to it.
            string log = Logs(() => Send("OnRecieveLog", "initSuccess"));
            Assert.Contains("[TjapAds] Tjap 初始化成功", log);
            bool? splash = null;
            sdk.ShowSplash(r => splash = r);
            Assert.Contains("com.tjap.Main.showSplash()", Calls);
            Send("OnADCallBack", "Splash|onADClosed");
            Assert.True(splash);
            // initFail logs a line starting with "Error: ".
            log = Logs(() => Send("OnRecieveLog", "initFail"));
            Assert.Contains("Error: [TjapAds] Tjap 初始化失败", log);
        }
        finally
        {
            SDKData.TjapAppId = tjap;
            Fresh();
        }
    }

    [Fact]
    public void B3_AdLocationAnswersReachStateAndCallbacks()
    {
        LORVOTEC sdk = Fresh();
        var got = new List<string>();
        // One callback per ConfigType records the type name and payload, so both the order and the
        // count of answers can be checked.
        foreach (Loc.ConfigType t in Enum.GetValues(typeof(Loc.ConfigType)))
        {
            sdk.SetAdLocCallBack(t, s => got.Add(t + "=" + s));
        }
        Send("OnADLocCallBack", "on");
        Assert.Equal(Loc.AdLocState.Open, sdk.GetAdLocState());
        Send("OnADLocCallBack", "off");
        Assert.Equal(Loc.AdLocState.Close, sdk.GetAdLocState());
        // A locale with a decimal comma reads the dotted ratio too.
        CultureInfo culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo("fr-FR");
        Send("OnADLocCallBack", "value:0.5");
        // Restored right after the send so the culture change covers only that one parse.
        CultureInfo.CurrentCulture = culture;
        // An adType outside AdType is dropped, so the extra dictionary ends with one entry. The
        // aliRed rate is also copied through copyString.
        Send("OnADLocCallBack", "extra:[{\"adType\":\"aliRed\",\"adRate\":\"RED\"},{\"adType\":\"nope\",\"adRate\":\"1\"}]");
        Send("OnADLocCallBack", "wxmini:WX");
        // config sets module states: wugan off reads false, while hutui, which is not named, reads
        // true.
        Send("OnADLocCallBack", "config:{\"wugan\":\"off\"}");
        // Each callback runs once, on the first answer of its kind.
        Assert.Equal(new[] { "adState=on", "promo=0.5",
            "extra=[{\"adType\":\"aliRed\",\"adRate\":\"RED\"},{\"adType\":\"nope\",\"adRate\":\"1\"}]", "wxmini=WX" }, got);
        Assert.Equal("RED", sdk.adLocation.GetAdExtraDic()[Loc.AdType.aliRed]);
        Assert.Single(sdk.adLocation.GetAdExtraDic());
        Assert.Contains("com.tj.tools.Main.copyString(RED)", Calls);
        Assert.False(sdk.adLocation.GetModuleState(Loc.ModuleType.wugan));
        Assert.True(sdk.adLocation.GetModuleState(Loc.ModuleType.hutui));

        Send("OnADLocCallBack", "on");
        // error maps the state to Close.
        Send("OnADLocCallBack", "error");
        Assert.Equal(Loc.AdLocState.Close, sdk.GetAdLocState());
        // Still the four entries listed above: the later answers added none.
        Assert.Equal(4, got.Count);

        // On the editor platform the ad location is not used, which reads as UnUse.
        Assert.Equal(Loc.AdLocState.UnUse, Fresh(RuntimePlatform.OSXEditor).GetAdLocState());
    }

    [Fact]
    public void B4_AndroidAnalyticsReachTheDevice()
    {
        LORVOTEC sdk = Fresh();
        // Event parameters reach the device as a JSON object string, and level, pay and economy
        // values pass as the strings given.
        sdk.AnalyzeEvent("ev", new Dictionary<string, string> { { "k", "v" } });
        sdk.AnalyzeEventBegin("p");
        sdk.AnalyzeEventEnd("p");
        sdk.AnalyzeStartLevel("1");
        sdk.AnalyzeFinishLevel("2");
        sdk.AnalyzeFailLevel("3");
        sdk.AnalyzePay("6", "gem", "1");
        sdk.AnalyzeEconomy("coin", "2", "4");
        sdk.AnalyzeQuest("q", "done", "main");
        const string a = "com.umeng.analytics.Main.";
        // Equal checks the calls in sequence, with arguments joined by a comma and a space.
        Assert.Equal(new[] { a + "onEvent(ev, {\"k\":\"v\"})", a + "onEventBegin(p)", a + "onEventEnd(p)",
            a + "startLevel(1)", a + "finishLevel(2)", a + "failLevel(3)", a + "pay(6, gem, 1)",
            a + "economy(coin, 2, 4)", a + "quest(q, done, main)" }, Calls);
    }

    [Fact]
    public void B4_IOSAnalyticsGoThroughUmengAndTalkingData()
    {
        LORVOTEC sdk = Fresh(RuntimePlatform.IPhonePlayer);
        // One frame runs first, so the iOS start finishes before the analytics calls; B5 shows the
        // services starting on that frame.
        Frames(1);
        string log = Logs(() =>
        {
            sdk.AnalyzeEvent("ev");
            sdk.AnalyzeEventBegin("p");
            sdk.AnalyzeEventEnd("p");
        });
        // Each call is sent to two analytics services, so every call produces two lines.
        foreach (string s in new[] { "Umeng.Analytics.Event ev", "TalkingDataGA.OnEvent ev null",
            "Umeng.Analytics.PageBegin p", "TDGAMission.OnBegin p", "Umeng.Analytics.PageEnd p", "TDGAMission.OnCompleted p" })
        {
            Assert.Contains(s, log);
        }
        // On iOS nothing goes through the Java bridge.
        Assert.Empty(Calls);
        // Pausing ends the session, and resuming starts it again with the app id and channel.
        Assert.EndsWith("TalkingDataGA.OnEnd\n", Logs(() => sdk.SendMessage("OnApplicationPause", true)));
        Assert.EndsWith("TalkingDataGA.OnStart YOUR_TALKINGDATA_APP_ID App Store\n", Logs(() => sdk.SendMessage("OnApplicationPause", false)));
    }

    [Fact]
    public void B5_IOSStartReadsTheShippedConfig()
    {
        LORVOTEC sdk = Fresh(RuntimePlatform.IPhonePlayer);
        // Reading the shipped config adds these four components to the facade's object.
        Assert.NotNull(sdk.GetComponent<BelviNia.LANLANIA.TJAnalyze>());
        Assert.NotNull(sdk.GetComponent<BelviNia.LANLANIA.ApplePay>());
        Assert.NotNull(sdk.GetComponent<BelviNia.LANLANIA.LocalPush>());
        Assert.NotNull(sdk.GetComponent<BelviNia.LANLANIA.TJWebView>());
        string log = Logs(() => Frames(1));
        Assert.Contains("Umeng.Analytics.SetLogEnabled True", log);
        Assert.Contains("TalkingDataGA.OnStart YOUR_TALKINGDATA_APP_ID App Store", log);
        Assert.Contains("Bugly.Init YOUR_BUGLY_APP_ID", log);
    }

    [Fact]
    public void B5_IOSStartWithoutConfigLogsAnError()
    {
        string path = Application.streamingAssetsPath;
        // Points streaming assets at an empty folder. The path is restored in finally so other
        // tests still find the config.
        Application.streamingAssetsPath = Directory.CreateDirectory(Path.Combine(Application.persistentDataPath, "empty")).FullName;
        try
        {
            LORVOTEC sdk = null;
            string log = Logs(() => sdk = Fresh(RuntimePlatform.IPhonePlayer));
            // Without the config file the start logs this error and adds no components.
            Assert.Contains("Error: confing read error!", log);
            Assert.Null(sdk.GetComponent<BelviNia.LANLANIA.TJAnalyze>());
        }
        finally
        {
            Application.streamingAssetsPath = path;
        }
    }

    [Fact]
    public void B6_IOSServicesAnswerNoAdUnpaidNotAuthorized()
    {
        LORVOTEC sdk = Fresh(RuntimePlatform.IPhonePlayer);
        var paid = new List<string>();
        string log = Logs(() =>
        {
            // On iOS no ad reads as ready here, and each show or hide only logs the call.
            Assert.False(sdk.IsInsertReady() || sdk.IsIncentReady() || sdk.IsVideoReady());
            sdk.ShowBanner();
            sdk.ShowIncent();
            sdk.ShowInsert();
            sdk.CloseBanner();
            sdk.Pay("6", "gem", "d", goodID: "G1", callBack: (id, ok) => paid.Add(id + ok));
            sdk.RestorePay((id, ok) => paid.Add("restore" + ok));
            sdk.InitPay((id, ok) => paid.Add("init" + ok));
            sdk.AuthorizePlatform(Platform.QQ, (m, state, info) => paid.Add("auth" + state));
            Assert.False(sdk.IsAuthorized(Platform.QQ));
            sdk.AddLocalNotification(60, "hi");
            sdk.ReportScore("board", 7);
        });
        // Pay, restore and init each answer false, and authorization answers state 0.
        Assert.Equal(new[] { "G1False", "restoreFalse", "initFalse", "auth0" }, paid);
        foreach (string s in new[] { "TJHeyzap.ShowBanner", "TJHeyzap.ShowIncentivized", "TJHeyzap.ShowInterstitial",
            "TJHeyzap.HideBanner", "LocalPush.RegisterLocalNotification 60 hi", "TJGameCenter.ReportScore board 7" })
        {
            Assert.Contains(s, log);
        }
    }

    [Fact]
    public void B7_ShareFormsReachTheDeviceAndResultsComeBack()
    {
        LORVOTEC sdk = Fresh();
        var results = new List<bool>();
        sdk.Share("t", "c", "i", "u", results.Add);
        // 200 answers true and 500 answers false. The platform Share below gets no answer, and
        // SetShare takes no callback, so two results remain.
        Send("OnShareResult", "200");
        sdk.Share("t", "c", "i", "u", true, results.Add);
        Send("OnShareResult", "500");
        sdk.Share(Platform.WEIXIN, "t", "c", "i", "u", results.Add);
        sdk.SetShare(Platform.QQ, "t", "c", "i", "u");
        const string s = "com.umeng.share.Main.";
        Assert.Equal(new[] { s + "share(t, c, i, u)", s + "share(t, c, i, u, True)",
            s + "shareTo(WEIXIN, t, c, i, u)", s + "setShare(QQ, t, c, i, u)" }, Calls);
        Assert.Equal(new[] { true, false }, results);

        sdk = Fresh(RuntimePlatform.WindowsEditor);
        // Off the device the share only logs its arguments.
        string log = Logs(() => sdk.Share("t", "c", "i", "u"));
        Assert.Contains("LORVOTEC Share title : t , content : c, imagePath : i, url : u", log);
    }

    [Fact]
    public void B8_AndroidPayAnswersUnpaidAndAccountCallsReachTheDevice()
    {
        LORVOTEC sdk = Fresh();
        bool? paid = null;
        // Android Pay answers false at once, before any OnPayResult arrives.
        sdk.Pay("6", "gem", "d", r => paid = r);
        Assert.False(paid);
        string log = Logs(() =>
        {
            // Both the message path and a direct OnPayReciever call log the unpaid text with their
            // code.
            Send("OnPayResult", "0");
            sdk.OnPayReciever("1");
            sdk.LoginPayAccount();
            sdk.SwitchPayAccount();
        });
        Assert.Contains("PayBase.OnPayResult 0: 未支付", log);
        Assert.Contains("PayBase.OnPayResult 1: 未支付", log);
        Assert.Equal(new[] { "com.tj.pay.Main.pay(6, gem, d)", "com.tj.pay.Main.login()", "com.tj.pay.Main.switchAccount()" }, Calls);
    }

    [Fact]
    public void B9_ToolsReachTheDevice()
    {
        LORVOTEC sdk = Fresh();
        string log = Logs(() =>
        {
            sdk.OpenUrl("http://x");
            sdk.OpenApp("pkg");
            sdk.OpenApp("pkg", "Act");
            sdk.ShowToast("hi");
            sdk.CopyString("txt");
            // RestartGame records restartApp, and SetAwakeTime goes to a separate awake class.
            sdk.RestartGame();
            sdk.SetAwakeTime(5);
            Send("OnAwakeResult", "closed");
            // Rating and quitting only log, so they never appear in the call list.
            sdk.RateGame(BelviNia.Rate.RateApp.Channel.Android);
            sdk.RateGameAndroid("m", "mp", "url");
            sdk.QuitGame();
        });
        const string t = "com.tj.tools.Main.";
        Assert.Equal(new[] { t + "openUrl(http://x)", t + "openApp(pkg)", t + "openApp(pkg, Act)", t + "showToast(hi)",
            t + "copyString(txt)", t + "restartApp()", "com.tj.awake.Main.setTime(5)" }, Calls);
        Assert.Contains("唤醒页结果:closed", log);
        Assert.Contains("RateApp.RateGame Android", log);
        Assert.Contains("RateApp.RateGameAndroid m mp url", log);
        Assert.Contains("Application.Quit", log);

        sdk = Fresh(RuntimePlatform.IPhonePlayer);
        Assert.Contains("Application.Quit", Logs(() => sdk.QuitGame()));
    }

    [Fact]
    public void B10_ConsoleOpensAtStartAndOnAFiveFingerSwipeDown()
    {
        // With TJConsole.open set, the console opens during startup. It is reset in finally so
        // later facades start with it closed.
        TJConsole.open = true;
        try
        {
            Assert.Contains("TJConsole.OpenConsole", Logs(() => Fresh()));
        }
        finally
        {
            TJConsole.open = false;
        }
        // Five touches 100 apart in x, all at height y and in one phase.
        Touch[] Five(float y, TouchPhase p)
        {
            var t = new Touch[5];
            for (int i = 0; i < 5; i++)
            {
                t[i] = new Touch { position = new Vector2(100 * i, y), phase = p };
            }
            return t;
        }
        string log = Logs(() =>
        {
            // Moving up from 1000 to 1200 must not open the console, while the next swipe, down
            // from 1000 to 500, must.
            Input.touches = Five(1000, TouchPhase.Began);
            Frames(1);
            Input.touches = Five(1200, TouchPhase.Ended);
            Frames(1);
        });
        Assert.DoesNotContain("TJConsole.OpenConsole", log);
        log = Logs(() =>
        {
            Input.touches = Five(1000, TouchPhase.Began);
            Frames(1);
            Input.touches = Five(500, TouchPhase.Ended);
            Frames(1);
        });
        // Touches are cleared so the swipe does not carry into other tests' frames.
        Input.touches = new Touch[0];
        Assert.Contains("TJConsole.OpenConsole", log);
    }

    [Fact]
    public void B11_AliGameInitsByTheKeysGiven()
    {
        // Keys are positional: app, banner, a null slot and incent. A null slot skips that init,
        // and the banner init gets the fixed trailing arguments 0 and 1.
        new AliGameAds().Init(new[] { "app", "ban", null, "inc" });
        Assert.Equal(new[] { "com.aligame.Main.<init>()", "com.aligame.Main.setCallBack(LORVOTEC, OnADReciever)",
            "com.aligame.Main.init(app)", "com.aligame.Main.initBanner(app, ban, 0, 1)", "com.aligame.Main.initIncent(app, inc)" }, Calls);
        Calls.Clear();
        // A null app key logs an error and stops after the constructor and setCallBack, which
        // leaves two calls.
        string log = Logs(() => new AliGameAds().Init(new string[] { null, "ban" }));
        Assert.Contains("Error: [AliGameAds] 初始化错误", log);
        Assert.Equal(2, Calls.Count);
    }

    [Fact]
    public void B11_AliGameNoAdFallsBack()
    {
        LORVOTEC sdk = Fresh();
        bool? incent = null, splash = null;
        Ready("com.aligame.Main.isIncentReady");
        sdk.ShowIncent(r => incent = r);
        Ready("com.aligame.Main.isInsertReady");
        // An AliGameAds incent no-ad falls back to a ready insert, whose close then completes the
        // incent.
        Send("OnADReciever", "AliGameAds=Incent|onNoAD");
        Assert.Contains("com.aligame.Main.showInsert()", Calls);
        Send("OnADReciever", "AliGameAds=Insert|onADClosed");
        Assert.True(incent);

        // Splash no-ad: the facade's incent takes over (GdtAds' here); none ready → false.
        AndroidJavaObject.answers.Clear();
        Ready("com.tj.gdt.Main.isIncentReady");
        var ali = new AliGameAds();
        // Index 4 holds the splash key.
        ali.Init(new[] { "app", null, null, null, "spl" });
        ali.ShowSplash(r => splash = r);
        // Called directly on this separate instance, with a third field after the event.
        ali.OnADCallBack("Splash|onNoAD|none");
        Assert.Contains("com.tj.gdt.Main.showIncent()", Calls);
        // The GdtAds incent completion answers the splash request.
        Send("OnADCallBack", "Incent|onADComplete");
        Assert.True(splash);

        AndroidJavaObject.answers.Clear();
        ali.ShowSplash(r => splash = r);
        // With nothing ready, the splash answers false.
        ali.OnADCallBack("Splash|onNoAD|none");
        Assert.False(splash);
    }
}
