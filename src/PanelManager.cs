/*
 * Keeps a stack of panel controllers under MainCanvas, where only the top panel stays active.
 * Awake looks up one SceneCtrl per enum value by child name and opens StartPanel. OpenPanel either
 * pushes a panel or, if it is already stacked, pops the panels above it. Each push or pop reorders
 * siblings and visibility through UILayerSet. The stack is static, so it is shared by every
 * PanelManager and outlives any one of them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PanelManager : MonoSingleMode<PanelManager> 
{
    /// <summary>
    /// 场景堆栈
    /// </summary>
    private static Stack<SceneCtrl> mSceneStack=new Stack<SceneCtrl>();
    /// <summary>
    /// 场景对象数组
    /// </summary>
    public SceneCtrl[] mSceneCtrlArray;

    public Transform MainCanvas;

    /// <summary>
    /// 场景枚举
    /// </summary>
    public enum mSceneNameEnum
    {
        StartPanel = 0,
        GameOverPanel,
        GamePanel,
        SceneCount,

    }

    void Awake()
    {
        // SceneCount is the last enum member, so its value is the panel count, 3. Each enum name
        // must match a child path under MainCanvas; otherwise Find returns null and GetComponent
        // throws.
        mSceneCtrlArray = new SceneCtrl[(int)mSceneNameEnum.SceneCount];
        for (int i = 0; i < (int)mSceneNameEnum.SceneCount; i++)
        {
            mSceneCtrlArray[i] = MainCanvas.transform.Find(((mSceneNameEnum)i).ToString()).GetComponent<SceneCtrl>();
        }
        OpenPanel(mSceneNameEnum.StartPanel);
    }

	void Update ()
    {
	}

    /// <summary>
    /// 打开场景
    /// </summary>
    public void OpenPanel(mSceneNameEnum sceneName,object[] showParams=null)
    {
        // A panel already on the stack is never pushed twice; the panels above it are hidden
        // instead.
        if (CheckSceneStackContain(sceneName))
        {
            ReturnToExistScene(sceneName,showParams);
        }
        else
        {
            // The new panel goes on top, UILayerSet deactivates the others, and OnOpen then shows
            // it.
            mSceneStack.Push(mSceneCtrlArray[(int)sceneName]);
            UILayerSet(mSceneStack);
            mSceneStack.Peek().OnOpen(showParams);
        }
        PrintSceneStackItem();
    }

    public void HideAllPanel()
    {
        while (mSceneStack.Count > 0)
        {
            HidePanel();
        }
    }

    /// <summary>
    /// 关闭场景
    /// </summary>
    public void HidePanel()
    {
        if (mSceneStack.Count > 0)
        {
            // A null top entry is still popped, so the loop in HideAllPanel keeps shrinking the
            // stack and ends.
            if (mSceneStack.Peek() != null)
            {
                SceneCtrl sceneCtrl = mSceneStack.Pop();
                UILayerSet(mSceneStack);
                sceneCtrl.OnHide();
            }
            else
            {
                Debug.LogError("栈顶元素为空");
                mSceneStack.Pop();
            }
        }
        else
        {
            Debug.LogError("栈为空，没有面板可以隐藏");
        }
        PrintSceneStackItem();

    }

    /// <summary>
    /// 关闭mSceneStack堆栈中，若干个元素（从栈顶开始）
    /// </summary>
   private void HideSceneStep(int step=1,object[] showParams=null)
    {
        // Each step calls HidePanel, which only logs once the stack is empty.
        for(int i=0;i<step;i++)
        {
            HidePanel();
        }

    }

    /// <summary>
    /// 返回已存在的场景
    /// </summary>
    /// <param name="sceneName"></param>
    private void ReturnToExistScene(mSceneNameEnum sceneName,object[] showParams=null)
    {
        if (mSceneStack.Count == 0)
        {
            Debug.LogError("当前栈中没有元素");
            return;
        }

        for (int i = 0; i < mSceneStack.Count; i++)
        {
            // ToArray lists the stack from top to bottom, so i counts the panels above the match.
            // For example, with Game on Start and Start requested, i is 1 and one panel is popped.
            if (mSceneStack.ToArray()[i] ==
                mSceneCtrlArray[(int)sceneName])
            {
                HideSceneStep(i, showParams);
                break;
            }
        }
    }

    /// <summary>
    /// 检查场景栈中是否已经包含场景对象
    /// </summary>
    /// <param name="sceneName"></param>
    /// <returns></returns>
    private bool CheckSceneStackContain(mSceneNameEnum sceneName)
    {
        if (mSceneStack.Count == 0)
        {
            return false;
        }
        for(int i=0;i<mSceneStack.Count;i++)
        {
            // Matches by reference against the controller stored for that enum value.
            if (mSceneStack.ToArray()[i]==
                mSceneCtrlArray[(int)sceneName])
            {
                return true;
            }
        }
        return false;
    }
 
    private void PrintSceneStackItem()
    {
        if (mSceneStack.Count == 0)
        {
            Debug.Log("当前栈中没有元素");
            return;
        }
        else
        {
            for (int i = 0; i < mSceneStack.Count; i++)
            {
            }
        }
    }


    /// <summary>
    /// 场景层级设置
    /// </summary>
    /// <param name="panelLogicOrder"></param>
    private void UILayerSet(Stack<SceneCtrl> panelLogicOrder)
    {
        if (panelLogicOrder.Count <= 0)
        {
            return;
        }
        // Goes from the bottom entry (the last array index) to the top, making each the last
        // sibling, so the top panel is drawn over the rest. Every panel is deactivated, and then
        // only the top one is reactivated.
        for (int i = 0; i < panelLogicOrder.Count; i++)
        {
            panelLogicOrder.ToArray()[panelLogicOrder.Count - 1 - i].transform.SetAsLastSibling();
            panelLogicOrder.ToArray()[panelLogicOrder.Count - 1-i].gameObject.SetActive(false);
        }
        panelLogicOrder.Peek().gameObject.SetActive(true);
    }
}
