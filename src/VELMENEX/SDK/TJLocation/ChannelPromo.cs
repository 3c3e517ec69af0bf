/*
 * Shows one cross-promotion icon picked from a JSON list in the shared config, rotating through
 * the entries so that each is picked roughly in proportion to its weight. Start hides the object
 * and hands LoadChannelPromo to TJCfg.WaitForData. LoadChannelPromo parses
 * Manager.config.channelPromo, drops entries without a positive integer weight, seeds the static
 * show counters once, then activates the object and calls ShowIcon. ShowIcon picks the entry with
 * the lowest counter, advances that counter and loads the icon through GetSprite, whose sprite
 * cache is static and so shared by every instance. OnClick reports the click, opens the promoted
 * app and moves on to the next pick, while the icon shakes every 2.5 seconds for as long as it is
 * enabled.
 */
using Newtonsoft.Json;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
namespace VELMENEX.SDK.TJLocation
{
    public class ChannelPromo : MonoBehaviour
    {

        static bool awake = false;
        public Image iconImage;
        /// <summary>
        /// Parsed promo entries, shared across instances and replaced each time LoadChannelPromo
        /// finds a config.
        /// </summary>
        static List<ChannelPromoData> channelPromoList;
        /// <summary>
        /// Running counter per package name, raised by 1/promoValue each time that entry is picked;
        /// static and created only once, so counts carry over when the object is created again.
        /// </summary>
        static Dictionary<string, float> showDic;
        /// <summary>
        /// Entry last picked by ShowIcon; the sprite callback and OnClick both read it.
        /// </summary>
        ChannelPromoData currentPromo;
        /// <summary>
        /// Downloaded sprites keyed by URL; only successful downloads are stored.
        /// </summary>
        static Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();
        const string reyunAppid = "YOUR_REYUN_APP_ID";
        /// <summary>
        /// Field names match the JSON keys; promoValue is the weight kept as text.
        /// </summary>
        private class ChannelPromoData
        {
            public string promoName;
            public string promoPackageName;
            public string promoIconUrl;
            public string promoValue;
            public string channelPackage;
            public string channelRule;
        }

        private void Awake()
        {
        }
        private void Start()
        {
            gameObject.SetActive(false);           
            // LoadChannelPromo reads Manager.config, so it is deferred through TJCfg.WaitForData.
            TJCfg.WaitForData(LoadChannelPromo);
        }
        void ShowIcon()
        {
            // The counters are copied into a list and sorted ascending, so list[0] is the package
            // with the lowest counter; the relative order of tied counters is not fixed by
            // List.Sort.
            List<KeyValuePair<string, float>> list = new List<KeyValuePair<string, float>>();
            foreach (var e in showDic)
            {
                list.Add(e);
            }
            list.Sort((a, b) =>
            {
                if (a.Value > b.Value) return 1;
                else if (a.Value < b.Value) return -1;
                else return 0;
            });
            foreach (var e in list)
            {
                Debug.Log(e.Key + " = " + e.Value);
            }
            foreach (var e in channelPromoList)
            {
                // Matches by package name, so if two entries share a package the first one in the
                // list is used and both share one counter.
                if (e.promoPackageName == list[0].Key)
                {
                    currentPromo = e;
                    // Example: promoValue "4" adds 0.25 per pick and promoValue "1" adds 1, so the
                    // first entry comes up about four times for each time the second does.
                    showDic[currentPromo.promoPackageName] += 1f / float.Parse(currentPromo.promoValue);
                    break;
                }
            }
            
            // The icon stays invisible and ignores clicks until its sprite arrives.
            iconImage.color = Color.clear;
            iconImage.raycastTarget = false;
            StartCoroutine(GetSprite(currentPromo.promoIconUrl, (sprite) =>
            {
                // A failed download keeps the icon hidden and reports no show.
                if (sprite == null)
                {
                    return;
                }
                iconImage.sprite = sprite;
                iconImage.preserveAspect = true;
                iconImage.color = Color.white;
                iconImage.raycastTarget = true;
                // The show is reported only once the icon is visible, with the entry's
                // channelPackage as the channel argument.
                TJReYunAPI.Event(reyunAppid, SystemInfo.deviceUniqueIdentifier, currentPromo.channelPackage, SystemInfo.deviceUniqueIdentifier, "Show-" + currentPromo.promoPackageName);
            }));
        }
        public void OnClick()
        {
            // The click is reported first; after opening the app, ShowIcon replaces the current
            // promo with the next pick.
            TJReYunAPI.Event(reyunAppid, SystemInfo.deviceUniqueIdentifier, currentPromo.channelPackage, SystemInfo.deviceUniqueIdentifier, "Click-" + currentPromo.promoPackageName);
            BelviNia.TJAndroid.Tools.TJTools.Instance.OpenApp(currentPromo.promoPackageName);
            ShowIcon();
        }
        IEnumerator GetSprite(string url, System.Action<Sprite> action)
        {
            // A cached URL still waits one frame before the callback runs.
            if (sprites.ContainsKey(url))
            {
                yield return 1;
                action.Invoke(sprites[url]);
            }
            else
            {
                WWW www = new WWW(url);
                yield return www;
                // A failed download passes null and is not cached, so the next request for that
                // URL downloads it again.
                if (string.IsNullOrEmpty(www.error) && www.texture != null)
                {
                    // The sprite covers the whole texture with a centred pivot.
                    sprites[url] = Sprite.Create(www.texture, new Rect(0, 0, www.texture.width, www.texture.height), new Vector2(0.5f, 0.5f));
                    action.Invoke(sprites[url]);
                }
                else
                {
                    action.Invoke(null);
                }
            }
        }
        private void OnEnable()
        {
            // Unity stops this object's coroutines when its GameObject is deactivated, so a new
            // loop is started on each enable.
            StartCoroutine(CycleAnim());
        }
        IEnumerator CycleAnim()
        {
            while (true)
            {
                // Started without waiting for it to finish; a 0.75 second shake inside a 2.5
                // second period means shakes never overlap.
                StartCoroutine(ShakeAnim());
                yield return new WaitForSeconds(2.5f);
            }
        }
        IEnumerator ShakeAnim()
        {
            float t = 0f;
            while (t <= 0.75f)
            {
                // Damped sine: 6πt gives 2.25 swings over 0.75 s while the amplitude falls
                // linearly from 25 degrees to 0. Example: at t = 0.0833 the sine is 1 and the
                // angle is 25 × 0.889 ≈ 22.2 degrees.
                transform.eulerAngles = Vector3.forward * Mathf.Sin(t * 6 * Mathf.PI) * 25 * (1 - t / 0.75f);
                yield return 1;
                t += Time.deltaTime;
            }
            // The last frame can stop partway through a swing, so the rotation is reset at the
            // end.
            transform.eulerAngles = Vector3.zero;
        }

        private void LoadChannelPromo()
        {
            // With no channelPromo in the config nothing happens, and the object stays inactive
            // from Start.
            if (Manager.config.channelPromo!=null)
            {
                channelPromoList = JsonConvert.DeserializeObject<List<ChannelPromoData>>(Manager.config.channelPromo);
                List<ChannelPromoData> list = new List<ChannelPromoData>();
                foreach (var e in channelPromoList)
                {
                    // Entries whose promoValue is missing, not an integer, zero or negative are
                    // collected and removed afterwards, because the list can't change while it is
                    // enumerated. Example: "2" stays, while "0", "-1", "1.5" and "abc" are
                    // removed.
                    int temp = 0;
                    int.TryParse(e.promoValue, out temp);
                    if (temp<= 0)
                    {
                        list.Add(e);
                    }
                }
                foreach (var e in list)
                {
                    channelPromoList.Remove(e);
                }
                // The icon is shown only when ads are on and at least one entry is left; otherwise
                // the GameObject is destroyed.
                if (TJCfg.adOpen && channelPromoList.Count > 0)
                {
                    // The counters and the start event are set up only on the first load with a
                    // valid list.
                    if (showDic == null)
                    {
                        showDic = new Dictionary<string, float>();
                        foreach (var e in channelPromoList)
                        {
                            showDic[e.promoPackageName] = 0;
                        }
                        TJReYunAPI.Event(reyunAppid, SystemInfo.deviceUniqueIdentifier, "all", SystemInfo.deviceUniqueIdentifier, "ChannelPromo-Start");
                    }
                    gameObject.SetActive(true);
                    ShowIcon();
                }
                else
                {
                    Destroy(gameObject);
                }
            }
            
        }
    }
}
