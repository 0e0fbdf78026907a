/*
 * Holds two Vector3 values as a key and value pair, built either from two vectors or from six
 * floats.
 */
using UnityEngine;

//=========================================== VectorPair_Struct
public struct VecPair
{
    public Vector3 Key;
    public Vector3 Value;

    public VecPair(Vector3 key, Vector3 value)
    {
        Key = key;
        Value = value;
    }

    public VecPair(float x1, float y1, float z1, float x2, float y2, float z2)
    {
        Key = new Vector3(x1, y1, z1);
        Value = new Vector3(x2, y2, z2);
    }
}
