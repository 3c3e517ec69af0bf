/*
 * Keeps the ad switch state and server-side ad settings that arrive as strings in OnADLocCallBack,
 * and hands each result to a waiting handler. Callers register one handler per ConfigType with
 * SetCallBack. OnADLocCallBack parses a message, stores its payload in a field (module map, switch
 * state, promo ratio, extra rates or a wxmini string), then runs and removes the wrapper for that
 * ConfigType. A later message of that kind therefore reaches no handler until SetCallBack is
 * called again. The getters and GetModuleState read the stored fields afterwards.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Globalization;
using UnityEngine;

namespace BelviNia.TJAndroid.Ads
{
    /// <summary>
    /// All state lives in instance fields, so callers must register and query on the same instance
    /// that receives OnADLocCallBack.
    /// </summary>
    public class AdLocation : BelviNia.Tools.TJLogger
    {
        AndroidJavaObject jo;
        /// <summary>
        /// 迷你墙比例
        /// </summary>
        private float miniAdsValue = -1;
        /// <summary>
        /// 额外的配置dic
        /// </summary>
        private Dictionary<AdType, object> extraDic = new Dictionary<AdType, object>();
        /// <summary>
        /// 微信导流配置
        /// </summary>
        private string weixinConfig;
        /// <summary>
        /// ad定位状态
        /// </summary>
        private AdLocState adLocState = AdLocState.UnInit;
        /// <summary>
        /// 广告位服务器请求回调list
        /// </summary>
        private Dictionary<ConfigType, Action<string>> adLocCallBackList = new Dictionary<ConfigType, Action<string>>();
        /// <summary>
        /// Holds the actions added by SetCallBack; each wrapper in adLocCallBackList forwards to
        /// its Run with the wrapper's ConfigType.
        /// </summary>
        private CallbackInfo adLocCallBackInfo = new CallbackInfo();
        /// <summary>
        /// Module switch map taken from a "config:" message and keyed by ModuleType names. It stays
        /// null until that message arrives, and GetModuleState reads null as every module on.
        /// </summary>
        private Hashtable moduleDatas;

        #region 外部调用
        /// <summary>
        /// 设置广告服务器请求回调
        /// </summary>
        /// <param name="config">请求类型</param>
        /// <param name="action">回调</param>
        public void SetCallBack(ConfigType config, Action<string> action)
        {
            // The stored entry is a wrapper rather than the action itself. Registering again for a
            // ConfigType replaces the wrapper, and the new action is also added to
            // adLocCallBackInfo.
            adLocCallBackList[config] = (str) => {
                adLocCallBackInfo.Run(config, str);
            };
            adLocCallBackInfo.Add(config, action);
        }

        public bool GetModuleState(ModuleType mt)
        {
            // The key is the enum name, e.g. ModuleType.gdt looks up "gdt". Appending string.Empty
            // turns a missing key (null) into "", so only a value whose text is exactly "off"
            // returns false.
            if (moduleDatas != null && moduleDatas[mt.ToString()] + string.Empty == "off")
            { 
                return false;
            }
            return true;
        }
        #endregion


        #region 内部调用
        /// <summary>
        /// Messages are either "prefix:payload" or a bare word. For example, "config:{...}"
        /// replaces moduleDatas and returns early, "on" sets Open, and "value:0.3" sets
        /// miniAdsValue to 0.3.
        /// </summary>
        public void OnADLocCallBack(string result)
        {
            TJLog("广告开关回调：" + result);
            // index is one past the first colon, or 0 when there is none. The bounds check also
            // rejects a colon at the very end, so "config:" with nothing after it falls through to
            // the second switch and matches no branch there.
            int index = result.IndexOf(':') + 1;
            if (index > 0 && index < result.Length)
            {
                // Only the "config" prefix is handled in this switch. Other prefixes such as
                // "value" fall through to the default of the next switch, which splits the string
                // again.
                switch (result.Substring(0, index - 1))
                {
                    case "config":
                        result = result.Substring(index);
                        // The new map replaces any earlier one in full; this path returns before
                        // the final state log.
                        moduleDatas = Newtonsoft.Json.JsonConvert.DeserializeObject<Hashtable>(result);
                        return;
                }
            }
            // The three bare words all answer the adState request: "on" opens, while "off" and
            // "error" both close. The handler receives the word itself, so it can tell the two
            // closing cases apart.
            switch (result)
            {
                case "on":
                    adLocState = AdLocState.Open;
                    if (adLocCallBackList.ContainsKey(ConfigType.adState))
                    {
                        adLocCallBackList[ConfigType.adState](result);
                        // Removed after it fires, so a later state message still updates
                        // adLocState but calls no handler.
                        adLocCallBackList.Remove(ConfigType.adState);
                    }
                    break;

                case "off":
                    adLocState = AdLocState.Close;
                    if (adLocCallBackList.ContainsKey(ConfigType.adState))
                    {
                        adLocCallBackList[ConfigType.adState](result);
                        adLocCallBackList.Remove(ConfigType.adState);
                    }
                    break;

                case "error":
                    adLocState = AdLocState.Close;
                    if (adLocCallBackList.ContainsKey(ConfigType.adState))
                    {
                        adLocCallBackList[ConfigType.adState](result);
                        adLocCallBackList.Remove(ConfigType.adState);
                    }
                    break;
                    
                default:
                    // Splits on every colon but compares only strs[0]. The branches below strip
                    // their prefix with Replace instead of reading strs[1], so any further colons
                    // stay in the payload.
                    string[] strs = result.Split(new char[]{':'});
                    if (strs[0].Equals("value"))
                    {
                        TJLog("===== 互推比例 =====\n" + result);
                        result = result.Replace("value:", string.Empty);
                        // Parsing with the invariant culture reads "0.25" as 0.25 even where the
                        // device locale uses a comma decimal mark. The promo handler gets the
                        // payload without its prefix.
                        miniAdsValue = float.Parse(result, CultureInfo.InvariantCulture);
                        if (adLocCallBackList.ContainsKey(ConfigType.promo))
                        {
                            adLocCallBackList[ConfigType.promo](result);
                            adLocCallBackList.Remove(ConfigType.promo);
                        }
                    }
                    else if (strs[0].Equals("extra"))
                    {
                        TJLog("===== 额外配置 =====\n" + result);
                        // Each extra message rebuilds the map from scratch, so a type missing from
                        // the new list drops out.
                        extraDic.Clear();
                        result = result.Replace("extra:", string.Empty);
                        try
                        {
                            // Expects a JSON array of objects. An element such as
                            // {"adType":"banner","adRate":50} adds AdType.banner mapped to the raw
                            // adRate object; elements missing either key are passed over.
                            List<object> res = BelviNia.Tools.TJMiniJSON.Json.Deserialize(result) as List<object>;
                            for (int i = 0; i < res.Count; i++)
                            {
                                Dictionary<string, object> tmp = res[i] as Dictionary<string, object>;
                                if (tmp.ContainsKey("adType") && tmp.ContainsKey("adRate"))
                                {
                                    // Enum.Parse is case-sensitive, and Add throws on a type
                                    // already present. An unknown or miscased name, or a repeated
                                    // type, is caught and skipped while the rest of the list still
                                    // loads.
                                    try { extraDic.Add((AdType)Enum.Parse(typeof(AdType), tmp["adType"].ToString()), tmp["adRate"]); }
                                    catch (Exception) { }
                                }
                            }
                            if (extraDic.ContainsKey(AdType.aliRed))
                            {
                                // When an aliRed entry exists, the text of its value is passed to
                                // TJTools.CopyString.
                                TJAndroid.Tools.TJTools.Instance.CopyString(extraDic[AdType.aliRed].ToString());
                            }
                            // Reached only if the whole list was walked without an exception. An
                            // exception caught by the outer try skips the handler and leaves
                            // extraDic holding whatever was added before it.
                            if (adLocCallBackList.ContainsKey(ConfigType.extra))
                            {
                                adLocCallBackList[ConfigType.extra](result);
                                adLocCallBackList.Remove(ConfigType.extra);
                            }
                        }
                        catch (Exception) { }
                    }
                    else if (strs[0].Equals("wxmini"))
                    {
                        TJLog("===== 微信配置 =====\n" + result);
                        result = result.Replace("wxmini:", string.Empty);
                        // Keeps the raw payload after the prefix as the wxmini string.
                        weixinConfig = result;
                        if (adLocCallBackList.ContainsKey(ConfigType.wxmini))
                        {
                            adLocCallBackList[ConfigType.wxmini](result);
                            adLocCallBackList.Remove(ConfigType.wxmini);
                        }
                    }
                    break;
            }
            // Runs for every message except "config:", which returned earlier.
            TJLog("广告开关回调：" + this.adLocState);
        }

        public AdLocState GetAdLocState()
        {
            return this.adLocState;
        }

        /// <summary>
        /// Returns the field itself, not a copy. Callers see it cleared and refilled by the next
        /// extra message, and any change they make alters this instance's state.
        /// </summary>
        public Dictionary<AdType, object> GetAdExtraDic()
        {
            return this.extraDic;
        }
        #endregion

        #region 枚举
        /// <summary>
        /// Starts as UnInit, and OnADLocCallBack only ever moves it to Open or Close; nothing in
        /// this class sets UnUse.
        /// </summary>
        public enum AdLocState
        {
            /// <summary>
            /// 未使用
            /// </summary>
            UnUse,
            /// <summary>
            /// 请求未返回
            /// </summary>
            UnInit,
            /// <summary>
            /// 链接打开
            /// </summary>
            Open,
            /// <summary>
            /// 链接关闭
            /// </summary>
            Close
        }

        /// <summary>
        /// Keys for SetCallBack, one per message kind in OnADLocCallBack: adState for the bare
        /// words "on", "off" and "error", then the "value:", "extra:" and "wxmini:" prefixes in
        /// that order.
        /// </summary>
        public enum ConfigType
        {
            adState,
            promo,
            extra,
            wxmini
        }

        public enum AdType
        {
            banner,
            inters,
            splash,
            aliRed
        }

        /// <summary>
        /// GetModuleState uses the member names verbatim as keys into the "config" JSON map, so
        /// renaming a member changes which key is read.
        /// </summary>
        public enum ModuleType
        {
            hutui,
            wugan,
            lockscreen,
            gdt,
            yixin,
        };

        #endregion
    }

}
