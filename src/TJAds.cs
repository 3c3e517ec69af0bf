/*
 * Chooses a provider from every Api component TJDK returns and shows banner, interstitial and
 * reward ads through it. Public Show methods act only on Android and iOS and go through ShowAds.
 * ShowAds gathers ready providers, sorts them by a weight kept in AdsDic, and passes them to
 * QueueShowAd. QueueShowAd tries them one at a time: on 没有广告 it moves to the next provider, and on
 * each 曝光 it raises the shown provider's weight.
 */
using UnityEngine;
using VELMENEX.DevKit;
using EventType = VELMENEX.DevKit.EventType;

public static class TJAds
{
    public static float CfgRatio2Counter(Type type)
    {
		return Ratio2Counter(TJCfg.GetAdsRatio(type.ToString()));
    }

    // 0 < ratio =< 1
    public static float Ratio2Counter(float ratio)
    {
		// After clamping to 0..1, a ratio r becomes r/(1-r) as the weight added per impression. So
		// 0.5 gives 1, 0.75 gives 3 and 0 gives 0. A ratio of 1 returns -1, which later code
		// treats as a weight of 999.
		ratio = Mathf.Clamp01(ratio);
		if (ratio < 1)
		{
			return 1/(1-ratio)-1;
		}
		return -1;
    }

    public class Param
    {
        public string id;
        public Place place;
        public CallbackInfo cbi = new CallbackInfo();
        public bool extraAd = true;
    }
		
	public enum Type
	{
		banner,
		normal,
		reward1,
		reward2,
		reward3,		
	}

	public enum Place
	{
		LEFT = 3,
		RIGHT = 5,
		CENTER = 17,

		TOP = 48,
		BOTTOM = 80,
	}

	/// <summary>
	/// Weights keyed as "type:instanceID". The field is static, so weights last for the session but
	/// are not saved between launches.
	/// </summary>
	private static System.Collections.Generic.Dictionary<string, float> AdsDic = new System.Collections.Generic.Dictionary<string, float>();	
    private class AdsCount
    {
        private string type;
        public Api ads;

        public AdsCount(string type, Api ads)
        {
            this.type = type;
            this.ads = ads;
        }

        /// <summary>
        /// A missing key reads as 0, so a provider starts at the front until its first impression
        /// adds weight.
        /// </summary>
        public float count
        {
            get
            {
                var key = type + ":" + ads.GetInstanceID();
                if (AdsDic.ContainsKey(key))
                {
                    return AdsDic[key];
                }
                else
                {
                    return 0;
                }
            }
            set
            {
                var key = type + ":" + ads.GetInstanceID();
                AdsDic[key] = value;
            }
        }
    }

    public class Api : KBI<Api>
    {
        public virtual float AdsCounter(Type type)
        {
            return 1;
        }

        public virtual bool ADReady(Param param, Type type)
        {
            return false;
        }

        public virtual void ShowAD(Param param, Type type)
        {   
        }

        public virtual void RemoveAD(Param param, Type type)
        {
        }
    }

    private static Api lastBannerApi;

    private static System.Collections.Generic.List<AdsCount> ReadyAds(Param param, Type type)
    {
        var adss = TJDK.GetComponentsWithInit<Api>();
        var readies = new System.Collections.Generic.List<AdsCount>();
        foreach (var ads in adss)
        {
            var ready = ads.ADReady(param, type);
            Debug.LogWarning(ads.GetType() + " ready = " + ready);
            if (ready)
            {
                var count = new AdsCount(type + "", ads);
                var counter = ads.AdsCounter(type);
                // A counter of 0 pins the weight to -1, ahead of every non-negative weight. A
                // counter of -1 pins it to 999, at the back. Any other counter keeps the
                // accumulated weight.
                if (counter == 0)
                {
                    count.count = -1;
                }
                if (counter == -1)
                {
                    count.count = 999;
                }
                readies.Add(count);
            }
        }
        return readies;
    }

	private static void ShowAds(Param param, Type type)
    {
		switch (type)
		{
		case Type.banner:
		case Type.normal:
			// When freeAd is false, banner and normal ads stop here and no 没有广告 callback runs.
			// Rewards ignore the flag.
			if (!freeAd)
			{
                Debug.Log("freeAd = " + freeAd);
				return;
			}
			break;
		}
        var readies = ReadyAds(param, type);

        // Sorting ascending puts the lowest weight first, so weights 3, 0 and 999 are tried in the
        // order 0, 3, 999. List.Sort is not stable, so ties can come in any order.
        readies.Sort((a, b) =>
        {
            if (a.count > b.count)
            {
                return 1;
            }
            if (a.count < b.count)
            {
                return -1;
            }
            return 0;
        });

        foreach (var ready in readies)
        {
            Debug.LogWarning(ready.ads.GetType() + " = " + ready.count);
        }

        // show ad
        QueueShowAd(readies, param, type);
    }

    private static void QueueShowAd(System.Collections.Generic.List<AdsCount> readies, Param param, Type type)
    {
        if (readies.Count > 0)
        {
            var ad = readies[0];
            readies.RemoveAt(0);
            // The caller's callbacks are saved before this attempt's handlers are added. Falling
            // through restores them, so the next provider does not inherit this provider's 曝光
            // handler.
            var callback = param.cbi.Clone();
            param.cbi.Add(EventType.曝光, () =>
            {
                var counter = ad.ads.AdsCounter(type);
                // Each impression raises the shown provider's weight by its counter, or by 999
                // when the counter is negative, which moves it behind the others next time.
                ad.count += counter < 0 ? 999f : counter;
                Debug.LogWarning(ad.ads.GetType() + " 曝光 counter = " + counter);
            });
            param.cbi.Set(EventType.没有广告, () =>
            {
                param.cbi = callback;
                QueueShowAd(readies, param, type);
            });
            // show
            Debug.LogWarning(ad.ads.GetType() + " show ad");
			switch (type)
			{
			case Type.banner:
				lastBannerApi = ad.ads;
				break;
			default:
				break;
			}
            ad.ads.ShowAD(param, type);
        }
        else
        {
            Debug.LogWarning(type + " no ads");
            // With no ready provider left, the restored 没有广告 callback runs. This is how ShowReward
            // moves on to the next reward type.
            param.cbi.Run(EventType.没有广告);
        }
    }

    public static void ShowBanner()
    {
        ShowBanner(new Param());
    }

	public static void ShowBanner(Param param)
	{	
		Debug.LogWarning("TJAds.ShowBanner");
		switch (Application.platform)
		{
		case RuntimePlatform.Android:
		case RuntimePlatform.IPhonePlayer:
			// The banner that lastBannerApi records is removed first, so a new banner replaces it
			// instead of stacking on top.
			RemoveBanner(param);
            ShowAds(param, Type.banner);
			break;
		}
	}

	public static void RemoveBanner()
	{
		RemoveBanner(new Param());
	}

	public static void RemoveBanner(Param param)
    {
        Debug.LogWarning("TJAds.RemoveBanner");
		if (lastBannerApi != null)
		{
			lastBannerApi.RemoveAD(param, Type.banner);
			lastBannerApi = null;
		}
	}

	public static bool NormalReady()
	{
		return NormalReady(new Param());
	}

	public static bool NormalReady(Param param)
	{
		return ReadyAds(param, Type.normal).Count > 0;
	}

	public static void ShowNormal()
	{
		ShowNormal(new Param());
	}

    public static void ShowNormal(Param param)
    {
        Debug.LogWarning("TJAds.ShowNormal");
        switch (Application.platform)
		{
		case RuntimePlatform.Android:
		case RuntimePlatform.IPhonePlayer:
			ShowAds(param, Type.normal);
			break;
		}
	}

	public static bool RewardReady()
	{
		return RewardReady(new Param());
	}

    public static bool RewardReady(Param param)
    {
		// True if any reward type has a ready provider. The checks stop at the first type that has
		// one.
		return ReadyAds(param, Type.reward1).Count > 0 || ReadyAds(param, Type.reward2).Count > 0 || ReadyAds(param, Type.reward3).Count > 0;
     }

	public static bool freeAd
	{
		get
		{		
            // Stored in PlayerPrefs as a string that defaults to true, so ads stay on until
            // something sets the flag to false.
            return bool.Parse(PlayerPrefs.GetString("TJAds.freeAd", bool.TrueString));
		}
		set
		{
            PlayerPrefs.SetString("TJAds.freeAd", value.ToString());
		}
	}

	public static void ShowReward()
	{
		ShowReward(new Param());
	}

	public static void ShowReward(Param param)
	{
		Debug.LogWarning("TJAds.ShowReward");
		switch (Application.platform)
		{
		case RuntimePlatform.Android:
		case RuntimePlatform.IPhonePlayer:
			var callback = param.cbi.Clone();

            if (param.extraAd)
            {
                // With extraAd set, closing the reward ad also tries an interstitial, which is
                // subject to freeAd.
                param.cbi.Add(EventType.关闭, () =>
                {
                    ShowNormal(new Param());
                });
            }
			// The nested handlers chain fallbacks: reward1 falls back to reward2, then reward3,
			// and then to the caller's own 没有广告 callback from the snapshot.
			param.cbi.Set(EventType.没有广告, () =>
			{
				param.cbi.Set(EventType.没有广告, () =>
				{
					param.cbi.Set(EventType.没有广告, () =>
					{
						callback.Run(EventType.没有广告);
					});
					ShowAds(param, Type.reward3);
				});
				ShowAds(param, Type.reward2);
			});
			ShowAds(param, Type.reward1);
			break;
		default:
			// On other platforms no ad is shown and the reward callback runs at once.
			param.cbi.Run(EventType.发放奖励);
			break;
		}
	}

    private static CallbackInfo wakeUpActions = new CallbackInfo();

    public static void OnWakeUp()
    {
        wakeUpActions.Run(0);
    }

    public static void RegisterWakeUpAction(System.Action action)
    {
        wakeUpActions.Add(0, action);
    }
}
