/*
 * Returns copies of a Vector2 shifted along one axis only, leaving the other component unchanged.
 */
using UnityEngine;

public static class Vector2Extensions
{
    public static Vector2 xDelta(this Vector2 value, float x)
    {
        return new Vector2(value.x + x, value.y);
    }

    public static Vector2 yDelta(this Vector2 value, float y)
    {
        return new Vector2(value.x, value.y + y);
    }
}
