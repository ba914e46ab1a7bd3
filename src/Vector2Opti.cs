/*
 * Distance stores the x and z differences in the one shared static vector and returns the square
 * root of their squares. For (3, 9, 4) and (0, 0, 0) it returns 5, ignoring the 9.
 */
using System;
using UnityEngine;

/// <summary>
/// Flat distance on the horizontal plane, ignoring height.
/// </summary>
[Serializable]
public class Vector2Opti
{
    public float x;
    public float z;

    public static Vector2Opti vector = new Vector2Opti(0f, 0f);

    public Vector2Opti(float x, float z)
    {
        this.x = x;
        this.z = z;
    }

    public static float Distance(Vector3 a, Vector3 b)
    {
        vector.x = a.x - b.x;
        vector.z = a.z - b.z;
        return (float)Math.Sqrt(vector.x * vector.x + vector.z * vector.z);
    }
}
