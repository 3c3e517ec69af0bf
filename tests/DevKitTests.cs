/*
 * Tests the SDK managers against a recording AndroidJavaObject: each Java call is kept as text in
 * AndroidJavaObject.calls, and answers supplies what readiness and data queries return. Kit builds
 * a fresh TJDK with the chosen managers and turns the static config flags back off. Config then
 * delivers a "config:" JSON message the way the Java side would, and Send feeds provider callback
 * strings. Events come back through Recorder's CallbackInfo, which appends each event name to got.
 * V9 and V10 skip Kit and set what they need directly.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;
using VELMENEX.DevKit;
using Xunit;
using EventType = VELMENEX.DevKit.EventType;
using Object = UnityEngine.Object;
using Gdt = VELMENEX.SDK.TJGdt.Manager;
using Lestore = VELMENEX.SDK.TJLestoreAD.Manager;
using Mdwg = VELMENEX.SDK.TJMdwg.Manager;

public class DevKitTests : World
{
    static string got = "";
    static List<string> Calls => AndroidJavaObject.calls;
    static Dictionary<string, object> Answers => AndroidJavaObject.answers;

    // Callbacks that note each event they get in `got`.
    static CallbackInfo Recorder()
    {
        var c = new CallbackInfo();
        // Each EventType gets a handler, so got lists the raised events in order, each followed by
        // a semicolon.
        foreach (EventType e in Enum.GetValues(typeof(EventType))) { var k = e; c.Add(k, () => got += k + ";"); }
        return c;
    }

    static string ToJson(object o) => JsonConvert.SerializeObject(o);
    /// <summary>
    /// The config carries JSON text inside JSON: Wugan("on") gives [{"type":"wugan","state":"on"}],
    /// and Config serializes that string again.
    /// </summary>
    static string Wugan(string s) => ToJson(new[] { new { type = "wugan", state = s } });
    /// <summary>
    /// The rate stays a string such as "0.25", so the DevKit parses it; V1 does that under a
    /// culture that writes 0,25.
    /// </summary>
    static string Rate(string t, string r) => ToJson(new[] { new { adType = t, adRate = r } });
    static void Config(object c) => GameObject.Find("TJDK").SendMessage("TJLocation_OnCallback", "config:" + ToJson(c));
    static void Send(string m, string a) => TJDK.GO.SendMessage(m, a);
    /// <summary>
    /// Matches any call text containing ".show", banners and incentives included, in call order.
    /// </summary>
    static string[] Shows() => Calls.Where(c => c.Contains(".show")).ToArray();

    static string TempFile(string ext, byte[] bytes)
    {
        // A random name keeps files apart; callers get a file URI to pass on as an image or icon
        // URL.
        string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ext);
        File.WriteAllBytes(path, bytes);
        return new Uri(path).AbsoluteUri;
    }

    // A fresh TJDK (TJLocation.Manager and these managers, started), no config yet.
    static GameObject Kit(params Type[] types)
    {
        // config is true only for this WaitForData call; both flags then go back to false, so the
        // new managers wait for this test's Config.
        TJCfg.config = true;
        try { TJCfg.WaitForData(null); } catch { } // drop what earlier objects left waiting
        TJCfg.config = TJCfg.adOpen = false;
        // Once the old object is destroyed, the next TJDK.GO read gives a new one with no manager
        // left from earlier tests.
        Object.Destroy(TJDK.GO);
        var go = TJDK.GO;
        go.AddComponent<VELMENEX.SDK.TJLocation.Manager>();
        foreach (var t in types) go.AddComponent(t);
        // Cleared before the first frame, so calls the managers make when they start would be
        // recorded; V1 expects none before config.
        Calls.Clear();
        got = "";
        Frames(1);
        return go;
    }

    /// <summary>
    /// Counts the Quit calls that TJApp.Quit makes on an IQuit component.
    /// </summary>
    class Quitter : MonoBehaviour, TJApp.IQuit
    {
        public int n;
        public void Quit() => n++;
    }

    [Fact]
    public void V1_ConfigSetsRatiosStatesAdOpenAndStartsWaitingProviders()
    {
        Kit(typeof(Gdt), typeof(VELMENEX.SDK.TJGdtDynamic.Manager), typeof(VELMENEX.SDK.TJGdtNativeDynamic.Manager), typeof(Mdwg));
        Assert.Empty(Calls);
        // On a device whose locale writes decimals with a comma too.
        CultureInfo culture = CultureInfo.CurrentCulture;
        // Only the Config call runs under French settings, so the 0.25 asserted below shows the
        // rate was read whatever the culture.
        CultureInfo.CurrentCulture = new CultureInfo("fr-FR");
        Config(new { ad = "on", adRate = Rate("banner", "0.25"), moduleState = Wugan("on") });
        CultureInfo.CurrentCulture = culture;
        Assert.True(TJCfg.config && TJCfg.adOpen);
        Assert.Equal(0.25f, TJCfg.GetAdsRatio("banner"));
        Assert.True(TJCfg.GetModuleState(TJCfg.ModuleType.wugan));
        // Each of the four managers ran its queued start when this config arrived.
        Assert.Contains("com.gdt.Main.initInsert(null, null)", Calls);
        Assert.Contains("com.tja.dynamic.Main.initInsert(null, null)", Calls);
        Assert.Contains("com.tja.dynamic.Main.initNativeInsert(null, null)", Calls);
        Assert.Contains("com.tj.mdwg.Main.Init(null)", Calls);
        Calls.Clear();
        Config(new { ad = "on" }); // each waiting action ran once
        Assert.Empty(Calls);
        int n = 0;
        TJCfg.WaitForData(() => n++); // once config is in, an action runs at once
        Assert.Equal(1, n);
    }

    [Fact]
    public void V2_NormalShowsLowestCountFirstAndNextOnNoAd()
    {
        Kit(typeof(Lestore), typeof(Gdt));
        Config(new { ad = "on", adRate = Rate("normal", "0.5") });
        TJAds.ShowNormal(); // Gdt not ready: Lestore alone
        Send("TJLestoreAD_OnCallback", "Insert|onADExposure"); // Lestore count 1
        // With Lestore at 1 and Gdt at 0, Gdt becomes ready and the next normal ad tries it first.
        Answers["com.gdt.Main.isInsertReady"] = true;
        Assert.True(TJAds.NormalReady());
        Calls.Clear();
        TJAds.ShowNormal(new TJAds.Param { cbi = Recorder() });
        // A no-ad moves on silently; the caller hears of it once, after the last provider.
        Send("TJGdt_OnCallback", "Insert|onNoAD");
        Assert.Equal("", got);
        Send("TJLestoreAD_OnCallback", "Insert|onNoAD");
        Assert.Equal(new[] { "com.gdt.Main.showInsert()", "com.lenovo.Main.showInsert()" }, Shows());
        Assert.Equal("没有广告;", got);

        // Reconfigures with only a normal rate and returns the provider the next normal ad tries
        // first.
        Func<string, string> first = r =>
        {
            Config(new { adRate = Rate("normal", r) });
            Calls.Clear();
            TJAds.ShowNormal();
            return Shows()[0];
        };
        Assert.Equal("com.lenovo.Main.showInsert()", first("1")); // counter -1: Gdt count 999, last
        Assert.Equal("com.gdt.Main.showInsert()", first("0")); // counter 0: Gdt count -1, first
    }

    [Fact]
    public void V2_RewardFallsThroughReward1To3AndGrantsOnClose()
    {
        Kit(typeof(Gdt), typeof(Lestore));
        Config(new { ad = "on" });
        Answers["com.gdt.Main.isInsertReady"] = true;
        Assert.True(TJAds.RewardReady());
        TJAds.ShowReward(new TJAds.Param { cbi = Recorder() });
        Send("TJGdt_OnCallback", "Splash|onNoAD"); // reward1 Gdt; reward2 none; reward3 Gdt, Lestore
        Send("TJGdt_OnCallback", "Insert|onNoAD");
        Assert.Equal("", got);
        Send("TJLestoreAD_OnCallback", "Insert|onNoAD");
        Assert.Equal("没有广告;", got);
        // Gdt shows twice: its splash as reward1, its insert in reward3.
        Assert.Equal(new[] { "com.gdt.Main.showSplash()", "com.gdt.Main.showInsert()", "com.lenovo.Main.showInsert()" }, Shows());

        Calls.Clear();
        got = "";
        TJAds.ShowReward(new TJAds.Param { cbi = Recorder() });
        // A closed reward splash raises close, then grant.
        Send("TJGdt_OnCallback", "Splash|onADClosed");
        Assert.Equal("关闭;发放奖励;", got);
        Assert.Equal(2, Shows().Length); // extraAd: a normal ad after the close
        Assert.EndsWith("showInsert()", Shows()[1]);
    }

    [Fact]
    public void V2_BannerFreeAdOffMobileAndWakeUp()
    {
        Kit(typeof(Lestore));
        TJAds.RemoveBanner();
        Calls.Clear();
        TJAds.ShowBanner();
        TJAds.ShowBanner();
        TJAds.RemoveBanner();
        TJAds.RemoveBanner();
        // The two shows and two removes leave show and close strictly alternating.
        Assert.Equal(new[] { "showBanner()", "closeBanner()", "showBanner()", "closeBanner()" }, Calls.Select(c => c.Split('.').Last()));

        // With freeAd false, banner and normal ads are not shown, but rewards still are.
        TJAds.freeAd = false;
        Calls.Clear();
        TJAds.ShowBanner();
        TJAds.ShowNormal();
        Assert.Empty(Calls);
        TJAds.ShowReward();
        Assert.Equal(new[] { "com.lenovo.Main.showInsert()" }, Shows());

        // In the editor no provider is called, and the reward is granted at once with no other
        // event.
        Application.platform = RuntimePlatform.WindowsEditor;
        TJAds.freeAd = true;
        Calls.Clear();
        TJAds.ShowReward(new TJAds.Param { cbi = Recorder() });
        TJAds.ShowNormal();
        TJAds.ShowBanner();
        Assert.Empty(Calls);
        Assert.Equal("发放奖励;", got);

        int woke = 0;
        TJAds.RegisterWakeUpAction(() => woke++);
        TJAds.OnWakeUp();
        Assert.Equal(1, woke);
    }

    [Fact]
    public void V3_ProvidersAnswerReadinessAndTurnCallbacksIntoEvents()
    {
        var go = Kit(typeof(VELMENEX.SDK.TJMosAds.Manager), typeof(Gdt), typeof(VELMENEX.SDK.TJMosAdsDynamic.Manager));
        var gdt = go.GetComponent<Gdt>();
        var p = new TJAds.Param { cbi = Recorder() };
        Assert.False(gdt.ADReady(p, TJAds.Type.banner)); // not on the device before config
        Config(new { ad = "on" });
        Assert.True(gdt.ADReady(p, TJAds.Type.banner));
        // Banner needs only config; normal also needs the Java side to report its insert ready.
        Assert.False(gdt.ADReady(p, TJAds.Type.normal));
        Answers["com.gdt.Main.isInsertReady"] = true;
        Assert.True(gdt.ADReady(p, TJAds.Type.reward3));
        gdt.ShowAD(p, TJAds.Type.reward3);
        Send("TJGdt_OnCallback", "x=Insert|onADExposure");
        Send("TJGdt_OnCallback", "Insert|onADExposure"); // 曝光 once only
        Send("TJGdt_OnCallback", "Insert|onADClosed");
        Assert.Equal("曝光;关闭;发放奖励;", got);

        got = "";
        var mos = go.GetComponent<VELMENEX.SDK.TJMosAdsDynamic.Manager>();
        Assert.False(mos.ADReady(p, TJAds.Type.reward1));
        Answers["com.tjyx.dynamic.Main.isIncentReady"] = true;
        Assert.True(mos.ADReady(p, TJAds.Type.reward1));
        mos.ShowAD(p, TJAds.Type.reward1);
        // For the dynamic provider, one complete message gives exposure, end and the reward, in
        // that order.
        Send("TJMosAdsDynamic_OnCallback", "Incent|onADComplete");
        Assert.Equal("曝光;结束;发放奖励;", got);
        Assert.Equal(new[] { "com.gdt.Main.showInsert()", "com.tjyx.dynamic.Main.showIncent()" }, Shows());

        Calls.Clear(); // TJMosAds hands the caller's callbacks on: its no-ad moves to the next provider
        Answers["com.yixin.ads.Main.isInsertReady"] = true;
        TJAds.ShowNormal(new TJAds.Param { cbi = Recorder() });
        Send("TJMosAds_OnCallback", "Insert|onNoAD");
        Assert.Equal(new[] { "com.yixin.ads.Main.showInsert()", "com.gdt.Main.showInsert()" }, Shows());
        got = "";
        go.GetComponent<VELMENEX.SDK.TJMosAds.Manager>().ShowAD(p, TJAds.Type.reward1); // its video is the splash
        Send("TJMosAds_OnCallback", "Splash|onADClosed");
        // Unlike Gdt's reward insert, closing the TJMosAds splash grants nothing.
        Assert.Equal("关闭;", got);
    }

    [Fact]
    public void V4_PurchaseAnswersGrantOrNot()
    {
        var go = Kit(typeof(VELMENEX.SDK.TJIapPay.Manager), typeof(VELMENEX.SDK.TJMzOfflineGame.Manager), typeof(VELMENEX.SDK.TJNeoSingleGame.Manager));
        foreach (var api in go.GetComponentsInChildren<TJIap.Api>())
        {
            var p = new TJIap.Param { cbi = Recorder() };
            p.product.price = 6;
            p.product.name = "gem";
            p.product.description = "d";
            Calls.Clear();
            got = "";
            api.Purchase(p);
            // A purchase makes exactly one Java call, pay with price, name and description.
            Assert.EndsWith(".pay(6, gem, d)", Assert.Single(Calls));
            // The callback method is named after the manager's namespace, for example
            // TJIapPay_OnCallback.
            string method = api.GetType().Namespace.Split('.').Last() + "_OnCallback";
            // Four answers in this order give one grant, then two refusals, so one of them raises
            // no event.
            foreach (var answer in new[] { "0", "-1", "1", "2" }) Send(method, answer);
            Assert.Equal("发放奖励;不发奖励;不发奖励;", got);
        }
    }

    [Fact]
    public void V5_MtaSendsEventsAsJson()
    {
        Kit(typeof(VELMENEX.SDK.TJMta.Manager));
        Calls.Clear();
        var p = new TJGsa.Param { id = "lv", dic = new Dictionary<string, string> { ["k"] = "v" } };
        TJGsa.Api.instance.Event(p);
        TJGsa.Api.instance.EventBegin(p);
        TJGsa.Api.instance.EventEnd(p);
        // Event, EventBegin and EventEnd become TrackCustomKVEvent, TrackCustomBeginKVEvent and
        // TrackCustomEndKVEvent, each with the id and the dictionary as compact JSON.
        Assert.Equal(new[] { "", "Begin", "End" }.Select(m => "tj.sdk.mta.Api.TrackCustom" + m + "KVEvent(lv, {\"k\":\"v\"})"), Calls);
    }

    [Fact]
    public void V6_MdwgNotStartedWhenWuganOffOrAdsOff()
    {
        Kit(typeof(Mdwg));
        Config(new { ad = "on", moduleState = Wugan("off") });
        Assert.DoesNotContain(Calls, c => c.Contains("mdwg"));
        // This config has no ad key, so adOpen stays false while wugan is on.
        Kit(typeof(Mdwg));
        Config(new { moduleState = Wugan("on") });
        Assert.DoesNotContain(Calls, c => c.Contains("mdwg"));
    }

    [Fact]
    public void V7_AppChannelAndQuit()
    {
        var go = Kit(typeof(APP.Manager));
        go.GetComponent<APP.Manager>().channel = "mi";
        Assert.Equal("mi", TJApp.channel);
        // With no IQuit component, TJApp.Quit falls back to Application.Quit, which shows here
        // through the stub's log line.
        Assert.Contains("Application.Quit", Logs(TJApp.Quit));
        var q = go.AddComponent<Quitter>();
        Assert.DoesNotContain("Application.Quit", Logs(TJApp.Quit));
        Assert.Equal(1, q.n);
    }

    [Fact]
    public void V8_ChannelPromoShowsLeastShownByValueAndOpensOnClick()
    {
        Kit();
        var png = new byte[24];
        png[1] = (byte)'P'; png[2] = (byte)'N'; png[3] = (byte)'G'; png[19] = 40; png[23] = 20;
        string url = TempFile(".png", png);
        Func<string, string, object> promo = (pkg, v) => new { promoPackageName = pkg, promoIconUrl = url, promoValue = v, channelPackage = "ch" };
        var go = new GameObject("Promo", typeof(RectTransform), typeof(Image), typeof(VELMENEX.SDK.TJLocation.ChannelPromo));
        var img = go.GetComponent<Image>();
        var cp = go.GetComponent<VELMENEX.SDK.TJLocation.ChannelPromo>();
        cp.iconImage = img;
        Frames(1);
        Assert.False(go.activeSelf); // hidden until config
        string log = Logs(() =>
        {
            // Only a (value 3) and b (value 1) are ever shown, a three times to b's once; c at 0
            // and d at -1 never appear.
            Config(new { ad = "on", channelPromo = ToJson(new[] { promo("c", "0"), promo("a", "3"), promo("d", "-1"), promo("b", "1") }) });
            Frames(2);
            Assert.True(go.activeSelf);
            Assert.NotEqual(0f, go.transform.eulerAngles.z); // shaking
            Assert.Equal(40, img.sprite.texture.width);
            Assert.True(img.raycastTarget);
            Assert.Equal(Color.white, img.color);
            for (int i = 0; i < 3; i++) { cp.OnClick(); Frames(2); }
        });
        // Show and Click events are read, in order, from logged TJReYunAPI.Event lines for channel
        // ch.
        Assert.Equal("Show-a Click-a Show-b Click-b Show-a Click-a Show-a",
            string.Join(" ", Regex.Matches(log, @"TJReYunAPI.Event \S+ ch ((Show|Click)-\w+)").Select(m => m.Groups[1].Value)));
        Assert.Equal(new[] { "a", "b", "a" }.Select(x => "com.tj.tools.Main.openApp(" + x + ")"), Calls.Where(c => c.Contains("openApp")));
    }

    [Fact]
    public void V9_PushIconShowsWhenReadyClickAndCloseHideIt()
    {
        // Runs without Kit: it sets isIconReady and adOpen itself.
        var go = new GameObject("Push", typeof(RectTransform), typeof(Image));
        var panel = go.AddComponent<PushIconPanel>();
        var img = panel.icon_image = go.GetComponent<Image>();
        var close = panel.icon_close = new GameObject("Close", typeof(RectTransform), typeof(Image)).GetComponent<Image>();
        img.enabled = close.enabled = false;
        Answers["com.tj.miniad.Main.isIconReady"] = true;
        TJCfg.adOpen = true;
        panel.PushIconShow();
        // 145 frames fall short of the first-show wait; 10 more pass it.
        Frames(145);
        Assert.False(img.enabled); // waits 3 s the first time
        Frames(10);
        Assert.True(img.enabled && close.enabled && img.sprite != null);
        Assert.Contains("com.tj.miniad.Main.showIconEvent()", Calls);

        Calls.Clear();
        panel.PushIconClickUrl();
        Assert.Equal(new[] { "com.tj.miniad.Main.clickIconEvent()" }, Calls);
        Frames(6);
        Assert.False(img.enabled || close.enabled);
        // After the click event, the panel asks for fresh icon data, then a fresh icon.
        Assert.Equal(new[] { "freshAdData(icon)", "freshIcon()" }, Calls.Skip(1).Select(c => c.Split('.').Last()));

        panel.PushIconShow(); // no wait after the first
        Assert.True(img.enabled);
        Calls.Clear();
        panel.PushIconClose();
        Frames(6);
        Assert.False(img.enabled || close.enabled);
        Assert.Contains("com.tj.miniad.Main.freshIcon()", Calls);
    }

    [Fact]
    public void V10_TuiaLoadsGifSizesPlaneAndOpensActivity()
    {
        Answers["com.tuia.ads.Main.getAdsImage"] = TempFile(".gif", new byte[] { 71, 73, 70, 56, 57, 97, 200, 0, 100, 0 });
        Answers["com.tuia.ads.Main.getAdsActivity"] = "http://act";
        var go = new GameObject("Tuia");
        // Kept inactive while components and fields are set, so all are in place when it is
        // enabled.
        go.SetActive(false);
        var tuia = go.AddComponent<TuiaAdsController>();
        go.AddComponent<UniGifTexture>();
        go.AddComponent<FixPlaneAspectRatio>();
        tuia.DefaultSprite = new GameObject("Default");
        tuia.GifRender = go.AddComponent<MeshRenderer>();
        tuia.useDefault = false;
        go.transform.localScale = new Vector3(2, 1, 2);
        go.SetActive(true);
        // Just after enabling, the GIF is not loaded yet, so its renderer stays off.
        Assert.False(tuia.GifRender.enabled);
        Frames(3);
        // x stays 2 and z becomes 1, half of x, matching the 2:1 image; y is untouched.
        Assert.Equal(new Vector3(2, 1, 1), go.transform.localScale); // 200x100
        Assert.True(tuia.GifRender.enabled);
        Assert.False(tuia.DefaultSprite.activeSelf);
        go.SendMessage("OnMouseDown");
        Assert.Equal("com.tj.tools.Main.openUrl(http://act)", Calls.Last());
    }

    [Fact]
    public void CallbackInfoCloneIsIndependentAndSetReplacesOrClears()
    {
        string s = "";
        var a = new CallbackInfo();
        a.Add(1, () => s += "a");
        // Key 1 holds a parameterless and a string action; Run with an argument calls both.
        a.Add(1, (string x) => s += x);
        // b gets its own copy: adding to b, or Set on a afterwards, does not reach the other.
        var b = a.Clone();
        b.Add(1, () => s += "b");
        a.Set(2, () => s += "z");
        a.Run(1, "x");
        b.Run(1, "y");
        b.Run(2);
        s += "|";
        a.Set(1, () => s += "c");
        a.Run(1);
        a.Set(1, null);
        a.Run(1);
        b.Run(1, "w");
        // ax comes from a's two key-1 actions and ayb from b's three; b's key 2 adds nothing. Then
        // c after Set replaces, nothing after Set with null, and awb from b's unchanged copy.
        Assert.Equal("axayb|cawb", s);
    }
}
