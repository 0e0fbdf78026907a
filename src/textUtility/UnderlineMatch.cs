/*
 * A SegmentMatch that adds nested lists of ellipse positions and the UnderlineSetting it uses.
 */
using System.Collections.Generic;
using UnityEngine;

namespace textUtility
{
    public class UnderlineMatch : SegmentMatch
    {
        public List<List<List<Vector3>>> EllipsePositionsList = new List<List<List<Vector3>>>();
        public UnderlineSetting UnderlineSetting;
    }
}
