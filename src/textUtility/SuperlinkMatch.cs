/*
 * A SegmentMatch that also carries the SuperlinkSetting applied to it.
 */
namespace textUtility
{
    public class SuperlinkMatch : SegmentMatch
    {
        public SuperlinkSetting SuperlinkSetting;
    }
}
