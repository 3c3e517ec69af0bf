/*
 * Tints UI text with a two-colour gradient along the direction set by m_angle, multiplied into
 * each vertex's existing colour.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("UI/Effects/Text Gradient")]
public class UITextGradient : BaseMeshEffect
{
    [Range(-180f, 180f)]
    public float m_angle;
    public Color m_color1 = Color.white;
    public Color m_color2 = Color.white;

    public override void ModifyMesh(VertexHelper vh)
    {

        if (!enabled)
        {
            return;
        }

        Vector2 dir = UIGradientUtils.RotationDir(m_angle);

        // Calculate color values
        var matrix = UIGradientUtils.LocalPositionMatrix(new Rect(0f, 0f, 1f, 1f), dir);

        UIVertex vertex = new UIVertex();
        for (int i = 0; i < vh.currentVertCount; i++)
        {
            vh.PopulateUIVertex(ref vertex, i);
            // Positions repeat every four vertices, so each glyph quad gets the whole gradient. A
            // location.y of 0 gives m_color2 and a location.y of 1 gives m_color1.
            Vector2 position = UIGradientUtils.VerticePositions[i % 4];
            Vector2 location = matrix * position;
            vertex.color *= Color.Lerp(m_color2, m_color1, location.y);
            vh.SetUIVertex(vertex, i);
        }
    }

}
