/*
 * Builds skill config IDs by putting a type prefix before a number.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using LitJson;

public class SkillConfigLabel
{
    public static string Pack = "Pack";
    public static string Skill = "Skill";
    public static string Ability = "Ability";

    /// <summary>
    /// Skill and BigSkill share the Skill prefix, so (BigSkill, 3) gives Skill3; any other type
    /// outside Ability and Pack throws.
    /// </summary>
    public static string GetFullID(SkillType type, int id)
    {
        if (type == SkillType.Skill || type == SkillType.BigSkill)
        {
            return Skill + id;
        }
        else if (type == SkillType.Ability)
        {
            return Ability + id;
        }
        else if (type == SkillType.Pack)
        {
            return Pack + id;
        }
        else
        {
            throw new Exception();
        }
    }
}
