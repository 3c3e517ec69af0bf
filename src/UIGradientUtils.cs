using UnityEngine;

public static class UIGradientUtils
{
    /// <summary>
    /// Maps a position to the gradient's space: y runs 0..1 along the direction across the rect.
    /// </summary>
    public struct Matrix2x3
    {
        public float m00, m01, m02, m10, m11, m12;

        public static Vector2 operator *(Matrix2x3 m, Vector2 v)
        {
            return new Vector2(m.m00 * v.x + m.m01 * v.y + m.m02, m.m10 * v.x + m.m11 * v.y + m.m12);
        }
    }

    /// <summary>
    /// Quad corners in UIVertex order: top-left, top-right, bottom-right, bottom-left.
    /// </summary>
    public static readonly Vector2[] VerticePositions = { new Vector2(0, 1), new Vector2(1, 1), new Vector2(1, 0), new Vector2(0, 0) };

    public static Vector2 RotationDir(float angle)
    {
        float rad = angle * Mathf.PI / 180;
        return new Vector2(Mathf.Cos(rad), Mathf.Sin(rad));
    }

    public static Matrix2x3 LocalPositionMatrix(Rect rect, Vector2 dir)
    {
        // Centred, scaled to a unit square, then projected across (x) and along (y) dir.
        float cx = rect.x + rect.width / 2;
        float cy = rect.y + rect.height / 2;
        Matrix2x3 m = new Matrix2x3();
        m.m00 = dir.y / rect.width;
        m.m01 = -dir.x / rect.height;
        m.m02 = 0.5f - m.m00 * cx - m.m01 * cy;
        m.m10 = dir.x / rect.width;
        m.m11 = dir.y / rect.height;
        m.m12 = 0.5f - m.m10 * cx - m.m11 * cy;
        return m;
    }
}
