/*
 * Holds the channel, the analytics key and each ad platform's ids as mutable static strings, and
 * maps each field name to a Chinese display label. LORVOTECBase reads these fields at start-up to
 * set up analytics, sharing and every ad platform, and passes each platform's keys in a fixed
 * order. DataType only supplies labels and never reads the values.
 */
using System.Collections.Generic;

namespace BelviNia.Data
{
    /// <summary>
    /// 渠道 SDK 参数；AppId 为空的广告平台不接入
    /// </summary>
    public class SDKData
    {
        public static string Channel = "YOUR_CHANNEL";
        public static string UmengKey = "YOUR_UMENG_APP_KEY";

        /// <summary>
        /// The Gdt fields are listed in the order GdtAds.Init expects: app id, banner, insert,
        /// incent, splash, native, incent insert.
        /// </summary>
        public static string GdtAppId = "YOUR_GDT_APP_ID";
        public static string GdtBannerKey = "YOUR_GDT_BANNER_KEY";
        public static string GdtInsertKey = "YOUR_GDT_INSERT_KEY";
        public static string GdtIncentKey = "YOUR_GDT_INCENT_KEY";
        public static string GdtSplashKey = "YOUR_GDT_SPLASH_KEY";
        public static string GdtNativeKey = "YOUR_GDT_NATIVE_KEY";
        public static string GdtIncentInsertKey = "YOUR_GDT_INCENT_INSERT_KEY";

        public static string AliGameAppId = "YOUR_ALIGAME_APP_ID";
        public static string AliGameBannerKey = "YOUR_ALIGAME_BANNER_KEY";
        public static string AliGameInsertKey = "YOUR_ALIGAME_INSERT_KEY";
        public static string AliGameIncentKey = "YOUR_ALIGAME_INCENT_KEY";
        public static string AliGameSplashKey = "YOUR_ALIGAME_SPLASH_KEY";

        /// <summary>
        /// This is left empty, so InitAds never creates TjapAds unless a value is set before
        /// InitAds runs.
        /// </summary>
        public static string TjapAppId = "";
    }

    public static class DataType
    {
        /// <summary>
        /// Keys must match SDKData field names exactly; a misspelt or newly added field just shows
        /// its raw name.
        /// </summary>
        private static Dictionary<string, string> names = new Dictionary<string, string>
        {
            { "Channel", "渠道" },
            { "UmengKey", "友盟 AppKey" },
            { "GdtAppId", "广点通 AppId" },
            { "GdtBannerKey", "广点通 横幅" },
            { "GdtInsertKey", "广点通 插屏" },
            { "GdtIncentKey", "广点通 激励视频" },
            { "GdtSplashKey", "广点通 开屏" },
            { "GdtNativeKey", "广点通 原生" },
            { "GdtIncentInsertKey", "广点通 激励插屏" },
            { "AliGameAppId", "阿里游戏 AppId" },
            { "AliGameBannerKey", "阿里游戏 横幅" },
            { "AliGameInsertKey", "阿里游戏 插屏" },
            { "AliGameIncentKey", "阿里游戏 激励视频" },
            { "AliGameSplashKey", "阿里游戏 开屏" },
            { "TjapAppId", "Tjap AppId" },
        };

        /// <summary>
        /// SDKData 字段的显示名，未登记的字段显示字段名
        /// </summary>
        public static string GetDataTypeName(string fieldName)
        {
            string name;
            return names.TryGetValue(fieldName, out name) ? name : fieldName;
        }
    }
}
