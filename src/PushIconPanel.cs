/*
 * Shows a cross-promotion icon ad from the native mini-ad module and hides it again. PushIconShow
 * waits before checking readiness, and waits longer before the first successful show. It then
 * fills icon_image with the module's sprite and reports the display. A click reports itself and
 * then closes the icon. Closing hides both images and asks the module to refresh its icon data for
 * the next show.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PushIconPanel : MonoBehaviour
{
    /// <summary>
    /// Set by whichever panel last ran Awake, so other code can reach it without holding a
    /// reference.
    /// </summary>
    public static PushIconPanel Instance = null;

    public Image icon_image;
    public Image icon_close;

    /// <summary>
    /// Static, so only the first successful show in a session gets the extra 3-second wait.
    /// </summary>
    static bool HasShowPushAd = false;

    // Use this for initialization
    void Awake()
    {
        Instance = this;
        Debug.Log("----------PushIconPanel-------awake-----------------");
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void PushIconShow()
    {
        StartCoroutine(PushMiniIconAdShow());
    }

    IEnumerator PushMiniIconAdShow()
    {
        if (!HasShowPushAd)
            yield return new WaitForSeconds(3f);

        // An icon that is not ready gets a single extra 2-second wait and one recheck. If it is
        // still not ready, nothing is shown.
        if (!BelviNia.TJAndroid.TJMiniAd.TJMain.Instance.isIconReady())
            yield return new WaitForSeconds(2f);

        if (TJCfg.adOpen)
        {
            if (BelviNia.TJAndroid.TJMiniAd.TJMain.Instance.isIconReady())
            {
                Debug.Log("-----------互推Icon准备好--------------");
                HasShowPushAd = true;
                icon_image.enabled = true;
                icon_close.enabled = true;

                icon_image.sprite = BelviNia.TJAndroid.TJMiniAd.TJMain.Instance.GetIconData().iconSprite;

                //图标展示
                BelviNia.TJAndroid.TJMiniAd.TJMain.Instance.ShowIconEvent();

            }
            else
            {
                Debug.Log("-------------互推Icon 没有准备好----------");
            }
        }
    }

    //点击互推icon的url;
    public void PushIconClickUrl()
    {
        BelviNia.TJAndroid.TJMiniAd.TJMain.Instance.ClickIconEvent();
        PushIconClose();
    }

    //点击关闭互推的icon
    public void PushIconClose()
    {
        StartCoroutine(PushIconDelayClose());
    }


    IEnumerator PushIconDelayClose()
    {
        yield return new WaitForSeconds(0.1f);

        // If the icon was never made visible, closing waits 2 more seconds before hiding it and
        // refreshing the ad data.
        if (!icon_image.enabled)
            yield return new WaitForSeconds(2);

        Debug.Log("-------互推结束--------------------------");
        icon_image.enabled = false;
        icon_close.enabled = false;

        BelviNia.TJAndroid.TJMiniAd.TJMain.Instance.FreshAdData(BelviNia.TJAndroid.TJMiniAd.ADTYPE.icon);
        BelviNia.TJAndroid.TJMiniAd.TJMain.Instance.FreshIcon();

        icon_image.enabled = false;
        icon_close.enabled = false;
    }

}
