/*
 * Snaps a horizontal ScrollRect to whole pages, one page per content child. PointUp arms Update to
 * wait until horizontal speed drops below 150. CheckPage then picks the nearest page, nudged by
 * the drag direction, and tweens the normalized position there.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class mScrollRect : MonoBehaviour
{
    private ScrollRect mSR;
    private int Page;
    private int CurrentPage;
    private bool bo_checkSR;
    private float Offset
    {
        get
        {
            // Half a page in normalized units; with 5 pages, PageOffset is 0.25 and Offset is
            // 0.125.
            return 1f/ (2 * (Page-1));
        }
    }
    private float PageOffset
    {
        get
        {
            return 1f/ (Page-1);
        }
    }
    private Tweener mTweener;
	void Awake ()
    {
        mSR = GetComponent<ScrollRect>();
        Page = mSR.content.childCount;
        Debug.Log("PageCount:"+Page);
    }

    void Start ()
    {
	}

    void OnEnable()
    {
        mSR.enabled = false;
        // Restores the saved page each time the object is enabled.
        mSR.horizontalNormalizedPosition = CurrentPage * PageOffset;
        mSR.enabled = true;
    }

    public void PointDown()
    {
        mTweener.Kill();
        bo_checkSR = false;
    }

    public void PointUp()
    {
        bo_checkSR = true;
    }

	void Update ()
    {
		if(bo_checkSR)
        {
            if(Mathf.Abs(mSR.velocity.x)<150)
            {
                mSR.velocity = Vector2.zero;
                bo_checkSR = false;
                CheckPage();
            }
        }
	}

    /// <summary>
    /// 页面自动对齐方法
    /// </summary>
    public void CheckPage()
    {
        float curPos = mSR.horizontalNormalizedPosition;
        float curVector = mSR.velocity.x;
        mSR.velocity =Vector2.zero;
        // Counts half pages and rounds odd counts up, so passing a page's midpoint picks the next
        // page. With 5 pages, 0.3 gives 2 half pages (page 1), and 0.4 gives 3, rounded to 4 (page
        // 2).
        int halfPages = (int)(curPos / Offset);
        halfPages = (halfPages%2)!=0? halfPages + 1: halfPages;
        int targetPage = halfPages / 2;
        if (targetPage == CurrentPage)
        {
            //运动趋势加入判断，防止滚动视图定住
            if (curVector<-5 && curPos > (CurrentPage*PageOffset))
            {
                targetPage = CurrentPage + 1;
            }
            else if (curVector >5 && curPos < (CurrentPage* PageOffset))
            {
                targetPage = CurrentPage - 1;
            }
        }
        targetPage = Mathf.Clamp(targetPage, 0, Page-1);
        // Tweens a local copy of the position and writes it into the ScrollRect on each update;
        // CurrentPage changes at tween start.
        mTweener=DOTween.To(() => curPos, x => curPos = x, targetPage * PageOffset, 0.15f).OnStart(()=>{ CurrentPage = targetPage;
             Debug.Log("CurrentPage:"+CurrentPage);
        }).OnUpdate(()=> { mSR.horizontalNormalizedPosition = curPos; });
    }
}
