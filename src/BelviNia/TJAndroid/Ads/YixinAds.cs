namespace BelviNia.TJAndroid.Ads
{
    /// <summary>
    /// 易信：竞价比率只对广点通与易信调整，InitAds 不接入它
    /// </summary>
    public class YixinAds : AdsBase
    {
    }
}
