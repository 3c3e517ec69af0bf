/*
 * Fetches an ad image URL and a click-through URL from an Android Java object at Start, loads the
 * image as a GIF in a coroutine, passes the GIF's width and height to FixAspectRatio, and opens
 * the click-through URL when the object is clicked. The default sprite stays shown until loading
 * ends and useDefault is false.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using BelviNia.TJAndroid.Tools;

public class TuiaAdsController : MonoBehaviour {
    public bool useDefault = true;
    public GameObject DefaultSprite;
    public MeshRenderer GifRender;
    public int Order;
    private string ImageUrl = string.Empty;
    public string appKey = "YOUR_TUIA_APP_KEY";
    public string appSecret = "YOUR_TUIA_APP_SECRET";
    public string adslotId = "YOUR_TUIA_ADSLOT_ID";

    private UniGifTexture uniGifTexture;
    private FixPlaneAspectRatio fixAspect;

    private string ActivityUrl = "http://engine.tuicoco.com/index/activity?appKey=YOUR_TUIA_APP_KEY&adslotId=YOUR_TUIA_ADSLOT_ID";

    /// <summary>
    /// Blocks a second GIF load from Start while ViewGifCoroutine runs; cleared when it ends.
    /// </summary>
    private bool mutex;

    private void Awake() {
        DefaultSprite.SetActive(true);
        GifRender.enabled = false;
    }

    void Start () {
        uniGifTexture = GetComponent<UniGifTexture>();
        fixAspect = GetComponent<FixPlaneAspectRatio>();

        AndroidJavaObject jo = new AndroidJavaObject("com.tuia.ads.Main");
        // init must run before the image and activity URLs are queried.
        jo.Call("init", appKey, appSecret, adslotId);

        ImageUrl = jo.Call<string>("getAdsImage");

        var tempActivityUrl = jo.Call<string>("getAdsActivity");
        jo.Dispose();

        // A null or empty result keeps the field's initial activity URL.
        if (tempActivityUrl != null && tempActivityUrl.Length > 0) // 避免使用默认的字符串
        {
            ActivityUrl = tempActivityUrl;
        }

        if (!mutex && uniGifTexture != null)
        {
            mutex = true;

            uniGifTexture.Stop();
            StartCoroutine(ViewGifCoroutine());
        }
    }

    //点击时打开活动页面
    void OnMouseDown()
    {
        TJTools.Instance.OpenUrl(ActivityUrl);
    }

    //访问Gif
    private IEnumerator ViewGifCoroutine()
    {
        yield return StartCoroutine(uniGifTexture.SetGifFromUrlCoroutine(ImageUrl, true));
        fixAspect.FixAspectRatio(uniGifTexture.width, uniGifTexture.height);
        mutex = false;

        // With useDefault true, the default sprite stays visible after loading.
        if (!useDefault)
        {
            GifRender.enabled = true;
            DefaultSprite.SetActive(false);
        }
    }

}
