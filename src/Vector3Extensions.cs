/*
 * Scales each Vector3 component by its own factor, returning a new vector.
 */
using UnityEngine;

public static class Vector3Extensions
{
    public static Vector3 Multiply(this Vector3 value, float x, float y, float z)
    {
        return new Vector3(value.x * x, value.y * y, value.z * z);
    }
}
