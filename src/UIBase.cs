using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIBase : MonoBehaviour
{
    public enum ButtonAniType
    {
        shake,
    }

    /// <summary>
    /// A click plays the button's animation, then runs the action.
    /// </summary>
    protected void BindButton(Button button, Action action, ButtonAniType aniType)
    {
        // Taken once, so a click during a running shake does not start from the swollen scale.
        Vector3 scale = button.transform.localScale;
        button.onClick.AddListener(() =>
        {
            switch (aniType)
            {
                case ButtonAniType.shake:
                    // Scale swells by a tenth and back.
                    DOTween.To(() => 1f, x => button.transform.localScale = scale * x, 1.1f, 0.1f).SetLoops(2, LoopType.Yoyo);
                    break;
            }
            action();
        });
    }
}
