/*
 * Enlarges the knife image near x = 0 and shrinks it farther out.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIKnife : MonoBehaviour
{
    private int ID;
    public Image KnifeImg;

    private void Awake()
    {
        ID = transform.GetSiblingIndex();
        KnifeImg.SetNativeSize();
    }

    private void Update()
    {
        float scale;

        // The scale is 4^-|x|, so x = 0 gives 1.5 and |x| = 1 gives 0.75, and it never goes below
        // 0.5.
        scale = Mathf.Pow(4, transform.position.x * ( transform.position.x < 0? 1 : -1 ));
        KnifeImg.transform.localScale = Vector3.one * (0.5f + scale);
    }

}
