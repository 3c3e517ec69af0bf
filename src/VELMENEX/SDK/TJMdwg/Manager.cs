/*
 * Once the config data is available, starts a native Android module with the inspector key, but
 * only when ads are on and the wugan module is enabled.
 */
using VELMENEX.DevKit;
using UnityEngine;

namespace VELMENEX.SDK.TJMdwg
{
	public class Manager : KBI<Manager> 
	{
        public string key;
        
        AndroidJavaObject jo;
		void Start() 
		{
            TJCfg.WaitForData(() =>
            {
                if (TJCfg.adOpen)
                {
                    if (TJCfg.GetModuleState(TJCfg.ModuleType.wugan))
                    {
                        jo = new AndroidJavaObject("com.tj.mdwg.Main");
                        jo.Call("Init", key);
                    }
                }
            });
        }
	}
}
