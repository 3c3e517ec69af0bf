/*
 * Forces the assigned Graphic to rebuild its vertices every frame; Reset fills the field from this
 * GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetDirty : MonoBehaviour
{
    public Graphic m_graphic;

    void Reset()
    {
        m_graphic = GetComponent<Graphic>();
    }

    void Update()
    {
        m_graphic.SetVerticesDirty();
    }
}
