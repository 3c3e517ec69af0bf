/*
 * Builds LORVOTECBase's analytics, region blocking, sharing and ad platforms from the SDKData
 * statics. InitAds creates each platform that has an app id, initializes it with its keys and
 * appends it to adsList, then always creates the awake page.
 */
using BelviNia.TJAndroid.Ads;
using BelviNia.TJAndroid.UmShare;
using BelviNia.Data;

public partial class LORVOTECBase
{
    private void InitAnalyze()
    {
        analyze = new BelviNia.TJAndroid.Analyze.TJAnalyze(SDKData.UmengKey, SDKData.Channel);
        TJLog("统计初始化完成");
    }

    private void InitAdLocation()
    {
        adLocation = new AdLocation();
        TJLog("地区屏蔽初始化完成");
    }

    private void InitShare()
    {
        share = new UMShareAndroid(SDKData.UmengKey);
        TJLog("分享初始化完成");
    }

    /// <summary>
    /// 接入 SDKData 填了 AppId 的广告平台
    /// </summary>
    private void InitAds()
    {
        // The checks run in a fixed order, so Gdt, when present, is always first in adsList.
        if (SDKData.GdtAppId.Length > 0)
        {
            InitAds(new GdtAds(), SDKData.GdtAppId, SDKData.GdtBannerKey, SDKData.GdtInsertKey, SDKData.GdtIncentKey, SDKData.GdtSplashKey, SDKData.GdtNativeKey, SDKData.GdtIncentInsertKey);
        }
        if (SDKData.AliGameAppId.Length > 0)
        {
            InitAds(new AliGameAds(), SDKData.AliGameAppId, SDKData.AliGameBannerKey, SDKData.AliGameInsertKey, SDKData.AliGameIncentKey, SDKData.AliGameSplashKey);
        }
        if (SDKData.TjapAppId.Length > 0)
        {
            InitAds(new TjapAds(), SDKData.TjapAppId);
        }
        awakeHint = new AwakeAds();
        TJLog("广告初始化完成，平台数:" + adsList.Count);
    }

    private void InitAds(AdsBase ads, params string[] keys)
    {
        ads.Init(keys);
        // The platform is added even if Init logged an error and returned, so the logged count
        // includes it.
        adsList.Add(ads);
    }
}
