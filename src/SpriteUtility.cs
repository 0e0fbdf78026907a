/*
 * Builds a Mesh from a sprite's own geometry. Vertices are widened to Vector3, triangle indices
 * are widened from ushort to int, and UVs are copied. Every vertex gets the same color, white or
 * the one given. The Path, Name and Sprite fields are not read by either static method.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class SpriteUtility : MonoBehaviour {
    public string Path;
    public string Name;
    public Sprite Sprite;
    
    public static Mesh CreateMesh(Sprite sprite)
    {
        Mesh result = new Mesh();
        List<Vector3> vertices = new List<Vector3>();
        List<int> triangles = new List<int>();
        foreach (Vector2 item in sprite.vertices)
        {
            // The implicit Vector2-to-Vector3 conversion sets z to 0.
            vertices.Add(item);
        }

        foreach (ushort item in sprite.triangles)
        {
            triangles.Add(item);
        }
        result.vertices = vertices.ToArray();
        // Vertices are assigned before triangles because Mesh checks indices against the current
        // vertex count.
        result.triangles = triangles.ToArray();
        result.uv = sprite.uv;
        // One color per vertex; for example, a four-vertex quad gets four white entries.
        result.colors = Enumerable.Repeat(Color.white, result.vertices.Length).ToArray();
        return result;
    }

    public static Mesh CreateMesh(Sprite sprite, Color color)
    {
        Mesh result = new Mesh();
        List<Vector3> vertices = new List<Vector3>();
        List<int> triangles = new List<int>();

        foreach (Vector2 item in sprite.vertices)
        {
            vertices.Add(item);
        }

        foreach (ushort item in sprite.triangles)
        {
            triangles.Add(item);
        }
        result.vertices = vertices.ToArray();
        result.triangles = triangles.ToArray();
        result.uv = sprite.uv;
        result.colors = Enumerable.Repeat(color, result.vertices.Length).ToArray();
        return result;
    }

}
