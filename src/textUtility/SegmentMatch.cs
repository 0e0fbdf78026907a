/*
 * Extends BaseMatch with, for each segment, a list of integer indices and a list of positions.
 */
using System.Collections.Generic;
using UnityEngine;

namespace textUtility
{
    public class SegmentMatch : BaseMatch
    {
        public List<List<int>> Segments = new List<List<int>>();
        public List<List<Vector3>> RectanglePositionsList = new List<List<Vector3>>();
    }
}
