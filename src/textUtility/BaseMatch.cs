/*
 * Data holders for a match found in text: BaseMatch keeps an id, an inclusive index range, the
 * pattern details in MatchData and a vertex list, and subclasses extend it with more data.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace textUtility
{
    public class BaseMatch
    {
        public int ID;
        public int StartIndex;
        public int EndIndex;

        /// <summary>
        /// Both ends count: StartIndex 3 and EndIndex 5 give a Length of 3.
        /// </summary>
        public int Length => EndIndex - StartIndex + 1;
        public MatchData MatchData;

        public List<UIVertex> Vertices;
    }

    public class MatchData
    {
        public int OpenPatternIndex;
        public int OpenPatternLength;
        public int ClosePatternIndex;
        public int ClosePatternLength;
        public int ContentIndex;
        public int ContentLength;
        public int MatchLength;
        public string MatchValue;
        public string OpenPattern;
        public string ClosePattern;
    }
}
