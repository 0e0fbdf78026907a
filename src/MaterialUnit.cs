/*
 * Writes one value to every listed shader property of a material and reads back only the first.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LitJson;

public class MaterialUnit
{
    public Material Material;
    public Transform Transform;
    public List<string> PropertyList;

    public MaterialUnit(Material material, Transform transform, List<string> propertyList)
    {
        Material     = material;
        Transform    = transform;
        PropertyList = propertyList;
    }

    /// <summary>
    /// Both setters write the same value to all listed properties; with an empty list they do
    /// nothing.
    /// </summary>
    public void SetFloat(float value)
    {
        for(int i = 0; i < PropertyList.Count; i++)
        {
            Material.SetFloat(PropertyList[i], value);
        }
    }

    public void SetColor(Color value)
    {
        for (int i = 0; i < PropertyList.Count; i++)
        {
            Material.SetColor(PropertyList[i], value);
        }
    }

    /// <summary>
    /// Both getters read PropertyList[0], so they throw on an empty list.
    /// </summary>
    public float GetFloat()
    {
        return Material.GetFloat(PropertyList[0]);
    }

    public Color GetColor()
    {
        return Material.GetColor(PropertyList[0]);
    }
}
