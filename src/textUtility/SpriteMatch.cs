/*
 * Extends BaseMatch with data for placing a sprite in text: kerning before and after, replacement
 * and scaled sizes, a name, positions, and its sprite info and settings.
 */
using System.Collections.Generic;
using UnityEngine;

namespace textUtility
{
    public class SpriteMatch : BaseMatch
    {
        public float FrontKerning;
        public float RearKerning;
        public float ReplaceWidth;
        public float ScaledWidth;
        public float ScaledHeight;
        public string Name;
        public List<Vector3> Positions = new List<Vector3>();
        public SpriteInfo SpriteInfo;
        public SpriteSetting SpriteSetting;
    }
}
