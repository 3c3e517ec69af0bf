/*
 * Receives the config string pushed from native code, keeps it in the static Manager.config and
 * spreads its parts into TJCfg. TJLocation_OnCallback expects "method:payload", and for "config"
 * the payload is JSON for ConfigData. Its adRate and moduleState fields are JSON text that is
 * parsed a second time and applied as ad ratios and module states. Afterwards TJCfg.adOpen is set
 * when ad is "on", TJCfg.config is marked and TJCfg.WaitForData(null) is called, the same call
 * that ChannelPromo uses to wait for this data.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Globalization;
using VELMENEX.DevKit;
using UnityEngine;
namespace VELMENEX.SDK.TJLocation
{
    public class Manager : TJCfg.Api
    {
        public string appid;
        AndroidJavaObject jo;
        /// <summary>
        /// Static, so other components such as ChannelPromo read it as Manager.config; it is null
        /// until the first config callback.
        /// </summary>
        public static ConfigData config;
        public override void OnInit()
        {
        }
        void Start()
        {
            DoInit();
            
        }

        public void TJLocation_OnCallback(string result)
        {
            Debug.Log("TJLocation_OnCallback = " + result);
            // Example: "config:{...}" gives index 7, method "config" and a payload starting at
            // index 7. A message without a colon gives index 0, and one ending in a colon gives an
            // index equal to its length; both are ignored.
            int index =  result.IndexOf(':') + 1;
            if(index>0 && index < result.Length)
            {
                string method = result.Substring(0, index - 1);
                switch(method)
                {
                    case "config":
                        result = result.Substring(index);
                        Debug.Log("result = " + result);
                        // Every ConfigData field is a string, and the nested lists arrive as JSON
                        // text inside it.
                        config = JsonConvert.DeserializeObject<ConfigData>(result);   
                        if (config.adRate != null)
                        {
                            List<AdRateData> adRateState = JsonConvert.DeserializeObject<List<AdRateData>>(config.adRate);   
                            foreach (var e in adRateState)
                            {
                                // Parsed with the invariant culture, so "0.5" reads as one half
                                // whatever the device locale is.
                                TJCfg.SetAdsRatio(e.adType, float.Parse(e.adRate, CultureInfo.InvariantCulture));
                            }                            
                        }
                        if (config.moduleState != null)
                        {
                            List<ModuleStateData> moduleState = JsonConvert.DeserializeObject<List<ModuleStateData>>(config.moduleState);
                            foreach (var e in moduleState)
                            {
                                TJCfg.SetModuleState(e.type, e.state);
                            }
                        }
                        // Only the exact string "on" switches ads on; nothing here switches adOpen
                        // off.
                        if (config.ad == "on")
                        {
                            TJCfg.adOpen = true;
                        }
                        // Ratios, module states and adOpen are all set before the config flag and
                        // the WaitForData call, so anything waiting on the data sees them.
                        TJCfg.config = true;
                        TJCfg.WaitForData(null);
                        
                        break;
                    
                }
            }                    
        }

        private class PromoData
        {
            public string promoName;
            public string promoState;
            public string showStyle;
            public string promoImgLinks;
            public string promoLink;
        }

        private class ExtraData
        {
            public string adType;
            public string adRate;
        }

        private class AliRedData
        {
            public string aliRedState;
            public string aliRedCode;
            public string aliRedImgLink;
        }

        private class AdRateData
        {
            public string adType;
            public string adRate;
        }

        private class ModuleStateData
        {
            public string type;
            public string state;
        }

        /// <summary>
        /// Field names match the JSON keys; adRate, moduleState and channelPromo hold nested JSON
        /// as text.
        /// </summary>
        public class ConfigData
        {
            public string promoIntersRate;
            public string promos;
            public string extra;
            public string aliRed;
            public string adRate;
            public string moduleState;
            public string channelPromo;

            public string ad;
        }


    }
}
