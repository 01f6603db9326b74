/*
 * Axis-aligned rectangle hit test used by the touch testers. It stores four edges and reports
 * whether a point lies inside them.
 */
using UnityEngine;

public class Border
{

    private float top;
    private float bottom;
    private float left;
    private float right;

    public Border(float top, float bottom, float left, float right)
    {
        this.top = top;
        this.bottom = bottom;
        this.left = left;
        this.right = right;
    }

    public bool ContainPoint(Vector2 position)
    {

        // Every comparison is strict, so a point exactly on an edge counts as outside.
        if(position.y > bottom && position.y < top && position.x > left && position.x < right)
        {
            return true;
        }

        return false;
    }

    public override string ToString()
    {
        return $"top:{top}, bottom:{bottom}, left:{left}, right:{right}";
    }
}
