/*
 * Only exposes a GameObject field to be assigned in the Inspector.
 */
using UnityEngine;
using UnityEngine.UI;

public class FinishEffect : MonoBehaviour
{
    public GameObject FinishEffectobj;
}
