/*
 * At start activates its object and tweens the hand image's local x to 250 and back, forever, with
 * DOTween.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class deactivate : MonoBehaviour
{
  bool isHide;
  
  public Image hand;
    public CanvasGroup canvasGroup;
    void Start()
    {
       gameObject.SetActive(true);
       hand.transform.DOLocalMoveX(250,1).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutSine); 
    }

  void Update()
  {
  }
}
